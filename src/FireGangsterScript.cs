/*
 * Runs a once-per-second countdown on this enemy; at zero it plays the t1 child animation and, 1.5
 * seconds later, has the pause panel's PauseScript launch a strike at TargetEnemy if the enemy is
 * still alive and the level is unfinished.
 */
using UnityEngine;
using System.Collections;

public class FireGangsterScript : MonoBehaviour {

	public TextMesh timeLeftText;
	public GameObject pausePanel;
	public GameObject TargetEnemy;
	public float timeLeft = 6;
	
	void Start () {
		InvokeRepeating ("CheckGangsterKillTimer",1f,1f);
	}
	void CheckGangsterKillTimer(){
		if(GetComponent<Enemy>().isAlive)
		{
			if(!Constant.isLevelCompleted){
				if (timeLeft > 0) 
				{
					timeLeft--;
					timeLeftText.text = ((int)timeLeft).ToString ();
					// Reached only once, since later ticks skip the decrement when timeLeft is
					// already zero.
					if ((int)timeLeft == 0) 
					{
						StartCoroutine(Fire());
					}
				}
			}else{
				CancelInvoke();
			}
		} else {
			timeLeftText.gameObject.SetActive(false);
		}
	}

	IEnumerator Fire()
	{
		if(!Constant.isLevelCompleted){
			gameObject.transform.FindChild("t1").GetComponent<tk2dSpriteAnimator>().Play();
			yield return new WaitForSeconds(1.5f);
			if(GetComponent<Enemy>().isAlive && !Constant.isLevelCompleted)
				pausePanel.GetComponent<PauseScript>().launchStrike(TargetEnemy,gameObject);
		}
	}
}
