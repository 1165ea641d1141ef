/*
 * Scales the sprite so it fills the main orthographic camera's whole view. It does this once in
 * Start and, while ExecuteOnUpdate is set, again on every physics step.
 */
using UnityEngine;




[RequireComponent(typeof(SpriteRenderer))]
public class AutoStretchSprite : MonoBehaviour {

	public bool KeepAspectRatio = true;

	public bool ExecuteOnUpdate = true;

	void Start () {
		Resize(KeepAspectRatio);
    }
    private void FixedUpdate()
    {
		if(ExecuteOnUpdate)
			Resize(KeepAspectRatio);
    }
    private void Resize(bool keepAspect = false)
    {
        SpriteRenderer sr = GetComponent<SpriteRenderer>();
        
        transform.localScale = Vector3.one;


        // Sprite bounds are in the sprite's own units, so the ratios below give the scale needed
        // to reach the view size.
        float width =sr.sprite.bounds.size.x;
        float height =sr.sprite.bounds.size.y;

        float worldScreenHeight = Camera.main.orthographicSize * 2f;
        float worldScreenWidth = worldScreenHeight / Screen.height * Screen.width;

        // The larger ratio makes the sprite cover both axes and crop the other one. For example,
        // with orthographicSize 5 at 1920x1080 the view is 17.78x10; a 4x4 sprite gets max(4.44,
        // 2.5) = 4.44.
        float scale = Mathf.Max(worldScreenWidth / width, worldScreenHeight / height);
        transform.localScale = Vector3.one * scale;
        
    }
}
