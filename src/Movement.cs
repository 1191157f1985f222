/*
 * Moves the object up by 50 units per second in frames longer than 0.0156 seconds (below about 64
 * fps) and down at the same rate otherwise. It logs which case ran.
 */
using UnityEngine;

public class Movement : MonoBehaviour {
	
	public float speed = 6.0F;
	public float jumpSpeed = 8.0F;
	public float gravity = 20.0F;
	private Vector3 moveDirection = Vector3.zero;
	void Update() {

		if (Time.deltaTime > 0.0156)
		{
			transform.Translate( Vector3.up *Time.deltaTime * 50);
			Debug.Log("<<<< IF");
			Debug.Log(Time.deltaTime);

		}
		else{
			Debug.Log(">>> ELSE");
			transform.Translate(Vector3.down *Time.deltaTime * 50);
		}

	

	}
}
