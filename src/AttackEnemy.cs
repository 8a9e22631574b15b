/*
 * Drives a rigidbody enemy that sleeps until the player is near, then turns toward the player with
 * torque, pushes forward until it is in range, and fires on a fixed cooldown. Update runs a small
 * state machine over BehaviorState, while Hit and Death from the Enemy base switch the state from
 * outside. Shots roll against attackChance before damaging the player. Death plays a timed
 * sequence that ends by handing the object back to the enemy manager for removal.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Rigidbody))]
public class AttackEnemy : Enemy 
{
	[Header("References")]
	public Transform head;
	public Transform gun;
	public GameObject explosionEffect;
	public GameObject mesh;
	public GameObject shotEffect;

	[Header("Stats/AttackBot")]
	public float speed = 40.0f;
	public float angleSpeed = 0.1f;
	public float attackTime = 2.0f;
	public float attackChance = 0.75f;
	public float attackDamage = 5;//Damage per shot

	public BehaviorState currentState;
	bool attack = false;
	float attackTimer = 0.0f;
	float sleepTimer = 0.0f;


	/// <summary>
	/// The wake-up range is wider than the firing range, so a bot that wakes at 70 units still
	/// drives forward before it starts shooting.
	/// </summary>
	const float DISTANCE_FINDING = 75.0f;
	const float DISTANCE_ATTACK = 60.0f;

	Transform player;
	Rigidbody rigidbody;

	void Start()
	{
		sleepTimer = 2.0f;
		attack = false;
		attackTimer = attackTime;
		player = GameController.Instance.playerController.player.transform;
		rigidbody = GetComponent<Rigidbody>();
	}

	void Shoot()
	{
		SoundManager.Instance.PlaySoundAt("botShoot", transform, true);	
		
		// With attackChance 0.75, about three shots in four damage the player and show the flash;
		// the sound plays on every shot.
		if (Random.Range(0, 1.0f) < attackChance) {
			// Damage is passed as a negative value.
			GameController.Instance.HitPlayer(-attackDamage, "Tankgun");
			StartCoroutine(ShootAnimation());			
		}		
	}

	IEnumerator ShootAnimation()
	{
		shotEffect.SetActive(true);
		yield return new WaitForSeconds(1.0f);
		shotEffect.SetActive(false);
	}

	public override void Death()
	{
		base.Death();
		speed = 0.0f;
		attack = false;

		SoundManager.Instance.PlaySoundAt("botDeath", transform, true);	

		currentState = BehaviorState.Dead;
		StartCoroutine(DeathAnimation());
		
	}

	/// <summary>
	/// Explosion at 0.5 s, mesh hidden at 0.7 s, removal at 2.2 s after death.
	/// </summary>
	IEnumerator DeathAnimation()
	{
		yield return new WaitForSeconds(0.5f);
		explosionEffect.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		mesh.SetActive(false);
		yield return new WaitForSeconds(1.5f);
		GameController.Instance.enemyManager.DestroyEnemy(this);
	}

	public override void Hit(float value)
	{
		base.Hit(value);
		// Taking damage wakes a living bot at once, skipping the sleep poll.
		if (!isDead) {
			currentState = BehaviorState.MoveToTarget;
		}
	}

	void Update()
	{
		if (currentState == BehaviorState.Sleep) {
		
			// Sleeping bots poll distance every 2 seconds instead of every frame; setting -1 on
			// waking stops the countdown.
			if (sleepTimer > 0.0f) {
				sleepTimer -= Time.deltaTime;
				if (sleepTimer < 0.0f) {
					float distanceToPlayer = (transform.position - player.position).magnitude;
					if (distanceToPlayer < DISTANCE_FINDING) {
						currentState = BehaviorState.MoveToTarget;
						sleepTimer = -1;
					} else {
						sleepTimer = 2.0f;
					}
				}
			}
		} else if (currentState == BehaviorState.MoveToTarget) {
			float distanceToPlayer = (transform.position - player.position).magnitude;
			// Only the yaw of the look rotation is kept, so the bot turns on the ground plane and
			// never pitches or rolls.
			Vector3 directionToPlayer = Quaternion.LookRotation( player.position - transform.position ,  Vector3.up).eulerAngles;
			directionToPlayer.z = 0.0f;
			directionToPlayer.x = 0.0f;
			
			float rotationAngle =  Quaternion.Angle(transform.rotation , Quaternion.Euler(directionToPlayer));
			// Quaternion.Angle is unsigned, so the sign of the from-to rotation's y component
			// picks the turn direction. For example, 30 degrees off gives a torque of 300 one way
			// or the other.
			if(Quaternion.FromToRotation(transform.forward,(player.position - transform.position)).y < 0.0f)
			{
				rotationAngle = -rotationAngle;
			}
			
			rigidbody.AddTorque(0.0f, rotationAngle * 10.0f, 0.0f, ForceMode.Force);
			
			if(distanceToPlayer < DISTANCE_ATTACK)
			{
				attack = true;
				// The timer only goes negative while the bot is out of range, so a bot that
				// reaches range after its cooldown has run out fires at once.
				if(attackTimer < 0.0f)
				{
					attackTimer = attackTime;
					Shoot();
				}
			} else  {					  
				this.rigidbody.AddForce(transform.forward * 100.0f , ForceMode.Force);
				attack = false;
			}
			
			// The countdown runs in or out of range, but a shot fires when it expires only while
			// attack is set.
			if(attackTimer > 0.0f)
			{
				attackTimer -= Time.deltaTime;
				if(attackTimer < 0.0f)
				{
					if(attack)
					{
						attackTimer = attackTime;
						Shoot();
					}
				}
			}
		}
	}

	//States of enemy attack
	public enum BehaviorState
	{
		Sleep = 0,
		MoveToTarget = 1,
		/// <summary>
		/// Dead is not adjacent to the live states.
		/// </summary>
		Dead = 10
	}
}
