/*
 * Moves the object through the children of source in one of two ways. With useSourceAsPath set,
 * MoveToNextPoint builds a Transform path from those children, adding the first child again at the
 * end when loop is set. Update then walks that path with iTween.PutOnPath, facing one way on the
 * first half and the other way on the second. Otherwise each child is a separate tween whose
 * "oncomplete" calls Move again, so the chain advances i one child at a time.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RandomMovement : MonoBehaviour
{

	public GameObject source;
	public bool loop;
	/// <summary>
	/// Index of the next child to tween to in point mode.
	/// </summary>
	public int i;
	public float time = 3.0f;
	public float delay = 1.0f;
	public bool isFirstTime = true;
	public bool started = true;
	public iTween.EaseType EaseType = iTween.EaseType.linear;
	public bool useSourceAsPath = false;
	public bool rotateWithPath = false;
	public bool startFromFirstPoint = true;
	public float rotationTolerance = 180;
	public float rotationOffset;

	private bool isOnPath = false;
	private float currentPathPercentage = 0.0f;

	private Transform[] path;
	private int pathSize;
	void Start()
	{
		if (startFromFirstPoint == true) {
			anim = GetComponent<tk2dSpriteAnimator> ();
			if (anim != null) {
				anim.Play ("walkAnim");
			}
			// With i at 0, this makes the first tween go to child 1.
			i++;
		}
		Move();
	}

	void Update()
	{
		if (isOnPath) {
			if (currentPathPercentage <= 1.0f) {
				// Progress grows by deltaTime divided by time, so with time 3 one pass takes about
				// 3 seconds.
				currentPathPercentage += 1.0f / time * Time.deltaTime;
				iTween.PutOnPath (gameObject, path, currentPathPercentage);
						
				if (rotateWithPath) {
				}
						// At exactly 0.5 the first branch wins, so the mirrored scale holds up to
						// the midpoint.
						if (currentPathPercentage <= 0.5) {
							gameObject.transform.localScale = new Vector3 (-1f, 1f, 1f);
						} else if (currentPathPercentage <= 1f && currentPathPercentage >= 0.5) {
							gameObject.transform.localScale = new Vector3 (1f, 1f, 1f);
						}
			} else if(loop) {
				currentPathPercentage = 0.0f;
			}
			else {
				isOnPath = false;
				gameObject.SendMessage ("AnimationEnded");
			}
		}
	}

	void calculateStartingRotation()
	{
		// Picks the point nearest the current progress. With progress 0.5 and 5 points, that is
		// index 2.
		float angle = UtilMethods.getAngle (path[(int)(currentPathPercentage * (pathSize-1))].position, transform.position);
		float zAngle = Mathf.Rad2Deg * angle;
		lastAngle = zAngle;
	}

	public void Move()
	{
		StartCoroutine(MoveToNextPoint());
	}
	float lastAngle = 0;

	tk2dSpriteAnimator anim;

	IEnumerator MoveToNextPoint()
	{
		if (useSourceAsPath) {
			if (loop) {
				// The extra slot holds child 0 again to close the loop, so 4 children give a path
				// of 5.
				pathSize = source.transform.childCount + 1;
				path = new Transform[pathSize];
			} else {
				pathSize = source.transform.childCount;
				path = new Transform[pathSize];
			}
			for(int i = 0; i < source.transform.childCount; i++) {
				path[i] = source.transform.GetChild(i);
			}
			if(loop) {
				path[source.transform.childCount] = source.transform.GetChild(0);
			}
			calculateStartingRotation ();
			isOnPath = true;
		} else {
			if (i < source.transform.childCount) {
				
				// The first point waits only one fixed update; later points wait delay seconds.
				if (i != 0)
					yield return new WaitForSeconds (delay);
				else
					yield return new WaitForFixedUpdate ();
				Hashtable hash = new Hashtable ();
				hash.Add ("position", source.transform.GetChild (i).position);
				hash.Add ("time", time);
				hash.Add ("easetype", EaseType);
				hash.Add ("oncomplete", "Move");
				hash.Add ("islocal", true);
				
				iTween.MoveTo (gameObject, hash);
				i++;
			} else if(loop) {
				yield return new WaitForSeconds(delay);
				i = 0;
				Move ();
			}
		}
	}
}
