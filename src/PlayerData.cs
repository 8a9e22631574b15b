/*
 * Holds the player's health, armor, heat and weapon stats, with armor absorbing damage before
 * health. During play it pushes rounded values to the stat bars each frame. Heat cools only after
 * a one-second pause since the last ChangeHeat.
 */
using UnityEngine;

public class PlayerData : MonoBehaviour {

	[Header("Health")]
	public float healthCurrent;
	public float healthMax;

	[Header("Armor")]
	public float armorCurrent;
	public float armorMax;


	[Header("Heat")]
	public float heatCurrent;
	public float heatMax;
	public float heatUp;
	public float heatCooling;

	[Header("Minigun")]
	public float minigunAttack;
	public float minigunSpeed;

	[Header("Rocket")]
	public float rocketAttack;
	public int rockets;
	public int rocketAmmo;
	public UnityEngine.UI.Text rocketText;

	[Header("References/Bars")]
	public StatBar healthBar;
	public StatBar armorBar;
	public StatBar heatBar;

	[Header("Hover Stats")]
	public float headRotationSpeed = 40;
	public float hoverMovementSpeed = 100;

	private float heatTimer = -1;

	public void TakeDamage(float value){
		TakeDamage(value, "undefined");
	}

	/// <summary>
	/// Damage arrives as a negative value added to a pool, and positive values heal up to the max.
	/// Armor overflow goes to health through the recursive call. For example, armor 10 hit by -25
	/// becomes -15, which is forwarded to health before armor resets to 0. Health at or below 0
	/// ends the game with from as the cause.
	/// </summary>
	public void TakeDamage(float value, string from = "undefined"){
		if(armorCurrent > 0){
			armorCurrent += value;
			armorCurrent = Mathf.Min(armorCurrent,armorMax);
			if(armorCurrent < 0){
				TakeDamage(armorCurrent,from);
				armorCurrent = 0;
			}
		}else{
			healthCurrent += value;
			healthCurrent = Mathf.Min(healthCurrent,healthMax);
			if(healthCurrent <= 0){
				GameController.Instance.EndGame(from);
			}
		}
	}

	public bool ChangeHeat(float value){
		heatCurrent += value;
		heatCurrent = Mathf.Clamp(heatCurrent,0,heatMax);
		heatTimer = 1;

		// Returns true exactly when the clamp left heat at heatMax.
		return heatCurrent == heatMax;
	}

	public void UpdateStats(){
		rocketText.text = rockets.ToString();
	}

	void Update () {
		if(GameController.Instance.isGame){
			UpdateHealth();
			UpdateArmor();
			UpdateHeat();
		}
	}

	void UpdateHealth(){
		healthBar.SetCurrent(Mathf.RoundToInt(healthCurrent));
	}

	void UpdateArmor(){
		armorBar.SetCurrent(Mathf.RoundToInt(armorCurrent));
	}

	void UpdateHeat(){
		heatBar.SetCurrent(Mathf.RoundToInt(heatCurrent));

		// heatTimer is reset to 1 by each heat change, and cooling runs only once it has gone
		// negative.
		if(heatTimer > 0){
			heatTimer -= Time.deltaTime;
		}
		if(heatTimer < 0){
			heatCurrent -= heatCooling * Time.deltaTime;
			heatCurrent = Mathf.Clamp(heatCurrent,0,heatMax);
		}
	}

	public void GetOneRocket(){
		rockets --;
		// The remaining count is saved to PlayerPrefs before the text is refreshed.
		PlayerPrefs.SetInt("value_rockets", rockets);
		print("rockets " + rockets);
		UpdateStats();
	}
}
