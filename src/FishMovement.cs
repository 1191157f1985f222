/*
 * Bobs the object up and down around its starting height. A coroutine runs every 0.1 seconds and
 * eases y toward a target that lies 0.6 to 0.8 units below or above the original y. When y comes
 * within 0.1 units of the target, the target flips to the other side with a new random distance.
 */
using UnityEngine;
using System.Collections;

public class FishMovement : MonoBehaviour {

	private Vector3 targetPosition;
	private Vector3 orignalPosition;
	private float accelration = 0.05f;
	private float mul = -0.1f;

	bool isGoingDown = true;

	void Start ()
	{
		orignalPosition = transform.position;
		downCurvePosition();
		StartCoroutine(move());
	}

	private IEnumerator move()
	{
		while(true)
		{
			// A Lerp factor of 0.05 moves 5% of the remaining gap per step. For example, 0.7 units
			// away gives a 0.035 step, so the motion slows near each target.
			transform.position = new Vector3(transform.position.x, Vector3.Lerp(transform.position, targetPosition, accelration).y, transform.position.z);
			
			if(isGoingDown)
			{
				if(Mathf.Abs(transform.position.y - targetPosition.y) < 0.1f)
				{
					upCurvePosition();
					isGoingDown = false;
				}
			}
			else
			{
				if(Mathf.Abs(targetPosition.y - transform.position.y) < 0.1f)
				{
					downCurvePosition();
					isGoingDown = true;
				}
			}
			
			yield return new WaitForSeconds(0.1f);
		}
	}

	private void downCurvePosition()
	{
		targetPosition = new Vector3(transform.position.x, orignalPosition.y - Random.Range(0.6f,0.8f), orignalPosition.z);
		mul = -0.5f;
	}

	private void upCurvePosition()
	{
		targetPosition = new Vector3(transform.position.x, orignalPosition.y + Random.Range(0.6f,0.8f), orignalPosition.z);
		mul = 0.5f;
	}
}
