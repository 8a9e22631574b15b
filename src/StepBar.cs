/*
 * Shows a level as a row of fill slots: child 1 of each slot is lit for levels reached, and child
 * 0 covers slots above the allowed maximum. The level comes from PlayerPrefs "value_<type>",
 * suffixed with the selected skin when withSkin is set. The key is built in OnEnable, so a skin
 * change takes effect only after re-enabling. UpdateValue also shows the next level's price and
 * hides the buy button at the maximum.
 */
using UnityEngine;
using UnityEngine.UI;

public class StepBar : MonoBehaviour
{
    public string type;
    public Transform[] fills;
    public int currentValue;
    public int currentMaxValue;
    string currentValuePath;
    public bool withSkin = true;
    [Header("Button")]
    public GameObject button;
    public Text valueText;
    void OnEnable()
    {
        if (withSkin)
            currentValuePath = "value_" + type + "_" + PlayerPrefs.GetInt("value_selectedSkin", 0);
        else
            currentValuePath = "value_" + type;

        UpdateValue();

    }


    public void UpdateValue()
    {
        // An empty type skips reading PlayerPrefs, so the bar keeps whatever SetValue last set.
        if (type.Length > 0)
            SetValue(PlayerPrefs.GetInt(currentValuePath, 0));

        if (currentValue < currentMaxValue)
        {
            if (valueText != null) valueText.text = PlayerPrefs.GetInt("price_" + type + "_" + currentValue, 10000).ToString();
            if (button != null) button.SetActive(true);
        }
        else
        {
            if (button != null) button.SetActive(false);
        }
    }

    public void SetValue(int value)
    {
        currentValue = value;

        // The max defaults to the slot count when "<key>_max" is unset; e.g. 5 fills, max 3 and
        // value 2 light slots 0-1 and cover slots 3-4.
        currentMaxValue = PlayerPrefs.GetInt(currentValuePath + "_max", fills.Length);

        int i = 0;
        for (i = 0; i < Mathf.Min(value, fills.Length); i++)
            fills[i].GetChild(1).gameObject.SetActive(true);

        for (; i < fills.Length; i++)
            fills[i].GetChild(1).gameObject.SetActive(false);

        for (i = 0; i < currentMaxValue; i++)
            fills[i].GetChild(0).gameObject.SetActive(false);

        for (; i < fills.Length; i++)
            fills[i].GetChild(0).gameObject.SetActive(true);
    }
}
