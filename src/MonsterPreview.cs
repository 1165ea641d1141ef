/*
 * Shows a monster's icon and a line such as "Beast, DNA 20".
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterPreview : MonoBehaviour {
	public Image icon;
	public Text nameText;

	public void Setup(MonsterInfo info)
	{
		icon.sprite = info.icon;
		nameText.text = info.name + ", DNA " + info.DNACost;
	}
}
