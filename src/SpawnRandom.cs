/*
 * On start, instantiates one random prefab from gos as a child, placed at this object's own
 * position and rotation.
 */
using UnityEngine;

public class SpawnRandom : MonoBehaviour {

	public GameObject[] gos;
	void Start () {
		int r = Random.Range(0,gos.Length);
		GameObject newGo = Instantiate(gos[r],Vector3.zero,Quaternion.identity) as GameObject;

		newGo.transform.SetParent(transform);
		newGo.transform.localPosition = Vector3.zero;
		newGo.transform.localRotation = Quaternion.identity;
	}
}
