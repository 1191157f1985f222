using UnityEngine;
using System.Collections;

/// <summary>
/// Tweens the objects in gameObjsToMov, or this object when the list is empty, by fractions of the
/// screen's world size, for at most 10 round trips.
/// </summary>
public class HeroTankAnimHandler : MonoBehaviour
{
	public enum AnimationType {MoveTo, MoveBy, ScaleTo, None}
	public AnimationType animType = AnimationType.None;
	
	public enum ConsiderX {Yes,No}
	public ConsiderX considerX = ConsiderX.No;
	
	public enum ConsiderY {Yes,No}
	public ConsiderY considerY = ConsiderY.No;
	
	public enum ConsiderZ {Yes,No}
	public ConsiderZ considerZ = ConsiderZ.No;

	public Vector3 movVector;
	public float totalTime;
	public float timeToWait;
	public GameObject[] gameObjsToMov;
	private float timeToMove;
	public float delay;
	public iTween.EaseType easeType;
	
	public enum PlayType {OnStart, Custom}
	public PlayType playType;
	
	private float screenWidth;
	private float screenHeight;
	
	private int roundCount;
	
	void Start()
	{
			// timeToMove is totalTime minus 2 s, for example 6 s when totalTime is 8. The return
			// leg uses 2 s less again, so totalTime under 4 gives a non-positive time.
			timeToMove = totalTime - 2.0f;
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;
		
		// if used on single GameObjects and blocks, we manually inject it.
		if(gameObjsToMov.Length == 0)
		{
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0] = this.gameObject;
		}
		
		timeToMove = totalTime - 2.0f;
		
		StartCoroutine(moveObjects());
	}

	IEnumerator moveObjects()
	{		
		// Waiting one frame lets ScreenResolutionHandler set the screen size before the tween
		// values are built.
		yield return new WaitForSeconds(0);
		
		if(playType == PlayType.OnStart)
		{
			StartMoveAnimation();
		}	
	}

	public void StartMoveAnimation()
	{
		// for 10 looping
		if(roundCount < 10)
		{
			screenWidth = ScreenResolutionHandler.screenWorldWidth;
			screenHeight = ScreenResolutionHandler.screenWorldHeight;
			
			// if used on single GameObjects and blocks, we manually inject it.
			if(gameObjsToMov.Length == 0)
			{
				gameObjsToMov = new GameObject[1];
				gameObjsToMov[0] = this.gameObject;
			}
			
			Hashtable animTweekData = new Hashtable();	
			
			// add x or not
			if(considerX == ConsiderX.Yes)
			{
				// movVector holds screen fractions: x 0.5 on a 10-unit-wide screen gives 5. The z
				// value is scaled by the height, not the width.
				animTweekData.Add("x",(screenWidth * movVector.x));
			}
			
			// add y or not
			if(considerY == ConsiderY.Yes)
			{
				animTweekData.Add("y",(screenHeight * movVector.y));
			}
			
			// add z or not
			if(considerZ == ConsiderZ.Yes)
			{
				animTweekData.Add("z",(screenHeight * movVector.z));
			}
			
			animTweekData.Add("time",timeToMove);
			animTweekData.Add("delay",delay);
			animTweekData.Add("oncomplete", "OnAnimComplete");
			animTweekData.Add("oncompletetarget", this.gameObject);
			
			animTweekData.Add("looptype", iTween.LoopType.none); //for blocks, loop type is not needed.
		
			animTweekData.Add("easetype", easeType);
			
			foreach(GameObject objToMove in gameObjsToMov)  // supports multiple gameobjs of the same type or difference types.
			{
				switch(animType)
				{					
						case AnimationType.MoveTo:
							iTween.MoveTo(objToMove, animTweekData);
							// Only MoveTo starts the return leg, once for all objects, after
							// timeToMove + timeToWait, which then calls back into this method.
							if(objToMove == gameObjsToMov[0])
								StartCoroutine(ObjectMoveBackAnimation());
							break;
							
						case AnimationType.MoveBy:
							
							iTween.MoveBy(objToMove, animTweekData);
							break;
						
						case AnimationType.ScaleTo:
							
							iTween.ScaleTo(objToMove, animTweekData); 
							break;
						};
					}
		}
	}
	
	public void MoveObjectAnim()
	{
		moveObjectToAnimate();
	}

	public void moveObjectToAnimate()
	{
		Hashtable animTweekData = new Hashtable();	
		// The return leg moves the objects only on y, to the negated target height.
		animTweekData.Add("y",-(screenHeight*movVector.y));
		animTweekData.Add("time",timeToMove - 2f);
		animTweekData.Add("delay",0);
		animTweekData.Add("oncomplete", "OnAnimComplete");
		animTweekData.Add("oncompletetarget", this.gameObject);
		animTweekData.Add("easetype", easeType);
		foreach(GameObject objToMove in gameObjsToMov)
			iTween.MoveTo(objToMove, animTweekData);	
		StartCoroutine(BackToStartAnim());
	}
	
	IEnumerator BackToStartAnim ()
	{
		yield return new WaitForSeconds (timeToMove + timeToWait);
		roundCount ++;
		StartMoveAnimation ();
	}
	
	IEnumerator ObjectMoveBackAnimation()
	{
		yield return new WaitForSeconds (timeToMove + timeToWait);
		MoveObjectAnim ();
	}
	
	public void OnAnimComplete()
	{
	}
}
