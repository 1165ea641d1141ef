/*
 * Runs the upgrade lab. The player selects unlocked monsters, previews them and buys them with
 * fusion. Fusion is stored in PlayerPrefs under "Fusion", so it persists between scenes and
 * sessions and is shared with GameController. Setup redraws the fusion bar, buy button, preview
 * and monster buttons, and it runs again after each purchase.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Laboratory : MonoBehaviour {
	public static Laboratory Instance;
	private MonsterInfo selectedMonster;
	public MonsterLabButton[] buttons;
	public MonsterPreview preview;
	public Color selectedColor;
	public Color unselectColor;
	public Button buyButton;
	public AudioClip select;
	public AudioClip error;
	public AudioClip buy;
	public Image fusionBar;

	/// <summary>
	/// The same cap is used for clamping in GameController and for the fill ratio of the bar.
	/// </summary>
	public static int maxFusion = 10;

	public bool debug;

	public static int currentFusion
	{
		// Every get and set goes straight through PlayerPrefs, so read-modify-write lines call it
		// twice.
		get {return PlayerPrefs.GetInt("Fusion",0);}
		set {PlayerPrefs.SetInt("Fusion",value);}
	}

	private void Awake()
	{
		Instance = this;
	}

	void Start () {
		selectedMonster = MonsterManager.Instance.monsters[0];
		Setup();
	}
	public void Setup()
	{
		if(debug)
		{
			// This fills fusion to the cap for testing and persists it.
			currentFusion = maxFusion;
		}
		fusionBar.fillAmount = (float)currentFusion / maxFusion;
		buyButton.gameObject.SetActive(false);
		preview.Setup(selectedMonster);
		UpdateButtons();
	}
	public void UpdateButtons()
	{
		foreach(var b in buttons)
		{
			b.Setup();
		}
	}

	public void AddFusion(int count)
	{	
		currentFusion += count;
		currentFusion = Mathf.Clamp(currentFusion,0,maxFusion);
		
	}
	
	public void SelectMonster(MonsterInfo info, MonsterLabButton button)
	{
		if(info.unlocked)
		{
			SoundPlayer.Instance.Play(select);
			selectedMonster = info;
			for(int i = 0; i < buttons.Length; i++)
			{
				
				// Exactly the buttons whose monsterInfo is this info are highlighted, and all
				// others are reset.
				buttons[i].GetComponent<Image>().color = buttons[i].monsterInfo == info ? selectedColor : unselectColor;
			}
			preview.Setup(info);
			// The button shows only for an unbought monster that fusion can pay for.
			buyButton.gameObject.SetActive(info.unlocked && !info.hasBough && !(currentFusion < selectedMonster.fusionCost));
			// Clearing first keeps repeated selections from stacking listeners, so one click
			// performs one purchase.
			buyButton.onClick.RemoveAllListeners();
			buyButton.onClick.AddListener(()=>{
				BuyMonster();
			});
		}else
		{
			SoundPlayer.Instance.Play(error);
		}
	}

	public void BuyMonster()
	{
		// Affordability is checked again, since fusion may have changed since selection.
		if(currentFusion >= selectedMonster.fusionCost)
		{
			currentFusion -= selectedMonster.fusionCost;
			selectedMonster.hasBough = true;
			
			SoundPlayer.Instance.Play(buy);
			fusionBar.fillAmount = (float)currentFusion / maxFusion;
			MonsterManager.Instance.UpdateInfo();
			// Setup also hides the buy button and refreshes every lab button with the new purchase
			// state.
			Setup();
			buyButton.gameObject.SetActive(false);
			AchievementsManager.AddProgress("Genetic",1);
		}else
		{
			SoundPlayer.Instance.Play(error);
		}
	}
	
   
}
