/*
 * Walks a civilian back and forth while its Civilian component reports alive. It slides the object
 * movingOffset to the right over time seconds, mirrors the t1 child of enemy, slides back the same
 * distance, and mirrors again. Alive is checked again before every step, so a death stops the next
 * move or turn, and the loop ends at its next test.
 */
using UnityEngine;
using System.Collections;

public class CivilianAnimHandler : MonoBehaviour {
	
	public GameObject enemy;
	public tk2dSpriteAnimator anim;
	
	/// <summary>
	/// With the defaults, each walk covers 400 local units in 4 seconds, which is 100 units per
	/// second.
	/// </summary>
	public float movingOffset = 400.0f;
	public float time = 4.0f;
	
	// Use this for initialization
	void Start () {
		StartCoroutine("animRoutine");
	}
	
	IEnumerator animRoutine(){
		
		while(GetComponent<Civilian>().isAlive){
			
			// A zero wait still yields, so each lap begins on a new frame.
			yield return new WaitForSeconds(0.0f);
			
			// Moving forward
			if(GetComponent<Civilian>().isAlive){
				// The target is computed from the current local x, so each leg starts from
				// wherever the last one stopped.
				iTween.MoveTo(gameObject,iTween.Hash("x", transform.localPosition.x + movingOffset, "time", time,
				              "easetype", iTween.EaseType.linear, "oncomplete","flip",
											"looptype", iTween.LoopType.none, "islocal",true));
			}
			
			// Waiting the full tween time lets the move finish before the turn.
			yield return new WaitForSeconds(time);
			
			// Turning back
			if(GetComponent<Civilian>().isAlive){
				// When the flip flag is set, the scale tween keeps the current x and only clears
				// the flag. Otherwise x is negated (for example, 1 becomes -1) and the flag is
				// set.
				if(enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip){
					iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject, new Vector3(enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1), 0.1f);
					yield return new WaitForSeconds(0.1f);
					enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip=false;
				}
				else{
					iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject, new Vector3(-enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1), 0.1f);
					yield return new WaitForSeconds(0.1f);
					enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip=true;
				}
			}
			
			// Moving back
			if(GetComponent<Civilian>().isAlive){
				iTween.MoveTo(gameObject,iTween.Hash("x", transform.localPosition.x - movingOffset, "time", time,
				              "easetype", iTween.EaseType.linear, "oncomplete","flip",
				              "looptype", iTween.LoopType.none, "islocal",true));
			}
			
			yield return new WaitForSeconds(time);	
			
			// Turning back
			if(GetComponent<Civilian>().isAlive){
				if(enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip){
					iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject, new Vector3(enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1), 0.1f);
					yield return new WaitForSeconds(0.1f);
					enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip=false;
				}
				else{
					iTween.ScaleTo(enemy.transform.FindChild("t1").gameObject, new Vector3(-enemy.transform.FindChild("t1").gameObject.transform.localScale.x,enemy.transform.FindChild("t1").gameObject.transform.localScale.y,1), 0.1f);
					yield return new WaitForSeconds(0.1f);
					enemy.transform.FindChild("t1").gameObject.transform.GetComponent<Puppet2D_GlobalControl>().flip=true;
				}
			}
		}
	}
	
	public void flip(){
	
	}
}
