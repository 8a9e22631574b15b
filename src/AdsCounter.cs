/*
 * Counts ad-triggering events per type in PlayerPrefs and calls GBNHZshow.Instance.ShowNow when a
 * type's count reaches its interval. A "buy" hit instead arms a three-second countdown that Update
 * runs down before showing.
 */
using UnityEngine;

public class AdsCounter : MonoBehaviour
{

    static AdsCounter _instance;
    public static AdsCounter Instance
    {
        get
        {
            if (_instance == null) _instance = FindObjectOfType<AdsCounter>();
            return _instance;
        }
    }

    /// <summary>
    /// Negative means idle. Update counts it down in unscaled time, so it still runs while
    /// timeScale is zero.
    /// </summary>
    float adsTimer = -1;
    public void Update()
    {
        if (adsTimer > 0)
        {
            adsTimer -= Time.unscaledDeltaTime;
            if (adsTimer <= 0)
                GBNHZshow.Instance.ShowNow();
        }
    }
    public void ADSCounter(string type)
    {
        int count = PlayerPrefs.GetInt("ads_" + type, 0) + 1;
        // The stored count is bumped before the test, so "pause" shows on the 3rd, 6th and later
        // multiples. "winlose" shows on every call, since count % 1 is always 0.
        if (type == "map" && (count != 0 && count % 5 == 0))
        {
            GBNHZshow.Instance.ShowNow();

        }
        else if (type == "pause" && (count != 0 && count % 3 == 0))
        {
            GBNHZshow.Instance.ShowNow();
        }
        else if (type == "winlose" && (count != 0 && count % 1 == 0))
        {
            GBNHZshow.Instance.ShowNow();
        }
        else if (type == "buy" && (count != 0 && count % 3 == 0))
        {
            adsTimer = 3;
        }

        print("adsCounter: " + type + " " + count);
        PlayerPrefs.SetInt("ads_" + type, count);
    }
}
