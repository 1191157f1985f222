/*
 * On start, tweens linearly over eight seconds to one unit right of target, offset randomly by up
 * to one unit vertically.
 */
using UnityEngine;

public class Fish : MonoBehaviour {

	public GameObject target;
	
	void Start () {

		iTween.MoveTo (this.gameObject, iTween.Hash("position",new Vector3((target.transform.position.x)+1,(target.transform.position.y)+Random.Range(-1f,1f),target.transform.position.z),"time",8.0f,"easetype",iTween.EaseType.linear));
	}
	
	void Update () {
	
	}
}
