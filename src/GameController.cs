/*
 * Tracks one match's state (Wait or Game), its statistics and elapsed time, and ends or restarts
 * it. Fusion is read from and written to Laboratory's persisted value, so gains carry into the lab
 * scene. Other scripts reach it through Instance, set in Awake. Retry is wired to the menu's
 * replay event, and End is called when a laborant is defeated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class GameController : MonoBehaviour {
	public static GameController Instance;
	public enum GameState {Wait, Game};
	public GameState state;
	public bool gameStarted;
	public GameObject notify;
	public Laborant player;
	public int killedMonsters;
	public int lostMonsters;
	public int collectedDNA;
	public int collectedFusion;
	public Text kMonsters;
	public Text lMonsters;
	public Text cDNA;
	public Text cFusion;
	public Text gTime;
	public Text levelText;
	/// <summary>
	/// This reads and writes PlayerPrefs through Laboratory, so every set is persisted at once.
	/// </summary>
	public int currentFusion 
	{
		get { return Laboratory.currentFusion;}
		set {Laboratory.currentFusion = value;}
	}

	public int maxFusion
	{
		get { return Laboratory.maxFusion;}
	}

	public float gameTime;
	private void Awake()
	{
		Instance = this;
	}
	private void Start()
	{
		GameMenu.Instance.OnReplaySuccess += Retry;
		LeanTween.scale(notify,notify.GetComponent<RectTransform>().localScale * 1.2f,1).setEase(LeanTweenType.linear).setLoopPingPong();
		levelText.rectTransform.localScale = Vector3.zero;
		Color c = levelText.color;
		c.a = 0;
		levelText.color = c;
		levelText.text = "Level " + LevelsInfo.GetCurrentLevel().ToString();
		// The level banner fades and grows in over 2 seconds, then plays back once. It is hidden
		// when the scale tween completes.
		LeanTween.alphaText(levelText.rectTransform, 1,2 ).setEase(LeanTweenType.easeOutSine).setLoopPingPong(1);
		LeanTween.scale(levelText.rectTransform, Vector3.one,2).setEase(LeanTweenType.easeOutSine).setLoopPingPong(1).setOnComplete(()=>{
			levelText.enabled = false;
		});

	}
	private void Update()
	{
		// The start prompt is visible only while waiting for the first tap on a spawn area.
		notify.SetActive(state == GameState.Wait);
		// Time accumulates every frame from scene start, including the Wait state.
		gameTime += Time.deltaTime;
	}

	public void Play()
	{
		ChangeState(GameState.Game);		
	}

	public void ChangeState(GameState _state)
	{
		state = _state;
		switch(state)
		{
			case GameState.Game:
			gameStarted = false;
			break;
		}
	}
	public void AddFusion(int count)
	{	
		currentFusion += count;
		// The result is clamped to 0..maxFusion (10 by default), so any overflow beyond the cap is
		// discarded.
		currentFusion = Mathf.Clamp(currentFusion,0,maxFusion);
		
	}
	public void RemoveFusion(int count)
	{	
		currentFusion -= count;
		currentFusion = Mathf.Clamp(currentFusion,0,maxFusion);
	}

	public void ClearWorld()
	{
		// This destroys every monster, pickup and particle object in the scene, including detached
		// burst effects still playing.
		Monster[] monsters = FindObjectsOfType<Monster>();
		for(int i = 0; i < monsters.Length; i++)
		{
			Destroy(monsters[i].gameObject);
		}
		Bonus[] bonuses= FindObjectsOfType<Bonus>();
		for(int i = 0; i < bonuses.Length; i++)
		{
			Destroy(bonuses[i].gameObject);
		}

		ParticleSystem[] ps = FindObjectsOfType<ParticleSystem>();
		for(int i = 0; i < ps.Length; i++)
		{
			Destroy(ps[i].gameObject);
		}
	}

	public void Retry()
	{
		ClearWorld();
		// The Add methods clamp, so adding the maximum refills DNA and substance to full whatever
		// they were.
		player.AddDNA(player.maxDNA);
		player.AddSubstance(player.maxSubstance);
	}
	public void End(bool won)
	{
		ClearWorld();
		GameMenu.Instance.OnEnd(won,0,0,-1);
		kMonsters.text = killedMonsters.ToString();
		lMonsters.text = lostMonsters.ToString();
		cDNA.text = collectedDNA.ToString();
		cFusion.text = collectedFusion.ToString();
		// For example, 95.3 seconds shows as "01 : 35".
		System.TimeSpan t = System.TimeSpan.FromSeconds(gameTime);
		gTime.text = t.Minutes.ToString("00") + " : " + t.Seconds.ToString("00");
		if(won)
		{
			AchievementsManager.AddProgress("Dominator",1);

			//save time
			float currentTime = PlayerPrefs.GetFloat("Level_GameTime_" + LevelsInfo.GetCurrentLevel().ToString(),0);
			// A stored 0 means no time has been recorded yet, so the first win always saves. After
			// that only a faster time replaces the stored one.
			if(currentTime == 0 || currentTime > gameTime)
			{
				currentTime = gameTime;
			}
			PlayerPrefs.SetFloat("Level_GameTime_" + LevelsInfo.GetCurrentLevel().ToString(),currentTime);

		}
	}
}
