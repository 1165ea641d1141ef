/*
 * A click sends this monster's info to Laboratory.Instance. Setup shows its icon and its name,
 * marked bought, fusion cost, or locked.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterLabButton : MonoBehaviour {
	public MonsterInfo monsterInfo;
	public Image icon;
	public Text label;

	void Awake () {
		GetComponent<Button>().onClick.AddListener(()=>{
			Laboratory.Instance.SelectMonster(monsterInfo, this);
		});
	}

	public void Setup()
	{
		icon.sprite = monsterInfo.icon;
		label.text = monsterInfo.name + (monsterInfo.hasBough ? " (bought)" : monsterInfo.unlocked ? " (" + monsterInfo.fusionCost + " fusion)" : " (locked)");
	}
}
