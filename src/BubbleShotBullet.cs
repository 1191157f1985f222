/*
 * Turns a fired bubble into a balloon that captures what it hits. On striking a MovingWall it
 * hides its own body and grows the balloon, then after one second moves the balloon onto the
 * struck object, parents that object inside it and activates the balloon. attachBaloon does the
 * same capture at once and marks the balloon active a second later.
 */
using UnityEngine;
using System.Collections;

public class BubbleShotBullet : MonoBehaviour {
	
	public float speed;
	public GameObject baloonShot;
	public Transform parent;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnCollisionEnter2D(Collision2D colObj){
		if(colObj.gameObject.tag == "MovingWall"){
			
			// Assumes the bullet sits two levels below a holder. Every Rope-tagged child of that
			// grandparent is hidden, and the parent's joint and circle collider are switched off.
			for(int i=0; i<transform.parent.parent.childCount; i++){
				if(transform.parent.parent.GetChild(i).gameObject.tag == "Rope"){
					transform.parent.parent.GetChild(i).gameObject.SetActive(false);
				}
			}
			
			StartCoroutine(activateBubbleAndRagDoll(colObj));
			transform.parent.GetComponent<DistanceJoint2D>().enabled = false;
			transform.parent.GetComponent<CircleCollider2D>().enabled = false;
		}
	}
	
	IEnumerator activateBubbleAndRagDoll(Collision2D colObj){
		GetComponent<Collider2D>().enabled = false;
		Destroy(rigidbody2D);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		
		iTween.ScaleTo(baloonShot, new Vector3(6.0f,6.0f,0.0f),1.0f);
		
		// The balloon's grow to scale six takes one second, so the capture waits for it to finish.
		yield return new WaitForSeconds(1.0f);
		
		// Activate baloon shot
		Destroy(colObj.gameObject.rigidbody2D);
		colObj.gameObject.collider2D.enabled = false;
		
		baloonShot.transform.position = colObj.gameObject.transform.position;
		baloonShot.SetActive(true);
		colObj.transform.parent = baloonShot.transform;
		
		// Make missile behave accordingly
		iTween.ScaleTo(colObj.gameObject, new Vector3(0.2f,0.2f,0.0f),0.5f);
		iTween.MoveTo(colObj.gameObject, iTween.Hash("position", new Vector3(0.0f,0.0f,10.0f), "islocal", true, "time", 1.0f, "easetype", iTween.EaseType.linear));
		
		baloonShot.GetComponent<Ballon>().activateBaloon();
	}
	
	IEnumerator activateBubble(){
	
		yield return new WaitForSeconds(1.0f);
		baloonShot.GetComponent<Ballon>().isActive = true;	
	}
	
	public void attachBaloon(GameObject physicsObj){
		GetComponent<Collider2D>().enabled = false;
		Destroy(rigidbody2D);
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		
		// Activate baloon shot
		Destroy(physicsObj.rigidbody2D);
		physicsObj.collider2D.enabled = false;
		
		baloonShot.collider2D.enabled = true;
		baloonShot.transform.position = physicsObj.transform.position;
		baloonShot.SetActive(true);
		physicsObj.transform.parent = baloonShot.transform;
		
		StartCoroutine(activateBubble());
	}
}
