/*
 * Moves or scales one or more objects with iTween, using offsets given as fractions of the
 * screen's world width and height. For example, movVector.x 0.5 on a 10-unit-wide screen becomes x
 * = 5. StartMoveAnimation tweens every object in gameObjsToMov, or this object when the list is
 * empty. After all of them finish, OnAnimComplete sends movEndFunction to movEndGameObj once. The
 * other helpers tween only this object.
 */
using UnityEngine;
using System.Collections;

public class MoveAnimationHandler : MonoBehaviour {
	float timeToMove;
	public Vector3 movVector;
	public enum PlayType{
		OnStart,
		Custom
	}
	public enum AnimationType{

		MoveTo,
		MoveBy,
		ScaleTo,
		None
	
	}
	public enum ConsiderX{
		Yes,
		No
	}
	public enum ConsiderY{
		Yes,
		No
	}
	public enum ConsiderZ{
		Yes,
		No
	}

	public float totalTime;
	public float timeToMoveAgain;
	
	public AnimationType animType = AnimationType.None;
	public ConsiderX considerX = ConsiderX.No;
	public ConsiderY considerY = ConsiderY.No;
	public ConsiderZ considerZ = ConsiderZ.No;

	public PlayType playType;
	public GameObject[] gameObjsToMov;
	public GameObject movEndGameObj;
	public string movEndFunction;
	public float delay;
	public iTween.EaseType easeType;

	float screenWidth, screenHeight;
	public float startingTime;

	int callBackCount;

	// Use this for initialization
	bool isObjectDead=false;
	void Start () {

		isObjectDead = false;

		// The main tween takes two seconds less than totalTime. The remaining time is used by the
		// smaller moves in ObjectMoveBackAnimation.
		timeToMove = totalTime - 2;
		
		
		screenWidth = ScreenResolutionHandler.screenWorldWidth;
		screenHeight = ScreenResolutionHandler.screenWorldHeight;



		if (gameObjsToMov.Length == 0){
			gameObjsToMov = new GameObject[1];
			gameObjsToMov[0] = gameObject;
		}


		StartCoroutine (moveObjects());
		
		
		
	}
	IEnumerator moveObjects(){

		// The check on playType and the first tween wait for one yield after Start.
		yield return new WaitForSeconds(0);

		if (playType == PlayType.OnStart) {
				
						StartMoveAnimation ();
		}
		
	}
	public void StartMoveAnimation(){
		
				isObjectDead = false;
				// Resets the completion counter so the end message can fire again for this run.
				callBackCount = 0;
				timeToMove = totalTime - 2;
				
				
				screenWidth = ScreenResolutionHandler.screenWorldWidth;
				screenHeight = ScreenResolutionHandler.screenWorldHeight;



				if (gameObjsToMov.Length == 0){
						gameObjsToMov = new GameObject[1];
						gameObjsToMov[0] = gameObject;
				}
				Hashtable tweenParams = new Hashtable();

		if (considerX == ConsiderX.Yes) {
			tweenParams.Add("x", screenWidth * movVector.x);
		}
		if (considerY == ConsiderY.Yes) {
			tweenParams.Add("y", screenHeight * movVector.y);
		}
		if (considerZ == ConsiderZ.Yes) {
			// z is scaled by the screen height, as y is.
			tweenParams.Add("z", screenHeight * movVector.z);
		}
				tweenParams.Add("time", timeToMove);
				tweenParams.Add("delay", delay);
				tweenParams.Add("oncomplete", "OnAnimComplete");
				tweenParams.Add("oncompletetarget", gameObject);
				tweenParams.Add("easetype", easeType);

				// The same Hashtable is passed to every object, so they all get the same target,
				// time and ease.
				foreach (GameObject gameObjToMov in gameObjsToMov){
						switch (animType){
					case AnimationType.MoveTo:
										iTween.MoveTo (gameObjToMov, tweenParams);	
										break;
					case AnimationType.MoveBy:
										iTween.MoveBy (gameObjToMov, tweenParams);	
										break;
								case AnimationType.ScaleTo:
										iTween.ScaleTo (gameObjToMov, tweenParams);	
										break;	
								default:
										break;
						}
				}
		
	}

