/*
 * Builds a mission from choices stored in PlayerPrefs. It picks a random scene mission of the
 * stored type, scales enemy, boss and object counts by difficulty, spawns them at the mission's
 * spawn points, marks objectives for the radar and places the player. CreateNewEnemy consumes
 * spawn points, so no point is used twice. CheckMission counts completed quests in PlayerPrefs and
 * shows the win screen. Start caches enemyManager, which LoadMission and CreateNewEnemy depend on.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionManager : MonoBehaviour
{
	public enum IslandType
	{
		A,B,C,D,E
	}

	public enum MissionType
	{
		Attack,
		Defense,
		Follow
	}

	public enum QuestType{
		Training,
		KillObject,
		KillBoss,
		KillAll,
		Survive
	}

	public Mission currentMission;

	public EnemyManager enemyManager;

	void Start ()
	{
		enemyManager = GameController.Instance.enemyManager;
	}

	public void LoadMission(){
		MissionType type = (MissionType)PlayerPrefs.GetInt("missionType",0);
		QuestType quest = (QuestType)PlayerPrefs.GetInt("missionQuest",0);
		int difficult = PlayerPrefs.GetInt("missionDifficult",0);

		float enemies = 0;
		float boss = 0;
		float objects = 0;

		Mission[] missions = new Mission[1];



		if(type == MissionType.Attack){
			missions = FindObjectsOfType<AttackMission>();
			switch(quest){
			case QuestType.KillAll:
				enemies = 12;
				boss = 0.2f;
				break;
			case QuestType.KillBoss:
				enemies = 8;
				boss = 0.4f;
				break;
			case QuestType.KillObject:
				enemies = 10;
				break;
			}

			// Difficulty scales counts in quarter steps. For example, KillAll at difficulty 2
			// gives 12*2*0.25 = 6 enemies and 0.2*2*0.25 = 0.1 boss, which later floors to 0.
			// Difficulty 0 yields zero of everything.
			enemies = enemies * difficult * 0.25f;
			boss = boss * difficult * 0.25f;
			objects = objects * difficult * 0.25f;


		}else if(type == MissionType.Defense){
			missions = FindObjectsOfType<DefenseMission>();
			switch(quest){
			case QuestType.Survive:
				enemies = 20;
				break;
			}

			enemies = enemies * difficult * 0.25f;
			boss = boss * difficult * 0.25f;
			objects = objects * difficult * 0.25f;

		}else if(type == MissionType.Follow){
			missions = FindObjectsOfType<FollowMission>();
			switch(quest){
			case QuestType.Training:
				objects = 12;
				break;
			}

			enemies = enemies * difficult * 0.25f;
			boss = boss * difficult * 0.25f;
			objects = objects * difficult * 0.25f;
		}



		if(missions.Length == 0){
			Debug.LogError(type.ToString() + " not found");
			return;
		}

		int i = Random.Range(0,missions.Length);
		currentMission = missions[i];
		currentMission.type = type;
		currentMission.quest = quest;

		currentMission.UpdatePoints();

		for(int j=0;j<GameController.Instance.maps.Length;j++){
			GameController.Instance.maps[j].SetActive(false);
		}
		// The mission's island enum value indexes GameController's maps, so only that map stays
		// active.
		GameController.Instance.maps[(int)currentMission.island].SetActive(true);

		print("Load mission: " + currentMission.name + " " + type.ToString() + " " + quest.ToString() + " " + difficult );

		if(type == MissionType.Follow){

		}else if(type == MissionType.Defense){
			DefenseMission dm = (DefenseMission)currentMission;
			dm.unitsMax = Mathf.FloorToInt(enemies);
			// Rounds the unit count down to a multiple of waveMax so every wave is the same size.
			// For example, difficulty 3 gives 15 enemies; with waveMax 4 that becomes 12, or 3 per
			// wave.
			dm.unitsMax = dm.unitsMax - dm.unitsMax%dm.waveMax;
			dm.unitsPerWave = dm.unitsMax/dm.waveMax;
		}

		// KillBoss always aims for one boss whatever the scaled value, though none spawns if
		// bossPoints is empty.
		if(quest == QuestType.KillBoss){
			boss = 1;
		}


		// Counts are floored here so the loops below run a whole number of times.
		enemies = Mathf.Floor(enemies);
		boss = Mathf.Floor(boss);
		objects = Mathf.Floor(objects);

		if(quest == QuestType.KillAll)
		{
			for(int j=0;j<enemies;j++){
				Enemy e = CreateNewEnemy(EnemyManager.EnemyType.Common, currentMission.unitPoints);
				if(e){
					currentMission.enemies.Add(e);
				}
			}
			for(int j=0;j<boss;j++){
				Enemy e = CreateNewEnemy(EnemyManager.EnemyType.Boss, currentMission.bossPoints);
				if(e){
					currentMission.enemies.Add(e);
				}
			}
		}else if(quest == QuestType.KillBoss){
			// For KillBoss, common enemies are spawned but only the boss is added to the mission's
			// objectives.
			for(int j=0;j<enemies;j++){
				CreateNewEnemy(EnemyManager.EnemyType.Common, currentMission.unitPoints);
			}
			for(int j=0;j<boss;j++){
				Enemy e = CreateNewEnemy(EnemyManager.EnemyType.Boss, currentMission.bossPoints);
				if(e){
					currentMission.enemies.Add(e);
				}
			}

		}else if(quest == QuestType.KillObject)
		{
			for(int j=0;j<enemies;j++){
				CreateNewEnemy(EnemyManager.EnemyType.Common, currentMission.unitPoints);
			}
			for(int j=0;j<boss;j++){
				CreateNewEnemy(EnemyManager.EnemyType.Boss, currentMission.bossPoints);
			}
			// The single objective is a random entry from the enemy manager's whole list, not
			// necessarily one spawned just above.
			currentMission.enemies.Add(enemyManager.enemies[Random.Range(0,enemyManager.enemies.Count)]);

		}else if(quest == QuestType.Training){
			for(int j=0;j<objects;j++){
				Enemy e = CreateNewEnemy(EnemyManager.EnemyType.Dummy, currentMission.unitPoints);
				if(e){
					currentMission.enemies.Add(e);
				}
			}
		}else if(quest == QuestType.Survive){
			// Only unitsPerWave enemies are created here, each switched straight to MoveToTarget.
			for(int j=0;j<((DefenseMission)currentMission).unitsPerWave;j++){
				Enemy e = CreateNewEnemy(EnemyManager.EnemyType.Common, currentMission.unitPoints);
				if(e){
					e.GetComponent<AttackEnemy>().currentState = AttackEnemy.BehaviorState.MoveToTarget;
					currentMission.enemies.Add(e);
				}
			}
		}


		//add missionTarget type for radar
		for(int j=0;j<currentMission.enemies.Count;j++){
			// Objectives get the MissionTarget radar type, and the radar is refreshed after the
			// loop so it picks up the change.
			currentMission.enemies[j].GetComponent<RadarObject>().type = Radar.RadarType.MissionTarget;
		}
		GameController.Instance.radar.UpdateRadarObjects();


		// The player starts at a random one of the mission's player points, taking both its
		// position and rotation.
		int randomPosition = UnityEngine.Random.Range(0,currentMission.playerPoints.Count);
		GameController.Instance.playerController.player.transform.position = currentMission.playerPoints[randomPosition].position;
		GameController.Instance.playerController.player.transform.rotation= currentMission.playerPoints[randomPosition].rotation;


		// EndSetup runs last, after enemies and the player are in place.
		currentMission.EndSetup();
	}

	/// <summary>
	/// Creates the enemy at a random transform from list and removes that transform, so the list
	/// shrinks with each call. It returns null once the list is empty, which is why callers test
	/// the result.
	/// </summary>
	public Enemy CreateNewEnemy(EnemyManager.EnemyType type, List<Transform> list){
		if(list.Count == 0)return null;

		int r = UnityEngine.Random.Range(0,list.Count);
		GameObject e = enemyManager.CreateEnemy(type, list[r]);
		list.RemoveAt(r);
		return e.GetComponent<Enemy>();
	}


	public void CheckMission(){
		if(currentMission.CheckMission()){
			// Increments a per-quest completion counter stored under a key built from the quest
			// name, such as "value_KillAll".
			PlayerPrefs.SetInt("value_"+currentMission.quest.ToString(), PlayerPrefs.GetInt("value_"+currentMission.quest.ToString(),0)+1);
			print(PlayerPrefs.GetInt("value_"+currentMission.quest.ToString(),0));
			GameController.Instance.ShowWinGame();
			print("END MISSION");

		}
	}

}
