using UnityEngine;

/// <summary>
/// This has no behaviour of its own. Unity still calls the empty Start and Update.
/// </summary>
public class BubbleShot : MonoBehaviour {

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
