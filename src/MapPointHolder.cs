/*
 * Shows one UI icon for each RadarObject in the scene every time this object is enabled. It reuses
 * a growing pool of icons and hides any that are left over. World positions are projected onto the
 * map plane by a linear transform of x and z.
 */
using UnityEngine;
using System.Collections.Generic;


public class MapPointHolder : MonoBehaviour {

	public Sprite[] sprites;
	public GameObject iconPrefab;

	private List<GameObject> icons;

	public float cx = -88;
	public float cy = 43.5f;
	public float kx = -0.54473686f;
	public float ky = 0.54210526f;

	void Awake(){
		icons = new List<GameObject>();
	}

	/// <summary>
	/// World x/z become map local x/y with z fixed at 0. For example, world x of 100 gives 100 *
	/// -0.5447 - 88 ≈ -142.5 with the default constants.
	/// </summary>
	public Vector3 GlobalToMap(Vector3 v){
		return new Vector3(v.x*kx + cx, v.z*ky  + cy, 0);
	}

	void OnEnable(){
		RadarObject[] rs = FindObjectsOfType<RadarObject>();
		for(int i=0; i<rs.Length;i++) {
			RadarObject r = rs[i];
			// The pool grows lazily: a new icon is instantiated only when index i reaches the
			// current pool size.
			if(icons.Count == i){
				GameObject newicon = Instantiate<GameObject>(iconPrefab);
				newicon.transform.SetParent(transform);
				icons.Add(newicon);
			}
			icons[i].SetActive(true);
			// The integer value of r.type indexes sprites, so sprites needs one entry per radar
			// type.
			icons[i].GetComponent<UnityEngine.UI.Image>().sprite = sprites[(int)r.type];
			icons[i].transform.localPosition = GlobalToMap(r.transform.position);
			if(r.type == Radar.RadarType.Player){
				float angle = -r.transform.localEulerAngles.y+180;
				icons[i].transform.localEulerAngles = new Vector3(0,0,angle);
			}else{
				icons[i].transform.localEulerAngles = new Vector3(180,0,0);
			}
		}

		// Icons from an earlier enable that had more radar objects are hidden rather than
		// destroyed.
		for(int i=rs.Length;i<icons.Count;i++){
			icons[i].SetActive(false);
		}
	}

}
