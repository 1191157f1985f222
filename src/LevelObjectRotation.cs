/*
 * Makes an object shake horizontally by a tiny amount every frame. Once the shared lever flag is
 * set, it also bobs up and down between its starting height and 67 units above it, at 5 ×
 * intensity units per second.
 */
using UnityEngine;

public class LevelObjectRotation : MonoBehaviour {

	float rotation;
	float position;
	Vector3 OrgPos;
	float offset=20;
	float PosOffset=5;
	public float intensity = 0.5f;
	float moveOff = 0.001f;
	// Use this for initialization
	void Start () {
		rotation = transform.localRotation.z;
		position = transform.localPosition.y;
		OrgPos = transform.localPosition;
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.Translate (moveOff, 0, 0);
		// Flipping the sign each frame makes the shake cancel out instead of drifting.
		moveOff *= -1;

		if (Constant.isLeverAnimationStarted) {

			// Reverses direction at the top bound and again below the start height. With intensity
			// 0.5 it moves 2.5 units per second, so one leg takes about 27 seconds.
			if(OrgPos.y+67<=position)
			{
				PosOffset=-5;
			}
			else if(position<OrgPos.y)
			{
				PosOffset=5;
			}
			position=position+PosOffset*intensity*Time.deltaTime;
			transform.localPosition=new Vector3(transform.localPosition.x,position,transform.localPosition.z);

		}
	}
}
