/*
 * Toggles a profile window and fills it with the player's gold and one progress line for each
 * entry in AchievementsManager's achievements.
 */
using UnityEngine;
using UnityEngine.UI;

public class AchievementsUI : MonoBehaviour {
	public static AchievementsUI Instance;
	public GameObject profileWindow;
	public Text goldText;
	public Text progressText;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Opens the window, or closes it when it is open.
	/// </summary>
	public void ShowProfileWindow()
	{
		profileWindow.SetActive(!profileWindow.activeSelf);
		goldText.text = "Gold: " + AchievementsManager.CurrentGold;
		// Cleared first because the loop appends; otherwise each call would pile new lines onto
		// the old ones.
		progressText.text = "";
		foreach(var a in AchievementsManager.achievements)
		{
			progressText.text += a + ": " + AchievementsManager.GetProgress(a) + "\n";
		}
	}
}
