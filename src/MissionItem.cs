/*
 * Shows lockImage while the sibling StepBar's "value_<type>" key is 0, the unbought state
 * MarketController uses for missions.
 */
using UnityEngine;

[RequireComponent(typeof(StepBar))]
[RequireComponent(typeof(UnityEngine.UI.Button))]
public class MissionItem : MonoBehaviour {
    public GameObject lockImage;

    public void UpdateLock()
    {
        lockImage.SetActive(PlayerPrefs.GetInt("value_" + GetComponent<StepBar>().type, 0) == 0);
    }
}
