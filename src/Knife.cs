using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a thrown knife that stops dead against walls and sticks into enemy parts, heads or spikes.
/// It reparents the knife to what it hit so it moves with it.
/// </summary>
public class Knife : MonoBehaviour {
	
	private bool isHit;
	public float speed;


	// Use this for initialization
	void Start () {
		GameObject[] civilianParents = GameObject.FindGameObjectsWithTag("CivilianParent"); 
		foreach (GameObject obj in civilianParents) {
		   // Knives pass through every object tagged CivilianParent, each of which needs a
		   // Collider2D.
		   Physics2D.IgnoreCollision(this.collider2D, obj.collider2D); 
		}
	}
	
	// Update is called once per frame
	void Update () {
		if(!isHit){

		}
	}

	void OnCollisionEnter2D( Collision2D colObj) {

		if(colObj.gameObject.tag == "ReflectingWall" || colObj.gameObject.tag == "ConcreteWall"){
			isHit = true;
			Destroy(rigidbody2D);
			collider2D.enabled = false;
		}else{
			if(colObj.gameObject.tag == "enemy" || colObj.gameObject.tag == "Head" || colObj.gameObject.tag == "Spikes"){
				// Only hits on objects without an Enemy component stick, such as ragdoll parts and
				// heads.
				if(colObj.gameObject.GetComponent<Enemy>() == null){
					StartCoroutine(stop( colObj.transform, 0f));
				}
			}
		}
	}

	IEnumerator stop(Transform parent ,float delay){
		yield return new WaitForSeconds(delay);
		isHit = true;
		Destroy(rigidbody2D);
		collider2D.enabled = false;
		transform.parent = parent;
		if(parent.tag == "Head"){
			// A knife in a head is snapped to the head's centre, keeping its own z.
			transform.localPosition = new Vector3(0f, 0f, transform.localPosition.z);
		}
		// Dividing by the lossy scale makes the knife's world scale 1 again; with a parent scale
		// of 2, a local scale of 1 becomes 0.5.
		transform.localScale = new Vector3( transform.localScale.x/ transform.lossyScale.x , transform.localScale.y/ transform.lossyScale.y, 1);
	}

}
