using UnityEngine;
using System.Collections;

/// <summary>
/// Moves a platform to a set local position once a trigger starts its coroutine, and advances
/// tutorial step 3 if that tutorial is running.
/// </summary>
public class MoveAbleSlide : MonoBehaviour {
	public Vector3 position;
	// Use this for initialization
	void Start () {
		
	}

	public IEnumerator  buttonPressed() {
		// Waits one second after the press, then glides linearly for two seconds to the local
		// position.
		yield return new WaitForSeconds(1f);
		iTween.MoveTo( gameObject, iTween.Hash(
			"position",position,
			"islocal",true,
			"time",2f,
			"easetype", iTween.EaseType.linear)); 
		// Runs right after the move starts, without waiting for it to finish.
		if(!PreferenceManager.getHasTutorialPlayed(3)  && GameObject.FindGameObjectWithTag("TutorialHandler")!=null && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 3){
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
			PreferenceManager.setTutorialPlayed(3);
		}
	}
}
