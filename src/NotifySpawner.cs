using UnityEngine;
using UnityEngine.UI;

public class NotifySpawner : MonoBehaviour {
	public static NotifySpawner Instance;
	public Text prefab;

	private void Awake()
	{
		Instance = this;
	}

	/// <summary>
	/// Shows a text over that world point, which rises and fades out in a second.
	/// </summary>
	public void Show(Vector3 position, string text, Color color)
	{
		Vector3 screen = Camera.main.WorldToScreenPoint(position);
		Text t = Instantiate(prefab, screen, Quaternion.identity);
		t.text = text;
		t.color = color;
		LeanTween.move(t.gameObject, screen + new Vector3(0, 50), 1);
		LeanTween.alphaText(t.rectTransform, 0, 1).setOnComplete(()=>{
			Destroy(t.gameObject);
		});
	}
}
