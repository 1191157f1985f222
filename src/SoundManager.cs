/*
 * Plays chosen clips from pianoSounds: a three-note run, a failure clip at index 13 and a
 * high-score clip at index 12 delayed by 2 seconds. The array therefore needs at least 14 entries.
 */
using UnityEngine;
using System.Collections;

public class SoundManager : MonoBehaviour {
    public AudioSource[] pianoSounds;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void playSound()
    {
        StartCoroutine(playSounds());
    }
    /// <summary>
    /// Notes 1 and 2 start 0.1 s and 0.4 s after note 0.
    /// </summary>
    IEnumerator playSounds()
    {
        pianoSounds[0].Play();
        yield return new WaitForSeconds(0.1f);
        pianoSounds[1].Play();
        yield return new WaitForSeconds(0.3f);
        pianoSounds[2].Play();
    }
    public void playSoundOnFailour()
    {
        pianoSounds[13].Play();
    }
    public void playSoundOnHighScore()
    {
        Invoke("playSoundOnHighScoreAfterDelay",2);
        
    }

    public void playSoundOnHighScoreAfterDelay()
    {
        pianoSounds[12].Play();
    }
}
