using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour {

	float rotation;
	float offset=5;
	public float intensity = 0.5f;
// Use this for initialization
	void Start () {
		// localRotation.z is a quaternion component, not an angle in degrees.
		rotation = transform.localRotation.z;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Spins without limit; the angle in degrees keeps growing with time.
		rotation=rotation + offset *intensity*Time.deltaTime;
		transform.localRotation=Quaternion.Euler(new Vector3(transform.localRotation.x,transform.localRotation.y,rotation));
	}
}
