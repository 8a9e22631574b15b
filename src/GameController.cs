using UnityEngine;

public class GameController : MonoBehaviour
{
	static GameController _instance;
	public static GameController Instance
	{
		get
		{
			if (_instance == null) _instance = FindObjectOfType<GameController>();
			return _instance;
		}
	}

	[Header("References")]
	public PlayerController playerController;
	public PlayerData playerData;
	public RocketTarget rocketTarget;
	public EnemyManager enemyManager;
	public MissionManager missionManager;
	public Radar radar;
	// One map per MissionManager.IslandType, in its order.
	public GameObject[] maps;

	[Header("References/Panels")]
	public GameObject market;
	public GameObject hud;
	public GameObject winPanel;
	public GameObject losePanel;

	[Header("Stats")]
	public int winReward = 500;
	public bool isGame = false;

	public void StartGame()
	{
		market.SetActive(false);
		hud.SetActive(true);

		playerData.healthCurrent = playerData.healthMax;
		playerData.armorCurrent = playerData.armorMax;
		playerData.heatCurrent = 0;
		playerData.healthBar.SetMax(Mathf.RoundToInt(playerData.healthMax));
		playerData.armorBar.SetMax(Mathf.RoundToInt(playerData.armorMax));
		playerData.heatBar.SetMax(Mathf.RoundToInt(playerData.heatMax));
		// The stock bought in the market, saved under the key that GetOneRocket writes.
		playerData.rockets = PlayerPrefs.GetInt("value_rockets", 0);
		playerData.UpdateStats();

		isGame = true;
	}

	public void HitPlayer(float value, string from)
	{
		// Shots that land in the frame the game ended in count no more.
		if (isGame)
			playerData.TakeDamage(value, from);
	}

	public void EndGame(string from)
	{
		FinishGame(losePanel);
		LANRIDORFlurry.Instance.pSetEventKeyVal("Lose", from);
	}

	public void ShowWinGame()
	{
		FinishGame(winPanel);
		// Winning is the only income of the money that the market spends.
		PlayerPrefs.SetInt("money", PlayerPrefs.GetInt("money", 0) + winReward);
		LANRIDORFlurry.Instance.pSetEventKeyVal("Win", missionManager.currentMission.quest.ToString());
	}

	void FinishGame(GameObject panel)
	{
		isGame = false;
		// No enemy is left to go on shooting.
		enemyManager.DestroyAll();
		hud.SetActive(false);
		panel.SetActive(true);
		AdsCounter.Instance.ADSCounter("winlose");
	}
}
