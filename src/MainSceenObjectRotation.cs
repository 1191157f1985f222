using UnityEngine;

public class MainSceenObjectRotation : MonoBehaviour {

	float rotation;
	float offset=5;
	public float intensity = 0.5f;
// Use this for initialization
	void Start () {
		rotation = transform.localRotation.eulerAngles.z;
	
	}
	
	// Update is called once per frame
	void Update () {

		// Spins without limit; the angle in degrees keeps growing with time.
		rotation=rotation + offset *intensity*Time.deltaTime;
		transform.localRotation=Quaternion.Euler(new Vector3(transform.localRotation.eulerAngles.x,transform.localRotation.eulerAngles.y,rotation));
	}
}
