using UnityEngine;

/// <summary>
/// Pulses the button's scale up to 1.3 and back, one second each way, forever.
/// </summary>
public class firebutton : MonoBehaviour {

	// Use this for initialization
	void Start () {

		iTween.ScaleTo(gameObject,iTween.Hash("scale", new Vector3(1.3f, 1.3f, 1.0f), "looptype", iTween.LoopType.pingPong, "time",1, "easetype", iTween.EaseType.linear)); 
	}

}
