using UnityEngine;
using UnityEngine.UI;

public class MonsterSelector : MonoBehaviour {
	public static MonsterSelector Instance;
	public MonsterInfo currentMonster;
	public Button[] buttons;

	void Awake () {
		Instance = this;
	}

	void Start () {
		// A button a monster, in MonsterManager's order; only bought monsters can be chosen.
		for(int i = 0; i < buttons.Length; i++)
		{
			int id = i;
			buttons[i].gameObject.SetActive(MonsterManager.Instance.monsters[i].hasBough);
			buttons[i].onClick.AddListener(()=>{
				Select(id);
			});
		}
		Select(0);
	}

	public void Select(int id)
	{
		currentMonster = MonsterManager.Instance.monsters[id];
	}
}
