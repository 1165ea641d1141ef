/*
 * Tweens the scene object "Sphere1": it rotates -90 degrees once, then moves to (2,0,7) repeatedly
 * after one second.
 */
using UnityEngine;


public class TestingRigidbodyCS : MonoBehaviour {    
	GameObject ball1;
	private void Start()
	{
		ball1 = GameObject.Find("Sphere1");
		LeanTween.rotateAround(ball1, Vector3.forward, -90, 1);
		LeanTween.move(ball1, new Vector3(2,0,7), 1).setDelay(1).setRepeat(-1);
		
	}
	// Update is called once per frame
	void Update () {
		
	}
}
