/*
 * Reads and writes achievement counters and the gold total in PlayerPrefs. Each counter is stored
 * under "Achievement_" plus its name and gold under "Gold"; both read as 0 until first set.
 */
using UnityEngine;

/// <summary>
/// Achievement progress and gold, kept in PlayerPrefs.
/// </summary>
public static class AchievementsManager {
	public static readonly string[] achievements = {"Constructor", "DNA Collector", "Fusion Collector", "Genetic", "Dominator"};

	public static int GetProgress(string name)
	{
		return PlayerPrefs.GetInt("Achievement_" + name, 0);
	}

	public static void AddProgress(string name, int count)
	{
		PlayerPrefs.SetInt("Achievement_" + name, GetProgress(name) + count);
	}

	public static int CurrentGold
	{
		get { return PlayerPrefs.GetInt("Gold", 0); }
	}

	public static void AddGold(int count)
	{
		PlayerPrefs.SetInt("Gold", CurrentGold + count);
	}

	public static void RemoveGold(int count)
	{
		PlayerPrefs.SetInt("Gold", CurrentGold - count);
	}
}
