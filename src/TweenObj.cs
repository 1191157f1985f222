using UnityEngine;

/// <summary>
/// Pulses the object's scale between its own size and 0.7 forever, and on request moves it to a set
/// position.
/// </summary>
public class TweenObj : MonoBehaviour {

	public Vector3 position;
	public bool isloop;
	public bool isLocal;
	public bool hideOnAnimationEnd;
	public float time;
	// Use this for initialization
	void Start () {
		iTween.ScaleTo(gameObject,iTween.Hash("scale", new Vector3(0.7f, 0.7f, 1.0f), "islocal", isLocal, "looptype", iTween.LoopType.pingPong, "time",0.5, "easetype", iTween.EaseType.linear)); 
	}

	/// <summary>
	/// With isloop, the object moves back and forth between its start and the target, each way
	/// taking time seconds; otherwise it moves there once.
	/// </summary>
	public void Tween () {
		if(isloop){
			iTween.MoveTo( gameObject, iTween.Hash(
				"position",position, "islocal",isLocal,
				"looptype", iTween.LoopType.pingPong,
				"time",time,
				"easetype", iTween.EaseType.linear)); 

		}else{
			iTween.MoveTo( gameObject, iTween.Hash(
				"position",position, "islocal",isLocal,
				"time",time,
				"easetype", iTween.EaseType.linear)); 

		}
	}
}
