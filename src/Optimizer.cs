using UnityEngine;

public class Optimizer : MonoBehaviour {

	public float dist;
	public int steps;
	public string tag;

	private int x = 0;

	private float d,dx,dy;

	private GameObject[] gos;

	void OnEnable(){
		gos = GameObject.FindGameObjectsWithTag(tag);
	}

	void OnDisable(){
		for(int i=0;i<gos.Length;i++){
			if(gos[i] != null){
				gos[i].SetActive(true);
			}
		}
	}

	/// <summary>
	/// Checks only a slice of the objects per frame, cycling round, so the cost per frame stays
	/// fixed at steps checks.
	/// </summary>
	void Update () {
		if(gos.Length == 0)return;
		for(int i=0;i<steps;i++){
			x++;
			if(x >= gos.Length){
				x = 0;
			}

			if(gos[x] != null){
				// Objects on these layers are never toggled.
				if(gos[x].layer == 17 || gos[x].layer == 4)continue;

				dx = transform.position.x - gos[x].transform.position.x;
				dy = transform.position.z - gos[x].transform.position.z;

				// Squared horizontal distance, so dist must be given as a squared value; for a 100
				// unit radius set 10000.
				d = dx*dx + dy*dy;
				if(d < dist){

					if(!gos[x].activeSelf){
						gos[x].SetActive(true);
					}
				}else{
					if(gos[x].activeSelf){
						gos[x].SetActive(false);
					}
				}
			}
		}

	}
}
