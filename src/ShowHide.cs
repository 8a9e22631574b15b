/*
 * Each frame, both buttons are shown if any menu object is active and hidden otherwise; SetActive
 * is called only when their state differs.
 */
using UnityEngine;

public class ShowHide : MonoBehaviour {

	public GameObject[] menu;
	public GameObject btn1;
	public GameObject btn2;
	bool b = false;
	int i;
	
	void Update () {

		b = false;
		foreach (GameObject m in menu) {
			if(m.activeSelf)
				b = true;
		}

		if (b) {
			if(!btn1.activeSelf)
				btn1.SetActive(true);
			if(!btn2.activeSelf)
				btn2.SetActive(true);
		} else {
			if(btn1.activeSelf)
				btn1.SetActive(false);
			if(btn2.activeSelf)
				btn2.SetActive(false);
		}
	}
}
