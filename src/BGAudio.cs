using UnityEngine;

/// <summary>
/// The background music, kept across scenes.
/// </summary>
public class BGAudio : MonoBehaviour {

	void Awake () {
		DontDestroyOnLoad(gameObject);
	}

	public void PlayGameMusic () {
		if (Constant.isMusicEnabled) {
			audio.Play();
		}
	}

	public void StopGameMusic () {
		audio.Stop();
	}
}
