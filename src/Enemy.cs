/*
 * Hit subtracts damage only while alive and calls the overridable Death once health reaches zero
 * or below.
 */
using UnityEngine;

public abstract class Enemy : MonoBehaviour
{
	[Header("Stats")]
	public float healthCurrent = 0;
	public float healthMax = 0;
	public bool isDead = false;

	public virtual void Hit(float value)
	{
		if (!isDead) {
			healthCurrent -= value;
			if(healthCurrent <= 0.0f)
			{
				Death();
			}
		}
	}

	public virtual void Death()
	{
		isDead = true;
		print(name + " dead");
	}
}
