using UnityEngine;

/// <summary>
/// Acts as a pressure button: the first matching hit pushes it in, disables it and starts every
/// linked slide moving. It can also advance a chosen tutorial step.
/// </summary>
public class SlidesTrigger : MonoBehaviour {
	public MoveAbleSlide[] moveAbleSlidesList;
	// Use this for initialization
	private bool isPressed;

	public int tutorialStep;

	void Start () {

	}

	void OnCollisionEnter2D( Collision2D colObj) {
		if(!isPressed && (colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Head" || colObj.gameObject.tag == "Spikes" || colObj.gameObject.tag == "Hero" || colObj.gameObject.tag == "HangObject")){
			isPressed = true;
			// Pushes the button one unit along local x, against the way it faces; a positive x
			// scale moves it toward -x.
			if(gameObject.transform.localScale.x > 0)
				iTween.MoveBy(gameObject, iTween.Hash("x",-1f,"islocal",true,"time",0.5f,"easetype", iTween.EaseType.linear)); 
			else
				iTween.MoveBy(gameObject, iTween.Hash("x",1f,"islocal",true,"time",0.5f,"easetype", iTween.EaseType.linear)); 
			gameObject.collider2D.enabled = false;
			foreach (MoveAbleSlide mAbleSlide in moveAbleSlidesList) {
				// The slide coroutines run on this trigger's component, so they stop if the
				// trigger object is deactivated.
				StartCoroutine(mAbleSlide.buttonPressed());
			}
		}

		// Checked on every collision, whatever the tag, but the played flag makes it happen only
		// once.
		if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null && !PreferenceManager.getHasTutorialPlayed(tutorialStep)  && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == tutorialStep){
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
			PreferenceManager.setTutorialPlayed(tutorialStep);
		}
	}
}
