/*
 * On start, logs a message and calls AppResume on the FuelPushServiceHandler found by tag.
 */
using UnityEngine;

public class Main : MonoBehaviour {

	// Use this for initialization
	void Start () {
		Debug.LogError ("OnApplicationResume");
		GameObject.FindGameObjectWithTag ("FuelServiceManager").GetComponent<FuelPushServiceHandler> ().AppResume ();
	}
}
