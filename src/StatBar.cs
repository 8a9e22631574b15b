/*
 * Fills indicatorImage with pcur/pmax clamped to 0..1. When textIndicator is set, it also shows
 * "cur/max", a rounded percentage or the raw value. Update recomputes the fill every frame, so
 * writing pcur directly also shows. SetCurrent clamps to pmax, and SetMax ignores values of 0 or
 * less.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatBar : MonoBehaviour {
    public int pcur;
    public int pmax;
    public GameObject BarIndicator;
    public GameObject BarBack;
    public Color barColor = Color.white;
    public bool inPercent = true;

    public Image indicatorImage;
    public bool isCurrentAndMax;
    public Text textIndicator;
    public bool inverse;
    float dx;

    void Awake()
    {
        indicatorImage = BarIndicator.GetComponent<Image>();
        indicatorImage.color = barColor;
    }

    public void SetCurrent(int a)
    {
        pcur = Mathf.Clamp(a, 0, pmax);
        dx = (float)pcur / pmax;
        dx = Mathf.Clamp01(dx);

        indicatorImage.fillAmount = dx;
    }

    public void SetMax(int a)
    {
        if (a > 0) pmax = a;
    }

    void Update()
    {
        dx = (float)pcur / pmax;
        dx = Mathf.Clamp01(dx);
        indicatorImage.fillAmount = dx;
        if (textIndicator != null)
        {
            // isCurrentAndMax wins over inPercent; e.g. pcur 3 and pmax 4 give "3/4" or else "75".
            if (isCurrentAndMax)
                textIndicator.text = string.Format("{0}/{1}", pcur, pmax);
            else if (inPercent)
                textIndicator.text = Mathf.Round(dx * 100).ToString();
            else
                textIndicator.text = Mathf.Round(pcur).ToString();
        }
    }
}
