using UnityEngine;
using System.Collections.Generic;

// Found by MissionManager for MissionType.Defense (Survive): the units come in waves.
public class DefenseMission : Mission
{
	public int waveMax = 4;
	public int unitsMax;
	public int unitsPerWave;

	int unitsCome = 0;

	public override void EndSetup()
	{
		// LoadMission has spawned the first wave.
		unitsCome = unitsPerWave;
	}

	/// <summary>
	/// A wave wiped out brings the next; only the last one gone ends the mission.
	/// </summary>
	public override bool CheckMission()
	{
		if (enemies.Count > 0) return false;
		if (unitsCome >= unitsMax) return true;

		unitPoints = new List<Transform>(sceneUnitPoints);
		for (int j = 0; j < unitsPerWave; j++)
		{
			Enemy e = GameController.Instance.missionManager.CreateNewEnemy(EnemyManager.EnemyType.Common, unitPoints);
			if (e)
			{
				e.GetComponent<AttackEnemy>().currentState = AttackEnemy.BehaviorState.MoveToTarget;
				e.GetComponent<RadarObject>().type = Radar.RadarType.MissionTarget;
				enemies.Add(e);
			}
		}
		unitsCome += unitsPerWave;
		GameController.Instance.radar.UpdateRadarObjects();
		return false;
	}
}
