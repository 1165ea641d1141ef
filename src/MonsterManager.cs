/*
 * Holds the monster kinds, indexed by position, and keeps their unlocked and bought flags in
 * PlayerPrefs under keys ending in that index. Awake replaces scene values with any saved ones,
 * and only UpdateInfo writes changed flags. SpawnMonster copies a kind's prefab at a point with z
 * set to 0.
 */
using UnityEngine;

public class MonsterManager : MonoBehaviour {
	public static MonsterManager Instance;
	public MonsterInfo[] monsters;

	void Awake () {
		Instance = this;
		for(int i = 0; i < monsters.Length; i++)
		{
			monsters[i].unlocked = PlayerPrefs.GetInt("Monster_unlocked_" + i, monsters[i].unlocked ? 1 : 0) == 1;
			monsters[i].hasBough = PlayerPrefs.GetInt("Monster_hasBough_" + i, monsters[i].hasBough ? 1 : 0) == 1;
		}
	}

	public void UpdateInfo()
	{
		for(int i = 0; i < monsters.Length; i++)
		{
			PlayerPrefs.SetInt("Monster_unlocked_" + i, monsters[i].unlocked ? 1 : 0);
			PlayerPrefs.SetInt("Monster_hasBough_" + i, monsters[i].hasBough ? 1 : 0);
		}
	}

	public MonsterInfo GetMonsterByID(int id)
	{
		return monsters[id];
	}

	public void SpawnMonster(MonsterInfo info, Vector3 position, Laborant opponent, Laborant self)
	{
		position.z = 0;
		Monster m = Instantiate(info.prefab, position, Quaternion.identity);
		m.info = info;
		m.opponent = opponent;
		m.self = self;
	}
}
