/*
 * Shows a level's tutorial panel until it is played and steps through child objects named step1,
 * step2 and so on, each holding a TutorialStep.
 */
using UnityEngine;

public class TutorialHandler : MonoBehaviour {

	// Use this for initialization

	public int level;
	public GameObject tutorialPanel;

	void Start () {
		if(!PreferenceManager.getHasTutorialPlayed(level)){
			tutorialPanel.SetActive(true);
		}
	}

	public void moveNext(int level){
		// The argument hides the level field; it picks the step child, which advances only while
		// it is active.
		if( transform.FindChild("step"+level)!=null && transform.FindChild("step"+level).gameObject.activeSelf && transform.FindChild("step"+level).gameObject.GetComponent<TutorialStep>()!=null){
			transform.FindChild("step"+level).gameObject.GetComponent<TutorialStep>().moveNext();
		}
	}

	public int getCurrentStep(){
		int currentStep = 1;
		for (int i = 0; i < transform.childCount; i++) {
			// Returns the first active step counting up from step1, or 1 if none is active. It
			// expects a stepN child for each child index.
			if(transform.FindChild("step"+(i+1)).gameObject.activeSelf && transform.FindChild("step"+(i+1)).gameObject.GetComponent<TutorialStep>()!=null){
				currentStep = i + 1;
				break;
			}
		}
		return currentStep;
	}

	public void reset(){
		for (int i = 0; i < transform.childCount; i++) {
			transform.GetChild(i).gameObject.SetActive(false);
		}

		// Hides every child, then shows step1 again.
		transform.FindChild("step1").gameObject.SetActive(true);
	}
}
