/*
 * Plays clips as one-shots through this object's AudioSource, reached from anywhere through
 * Instance.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class SoundPlayer : MonoBehaviour {
	public static SoundPlayer Instance;
	AudioSource source;

	private void Awake()
	{
		Instance = this;
		source = GetComponent<AudioSource>();
	}

	public void Play(AudioClip clip)
	{
		source.PlayOneShot(clip);
	}
}
