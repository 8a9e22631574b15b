/*
 * Records each button's starting position, then scales its x by the screen aspect divided by the
 * design aspect w/h. For example, a 16:9 screen against the 4:3 design multiplies x by 1.33.
 */
using UnityEngine;

public class Resizer : MonoBehaviour {

	public GameObject[] btn;

	Vector3[] vbtn;
	
	float cw, ch, ck;
	public float w = 4;
	public float h = 3;
	float k = 1;

	public void ResizeGUI(){

		k = w / h;

		cw = Screen.width;
		ch = Screen.height;

		ck = cw / ch;
		

		for (int p = 0; p < btn.Length; p++) {
			btn[p].transform.position = new Vector3(vbtn[p].x * ck / k, vbtn[p].y, vbtn[p].z);
		}
	}

	public void Awake(){
		vbtn = new Vector3[btn.Length];
		for (int p = 0; p < btn.Length; p++) {
			vbtn[p] = btn[p].transform.position; 
		}
		ResizeGUI ();
	}
	
	public void Update(){
		// The U key reapplies the layout.
		if (Input.GetKeyDown (KeyCode.U)) {		
			ResizeGUI ();		
		}	
	}
}
