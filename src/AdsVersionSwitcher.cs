/*
 * On Start, activates every object in showInGoogle and deactivates every object in showInAmazon,
 * since isGoogle is fixed to true.
 */
using UnityEngine;

public class AdsVersionSwitcher : MonoBehaviour {
    public GameObject[] showInGoogle;
    public GameObject[] showInAmazon;
    // Use this for initialization
    void Start()
    {

        bool isGoogle = true;
        for (int i = 0; i < showInGoogle.Length; i++)
            showInGoogle[i].SetActive(isGoogle);
        for (int i = 0; i < showInAmazon.Length; i++)
            showInAmazon[i].SetActive(!isGoogle);


    }
}
