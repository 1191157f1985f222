using UnityEngine;

/// <summary>
/// Cuts a rope when a bullet or enemy hits this node: the node disappears and the colliders of
/// every sibling tagged Rope turn off.
/// </summary>
public class RopeNode : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D( Collision2D colObj) {
		if(colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "enemy"){
			gameObject.SetActive(false);
			for (int i = 0; i < transform.parent.childCount; i++) {
				if(transform.parent.GetChild(i).gameObject.tag == "Rope"){
					transform.parent.GetChild(i).gameObject.collider2D.enabled = false;
				}
			}
		}
	}
}
