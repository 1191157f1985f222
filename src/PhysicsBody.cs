using UnityEngine;

/// <summary>
/// Lets a plain prop be carried off by a balloon shot, and can later be given live physics.
/// </summary>
public class PhysicsBody : MonoBehaviour {

	public bool enableBaloonShot;
	public float scaleFactorX = 7f;
	public float scaleFactorY = 14f;

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter2D(Collision2D colObj){

		if(enableBaloonShot && colObj.gameObject.tag == "BaloonShot"){
			// With the default factors 7 and 14, the prop shrinks to about (0.143, 0.071) over two
			// seconds.
			iTween.ScaleTo(gameObject, new Vector3(1f/scaleFactorX,1f/scaleFactorY,0), 2f);
			colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		}

	}

	public void activatePhysics(){
		// Adds a new Rigidbody2D, so this is meant for a prop that does not already have one.
		collider2D.enabled = true;
		gameObject.AddComponent<Rigidbody2D>();
	}
}
