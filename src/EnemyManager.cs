/*
 * Keeps the registry of live enemies, which is used both to spawn them and to remove them. Each
 * frame it hands the enemy nearest the player, and its distance, to the rocket target. Removal
 * also clears the enemy from the current mission, refreshes the radar and asks the mission manager
 * to re-check completion.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{	
	public Object[] dummyPrefabs;
	public Object[] enemyPrefabs;
	public Object[] bossPrefabs;

	public List<Enemy> enemies;

	public MissionManager missionManager;

	public Transform player;
	private RocketTarget rocketTarget;

	void Start()
	{
		rocketTarget = GameController.Instance.rocketTarget;
	}

	void Update()
	{
		if(enemies.Count > 0)
		{
			// The large starting distance means the first enemy is always chosen, unless every
			// enemy is at least that far away.
			float distance = 1e+10f;
			int t = -1;
			for (int i = 0; i < enemies.Count; i++) {
				float distancetemp = Vector3.Distance(player.position, enemies[i].transform.position);
				if (distancetemp < distance) {
					t = i;
					distance = distancetemp;
				}
			}
			if(t >= 0)
			{
				rocketTarget.SetTarget(enemies[t].transform, distance);
			}
			else
			{
				rocketTarget.SetTarget(null, distance);
			}

		}
	}

	public enum EnemyType
	{
		Dummy = 0,
		Common = 1,
		Boss = 2
	}

	/// <summary>
	/// A random prefab is picked from the array matching the type. It is placed at the spawn point
	/// with a random whole-degree yaw and registered for targeting.
	/// </summary>
	public GameObject CreateEnemy(EnemyType type, Transform spawnPoint)
	{
		GameObject obj = null;
		if (type == EnemyType.Dummy) {
			obj = Instantiate(dummyPrefabs[Random.Range(0, dummyPrefabs.Length)], Vector3.zero, Quaternion.identity) as GameObject;    
		} else if (type == EnemyType.Common) {
			obj = Instantiate(enemyPrefabs[Random.Range(0, enemyPrefabs.Length)], Vector3.zero, Quaternion.identity) as GameObject;
		} else if (type == EnemyType.Boss) {
			obj = Instantiate(bossPrefabs[Random.Range(0, bossPrefabs.Length)], Vector3.zero, Quaternion.identity) as GameObject;
		}

		obj.transform.position = spawnPoint.position;
		obj.transform.localRotation = Quaternion.Euler(0, Random.Range(0, 360), 0);
		enemies.Add(obj.GetComponent<Enemy>());  
		return obj;
	}

	public void DestroyEnemy(Enemy en)
	{
		if(missionManager.currentMission.enemies.Contains(en))
		{
			missionManager.currentMission.enemies.Remove(en);
		}
		enemies.Remove(en);
		// Removal happens before Destroy and the radar refresh, so neither targeting nor the radar
		// sees the dying enemy.
		Destroy(en.gameObject);
		GameController.Instance.radar.UpdateRadarObjects();

		GameController.Instance.missionManager.CheckMission();
	}

	public void DestroyAll()
	{
		// The loop walks backward so RemoveAt never shifts an index that has not been visited yet.
		for(int i = enemies.Count - 1;i >= 0;i--)
		{
			if(enemies[i] != null)
			{
				GameObject _go = enemies[i].gameObject;
				enemies.RemoveAt(i);
				Destroy(_go);
			}
		}
		enemies = new List<Enemy>();
	}
}
