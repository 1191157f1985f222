/*
 * Applies the same deadly contacts to the head as a civilian body part does. A bullet also turns
 * off the head's distance joint, each contact with a reflecting wall adds 10 to its mass, and a
 * balloon shot is handed to the civilian to attach.
 */
using UnityEngine;

public class CivilianHead : MonoBehaviour {
	
	public Civilian civilian;
	
	void OnCollisionEnter2D(Collision2D colObj){
		if(colObj.gameObject.tag == "enemy"){
			if((colObj.gameObject.GetComponent<Enemy>() != null && colObj.gameObject.GetComponent<Enemy>().isAlive) ||
					(colObj.gameObject.GetComponent<RagDollBodyPart>() != null && colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive) ||
					(colObj.gameObject.GetComponent<RagdollHead>() != null && colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive)){
				civilian.die();
			}
		}
		if(colObj.gameObject.tag == "Spikes"){
			civilian.die();
		}
		if(colObj.gameObject.tag == "Bullet"){
			civilian.die();
			gameObject.transform.GetComponent<DistanceJoint2D>().enabled = false;
		}
		if(colObj.gameObject.tag == "ReflectingWall"){
			rigidbody2D.mass += 10.0f;
		}
		if(colObj.gameObject.tag == "BaloonShot"){
			civilian.attachBallon(colObj);
		}
	}
}
