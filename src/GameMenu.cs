using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameMenu : MonoBehaviour {
	public static GameMenu Instance;
	public enum MenuState {Normal, End};
	public MenuState state;
	public event System.Action OnReplaySuccess;
	public GameObject endWindow;
	public Text title;
	public GameObject replayButton;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Opens the end window, which holds GameController's stat texts, and pauses the game.
	/// </summary>
	public void OnEnd(bool won, int score, int gold, int stars)
	{
		state = MenuState.End;
		endWindow.SetActive(true);
		title.text = won ? "You won!" : "You lost";
		// Only a lost match can be replayed.
		replayButton.SetActive(!won);
		Time.timeScale = 0;
	}

	public void ReplayButton()
	{
		state = MenuState.Normal;
		endWindow.SetActive(false);
		Time.timeScale = 1;
		if(OnReplaySuccess != null) OnReplaySuccess();
	}

	public void MenuButton()
	{
		SceneManager.LoadScene("Menu");
	}
}
