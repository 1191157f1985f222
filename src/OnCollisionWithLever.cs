/*
 * Any 2D collision with this object sets the shared lever flag, which also starts the bobbing in
 * LevelObjectRotation. From then on, Update sets sprite "prop_13" every frame, and the object
 * keeps the same tiny back-and-forth shake.
 */
using UnityEngine;

public class OnCollisionWithLever : MonoBehaviour {
	float rotation;
	float position;
	float offset=20;
	float PosOffset=5;
	public float intensity = 0.5f;
	float moveOff = 0.001f;
	// Use this for initialization
	void Start () {
		rotation = transform.localRotation.z;
		position = transform.localPosition.x;
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (moveOff, 0, 0);
		moveOff *= -1;
		if (Constant.isLeverAnimationStarted) {
			transform.GetComponent<tk2dSprite>().SetSprite("prop_13");
		}
	}
	
	void OnCollisionEnter2D(Collision2D colObj)
	{
		Constant.isLeverAnimationStarted = true;
		

	}
	
	public void OnCollisionStay(Collision obj)
	{
	}
}
