/*
 * Plays the sprite animation "WindowLightAnim" again and again, waiting a random time between
 * time1 and time2 before each play. stopParallax ends the loop four seconds after it is called.
 */
using UnityEngine;
using System.Collections;

public class LightAnim : MonoBehaviour {

	float numberOfSecToWait;
	public float time1;
	public float time2;
	bool isStopping=false;
	void Start () {
		
		numberOfSecToWait=Random.Range(time1,time2);
		StartCoroutine(startMovement());
	}
	public void stopParallax(){
		isStopping=true;
		Invoke("stopMovement",4.0f);
	}
	public void stopMovement(){
		StopAllCoroutines();
	}
	
	IEnumerator startMovement(){
		while(true)
		{
			// A new random wait is drawn every cycle, so the plays are spaced unevenly.
			numberOfSecToWait=Random.Range(time1,time2);
			yield return new WaitForSeconds(numberOfSecToWait);
			tk2dSpriteAnimator anim=transform.gameObject.GetComponent<tk2dSpriteAnimator>();
			anim.Play("WindowLightAnim");
		}
		
	}
}
