/*
 * Reads joystick axes each frame during play to steer the hover with physics torque and force,
 * turn its head and tilt the minigun. It also runs the minigun fire cycle: AttackStart begins a
 * two-second warm-up, then each frame raycasts to place the crosshair, deals damage every
 * minigunSpeed seconds and adds heat through PlayerData. Reaching max heat stops fire until the
 * button is released.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;


public class PlayerController : MonoBehaviour {

	[Header("References")]
	public GameObject player;
	public Hover hover;
	public Transform crosshair;
	public Blink blink;

	private PlayerData playerData;
	private float preattackTimer = 0;
	private float attackTimer = 0;
	public bool attack = false;
	public bool tapDown = false;

	public bool minigunOverheated = false;

	void Start () {
		playerData = GameController.Instance.playerData;
	}
	
	void Update () {
		if(GameController.Instance.isGame){
			Vector2 move = new Vector2(
				CrossPlatformInputManager.GetAxis("MoveHorizontal"), 
				CrossPlatformInputManager.GetAxis("MoveVertical")
			);

		
			// Squaring the axis while keeping its sign gives finer control near centre: an input
			// of 0.5 yields a quarter of the full torque.
			hover.GetComponent<Rigidbody>().AddTorque(0,move.x*move.x*Mathf.Sign(move.x)*2750*Time.deltaTime,0,ForceMode.Force);
			hover.GetComponent<Rigidbody>().AddForce(hover.transform.forward*move.y*GameController.Instance.playerData.hoverMovementSpeed*20*Time.deltaTime, ForceMode.Force);
			hover.streamEffect.hoverSpeed = move.y;
			hover.GetComponent<AudioSource>().volume = Mathf.Abs(move.y)*0.3f + 0.18f;

			// The cube of the input tilts the part by up to 10 degrees, wrapped into 0..360. For
			// example, move.x = 1 gives 350.
			float rot = (-1*move.x*move.x*move.x*10+360)%360;
	        hover.vint.transform.localRotation = Quaternion.Euler(
	            270,
	            rot,
	            0.0f);


			Vector2 attackCtrl = new Vector2(
				CrossPlatformInputManager.GetAxis("AttackHorizontal"), 
				CrossPlatformInputManager.GetAxis("AttackVertical")
			);

			Vector3 direction = hover.head.transform.localRotation.eulerAngles;
			direction.y += GameController.Instance.playerData.headRotationSpeed* Time.deltaTime*attackCtrl.x*attackCtrl.x*Mathf.Sign(attackCtrl.x);


			
			// Euler y comes back in 0..360, so values of 180 and above count as a left turn and
			// clamp to 230..360, and the rest clamp to -1..130. This keeps the head out of the
			// 130..230 arc.
			if(direction.y >= 180){
				direction.y = Mathf.Clamp(direction.y, 230,360);
			}else{
				direction.y = Mathf.Clamp(direction.y, -1,130);
			}
			

			
			hover.head.transform.localRotation = Quaternion.Euler(direction);
			hover.minigun.localRotation = Quaternion.Slerp(hover.minigun.localRotation, Quaternion.Euler(-attackCtrl.y*10,0,0),0.1f);


			// While the button is held, preattackTimer counts down first; firing starts only when
			// it runs out and the gun is not overheated.
			if(tapDown && !attack && !minigunOverheated){
				if(preattackTimer > 0){
					preattackTimer -= Time.deltaTime;
				}else{
					attack = true;
					hover.minigunParticle.Play();
					attackTimer = playerData.minigunSpeed;
				}
			}else if(!tapDown){
				minigunOverheated = false;
				blink.Stop ();
			}

			if(attack){
				
				attackTimer -= Time.deltaTime;


				Debug.DrawLine(hover.minigunShot.position, hover.minigunShot.position + hover.minigun.forward*80, Color.red);

				// ChangeHeat returns true once heat hits heatMax, which stops the particles and
				// starts the blink warning.
				if(GameController.Instance.playerData.ChangeHeat(GameController.Instance.playerData.heatUp*Time.deltaTime)){
					minigunOverheated = true;
					hover.minigunParticle.Stop();
					blink.Play(3);
				}



				if(!minigunOverheated){
					RaycastHit hit;

					// The ray ignores layers 11 and 12.
					int mask = ~(1 << 11 | 1 << 12);
					bool hitDetected = Physics.Raycast(hover.minigunShot.position, hover.minigun.forward, out hit, 80,mask);

					// Sound and damage fire only when attackTimer drops below zero, once per
					// minigunSpeed seconds, while the ray and crosshair update every frame.
					if(attackTimer < 0){
						attackTimer = playerData.minigunSpeed;
						SoundManager.Instance.PlayRandomSound("minigun");

						if (hitDetected){
							print(hit.collider.name + "  " + hit.collider.gameObject.layer);
							if(hit.collider.tag == "Enemy"){
								Enemy e = hit.collider.GetComponent<Enemy>();
								if(e){
									e.Hit(playerData.minigunAttack);
								}

							}
						}
					}
					if(hitDetected){
						crosshair.GetComponent<UnityEngine.UI.Image>().color = Color.white;
						crosshair.position = Camera.main.WorldToScreenPoint(hit.point);
					}else{
						crosshair.position = Camera.main.WorldToScreenPoint(hover.minigunShot.position + hover.minigun.forward*80);
						crosshair.GetComponent<UnityEngine.UI.Image>().color = new Color(1,1,1,0.4f);
					}



				}
			}else{
				// Parks the crosshair off screen while not firing.
				crosshair.position = new Vector3(-100,-100,-100);
			}

			
		}
	}

	public void AttackStart(){
		// Sets a two-second warm-up before the first shot.
		preattackTimer = 2;
		tapDown = true;
	}

	public void AttackStop(){
		preattackTimer = -1;
		attack = false;
		hover.minigunParticle.Stop();
		tapDown = false;
	}
}
