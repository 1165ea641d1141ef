/*
 * Keeps the chosen level in a static field, 1 until set, and loads the Game scene.
 */
using UnityEngine.SceneManagement;

public static class LevelsInfo {
	public static bool HasLevels = true;
	static int currentLevel = 1;

	public static int GetCurrentLevel()
	{
		return currentLevel;
	}

	public static void LoadLevel(int id)
	{
		currentLevel = id;
		SceneManager.LoadScene("Game");
	}
}
