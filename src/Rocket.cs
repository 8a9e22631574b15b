/*
 * A homing projectile that turns toward its target by spherical interpolation each frame while
 * flying forward. On arrival it hits an Enemy, shows an explosion and destroys itself 1.5 seconds
 * later. With no target it aims at a child point sqrt(3) units away at unit scale. That is inside
 * the 5-unit hit range, so it explodes at once.
 */
using UnityEngine;
using System.Collections;

public class Rocket : MonoBehaviour {

	public Transform target;
	public GameObject explosionEffect;
	public GameObject mesh;
	public float speed = 50;
	public float angleSpeed = 0.02f;
	private bool attacked = false;

	void Update () {

		if(target == null){
			target = GameController.Instance.rocketTarget.target;

			if(target == null){
				GameObject selfDestroyObject = new GameObject("selfDestroy");
				selfDestroyObject.transform.SetParent(transform);
				selfDestroyObject.transform.localPosition = Vector3.one;
				target = selfDestroyObject.transform;
			}
		}
		Vector3 direction = target.position - transform.position;
		Quaternion looktarget = Quaternion.LookRotation(direction,Vector3.up);
		
		transform.rotation = Quaternion.Slerp(transform.rotation,looktarget,angleSpeed);

		transform.Translate(Vector3.forward*speed*20*Time.deltaTime,Space.Self);

		
		// angleSpeed doubles every frame within 12 units, so turning tightens quickly near the
		// target.
		if(direction.magnitude < 12){ angleSpeed *= 2; }

		// attacked ensures the hit and the death coroutine run only once.
		if(!attacked && direction.magnitude <5){
			speed = 0;
			attacked = true;
			if(target.GetComponent<Enemy>()){
				target.GetComponent<Enemy>().Hit(GameController.Instance.playerData.rocketAttack);
			}

			StartCoroutine(DeathAnimation());
		}

	}

	IEnumerator DeathAnimation(){
		mesh.SetActive(false);
		explosionEffect.SetActive(true);
		GetComponent<AudioSource>().Play();
		yield return new WaitForSeconds(1.5f);
		Destroy(gameObject);
	}

	void OnCollisionEnter(Collision coll){
		print("Rocket collides with " + coll.gameObject.name);
	}
}
