/*
 * One monster kind's costs, prefab, icon and ownership flags.
 */
using UnityEngine;

[System.Serializable]
public class MonsterInfo
{
	public string name;
	public Sprite icon;
	public Monster prefab;
	public int type;
	public int DNACost;
	public int fusionCost;
	public bool unlocked;
	public bool hasBough;
}
