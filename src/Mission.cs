using UnityEngine;
using System.Collections.Generic;

public class Mission : MonoBehaviour
{
	public MissionManager.MissionType type;
	public MissionManager.QuestType quest;
	public MissionManager.IslandType island;

	// The mission's targets.
	public List<Enemy> enemies;

	[Header("Points")]
	public List<Transform> unitPoints;
	public List<Transform> bossPoints;
	public List<Transform> playerPoints;

	// The points the scene gives, kept because spawning uses the lists up.
	protected List<Transform> sceneUnitPoints;
	List<Transform> sceneBossPoints;
	List<Transform> scenePlayerPoints;

	void Awake()
	{
		sceneUnitPoints = new List<Transform>(unitPoints);
		sceneBossPoints = new List<Transform>(bossPoints);
		scenePlayerPoints = new List<Transform>(playerPoints);
	}

	/// <summary>
	/// Readies the mission for a new run: every point back, and no targets left from a lost run.
	/// </summary>
	public void UpdatePoints()
	{
		unitPoints = new List<Transform>(sceneUnitPoints);
		bossPoints = new List<Transform>(sceneBossPoints);
		playerPoints = new List<Transform>(scenePlayerPoints);
		enemies = new List<Enemy>();
	}

	public virtual bool CheckMission()
	{
		return enemies.Count == 0;
	}

	public virtual void EndSetup()
	{
	}
}