	public void MoveObjectAnim(float time,float movX){
		moveObjectToAnimate (time, movX);
	}
	public void moveObjectToAnimate(float time,float movX)
	{
		Hashtable tweenParams = new Hashtable();
		
		if (considerX == ConsiderX.Yes) {
			tweenParams.Add("x", screenWidth * movX);
		}
		if (considerY == ConsiderY.Yes) {
			tweenParams.Add("y", screenHeight * movVector.y);
		}
		if (considerZ == ConsiderZ.Yes) {
			tweenParams.Add("z", screenHeight * movVector.z);
		}
		tweenParams.Add("time", time);
		tweenParams.Add("delay", 0);
		// This tween also reports to OnAnimComplete. After a run has reached its count, each extra
		// completion pushes callBackCount past the list length, so the end message is not sent
		// again.
		tweenParams.Add("oncomplete", "OnAnimComplete");
		tweenParams.Add("oncompletetarget", gameObject);
		tweenParams.Add("easetype", easeType);
			iTween.MoveBy (gameObject, tweenParams);	
	}
	public void MoveBikeIn(float time,float movX){
		
		moveBikeInCenter (time, movX);
		
	}
	/// <summary>
	/// Moves this object to an absolute target with easeOutCubic. There is no oncomplete entry, so
	/// OnAnimComplete is not called and z is ignored.
	/// </summary>
	public void moveBikeInCenter(float time,float movX)
	{
		Hashtable tweenParams = new Hashtable();
		
		if (considerX == ConsiderX.Yes) {
			tweenParams.Add("x", screenWidth * movX);
		}
		if (considerY == ConsiderY.Yes) {
			tweenParams.Add("y", screenHeight * movVector.y);
		}
		tweenParams.Add("time", time);
		tweenParams.Add("delay", 0);
		tweenParams.Add("oncompletetarget", gameObject);
		tweenParams.Add("easetype", iTween.EaseType.easeOutCubic);
		iTween.MoveTo (gameObject, tweenParams);	
	}
	/// <summary>
	/// Moves by movVector.x over timeToMove, then wobbles ±0.3 screen widths three times, then
	/// settles with a -0.4 move over three seconds. For example, totalTime 5 gives timeToMove 3, no
	/// initial wait, and wobble moves of two seconds each.
	/// </summary>
	private IEnumerator ObjectMoveBackAnimation(){


		MoveObjectAnim(timeToMove,movVector.x);

		yield return new WaitForSeconds (timeToMove - 3);
		// wobbleCount is a field, so after the first run the wobble loop does not repeat.
		while (wobbleCount<3) {
			wobbleCount++;
			yield return new WaitForSeconds (1);
			MoveObjectAnim((totalTime - timeToMove),0.3f);
			yield return new WaitForSeconds (1);
			MoveObjectAnim((totalTime - timeToMove),-0.3f);
		}
		if (wobbleCount >= 3) {
			MoveObjectAnim(3f,-0.4f);
		}

	}

	/// <summary>
	/// Sets isObjectDead 30 seconds after it starts.
	/// </summary>
	IEnumerator CheckIfObjectDead(){
		yield return new WaitForSeconds (30f);
		isObjectDead = true;
	}
	int wobbleCount=0;
	public void OnAnimComplete(){
		
		if (movEndGameObj != null && movEndFunction != null && movEndFunction != string.Empty){
						
						// The callback fires once per StartMoveAnimation, when all its objects have
						// arrived.
						callBackCount ++;
						if (callBackCount == gameObjsToMov.Length){
								movEndGameObj.SendMessage(movEndFunction);
						}
				}

	}
}
