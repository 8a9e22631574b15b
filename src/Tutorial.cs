/*
 * Shows the first tutorial page only on the first run, tracked by the "tutorial" key. NextPage
 * hides the current page and shows the next, leaving none shown after the last.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {
    public GameObject[] pages;
    int item;

    void Start()
    {
        if (PlayerPrefs.GetInt("tutorial", 0) == 0)
        {
            PlayerPrefs.SetInt("tutorial", 1);
            pages[0].SetActive(true);
            item = 0;
        }

    }

    public void NextPage()
    {
       pages[item].SetActive(false);
       item++;
       if(item<pages.Length)
        pages[item].SetActive(true);
    }
}
