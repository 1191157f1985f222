/*
 * Plays clips from pianoSounds by fixed index: 0 and then 1 a second later, 13 on failure, and 12
 * two seconds after a high score. The array therefore needs at least 14 entries.
 */
using UnityEngine;
using System.Collections;

public class GamePlaySoundManager : MonoBehaviour {

	public AudioSource[] pianoSounds;

	void Start () {
	
	}

	void Update () {
	
	}

	public void playSound()
	{
		StartCoroutine (playSounds());
	}

	IEnumerator playSounds()
	{
		pianoSounds [0].Play ();
		yield return new WaitForSeconds (1);
		pianoSounds [1].Play ();
		yield return new WaitForSeconds (0.3f);
	}

	public void playSoundOnFailour()
	{
		pianoSounds [13].Play ();
	}

	public void playSoundOnHighScore()
	{
		Invoke ("playSoundOnHighScoreAfterDelay",2);
	}

	public void playSoundOnHighScoreAfterDelay()
	{
		pianoSounds [12].Play ();
	}
}
