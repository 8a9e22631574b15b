/*
 * An enemy that triggers a death animation and asks the enemy manager to remove it two seconds
 * after Death.
 */
using UnityEngine;

public class Target : Enemy {

	public Animator targetAnimator;

	private float deathTimer = -1;

	public override void Hit (float value)
	{
		base.Hit (value);
	}
	public override void Death ()
	{
		base.Death ();
		targetAnimator.SetTrigger("death");
		deathTimer = 2;
	}

	public void Update(){
		if(deathTimer > 0){
			deathTimer -= Time.deltaTime;
			// Removal runs only on the frame the timer crosses zero, because deathTimer then stays
			// negative.
			if(deathTimer < 0){
				GameController.Instance.enemyManager.DestroyEnemy(this);
			}
		}
	}
}
