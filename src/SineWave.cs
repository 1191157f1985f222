/*
 * Turns the object at start by the angle from destination to it, then each frame bobs it up and
 * down and rocks it slightly.
 */
using UnityEngine;

public class SineWave : MonoBehaviour {
	public GameObject destination;
	private Vector3 originalPosition;
	private float zAngle;
    // Use this for initialization
    void Start () {
        transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, transform.eulerAngles.z+getAngel());
        originalPosition = transform.localPosition;
		zAngle = transform.eulerAngles.z;
    }

	private float getAngel()
	{
		// Angle in degrees of the vector from destination to this object; with destination
		// straight below it is 90.
		float angle = Mathf.Atan2(transform.position.y -destination.transform.position.y, transform .position.x- destination.transform.position.x) * 180 / Mathf.PI;
		return angle;
	}
	
	// Update is called once per frame
	void Update () {
		// Bobs 0.3 units either side of the starting y.
		transform.localPosition = new Vector3 (transform.localPosition.x, originalPosition.y + Mathf.Sin (Time.time * 2)*.3f, transform.localPosition.z);
		transform.eulerAngles = new Vector3 (transform.eulerAngles.x, transform.eulerAngles.y, zAngle + Mathf.Sin (Time.time * 2.1f)*-5f);
		Debug.Log (Time.time.ToString ());
    }
}
