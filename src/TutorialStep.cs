using UnityEngine;

/// <summary>
/// Hides this step and shows the next one; after the last step it hides the whole tutorial.
/// </summary>
public class TutorialStep : MonoBehaviour {

	public GameObject nextStep;

	public void moveNext(){
		gameObject.SetActive(false);
		if(nextStep!=null){
			nextStep.SetActive(true);
		}else{
			transform.parent.gameObject.SetActive(false);
		}
	}
}
