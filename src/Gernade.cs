using UnityEngine;
using System.Collections;

/// <summary>
/// Runs a grenade that sticks to the first hero, non-enemy target or balloon it touches and
/// explodes through its Explosive after a delay. If it touches nothing within DefaultTimeToexplode,
/// it explodes where it is. The isHit flag keeps the timed and the impact paths from both firing.
/// </summary>
public class Gernade : MonoBehaviour {

	public float delayBeforeExplode;
	public Explosive explosive;
	public bool isExploding;
	private bool isHit;

	public float DefaultTimeToexplode;

	// Use this for initialization
	void Start () {
		StartCoroutine(normalExplode());
	}
	IEnumerator normalExplode(){
		yield return new WaitForSeconds(DefaultTimeToexplode);
		// Skipped if a hit already armed the grenade.
		if(!isHit)
			defaultExplode();
	}

	void OnCollisionEnter2D( Collision2D colObj) {
		if(!isHit){
			if( colObj.gameObject.tag == "Hero" || colObj.gameObject.tag == "enemy" || colObj.gameObject.GetComponent<Ballon>()!=null){
				// Hitting an object that has an Enemy component turns that enemy into a ragdoll
				// and leaves the grenade live. On tutorial level 5 it also marks the tutorial as
				// played and hides the handler.
				if(colObj.gameObject.GetComponent<Enemy>()!=null){
					colObj.gameObject.GetComponent<Enemy>().ActivateRagDoll ();
					if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null && !PreferenceManager.getHasTutorialPlayed(5) && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5){
						PreferenceManager.setTutorialPlayed(5);
						GameObject.FindGameObjectWithTag("TutorialHandler").SetActive(false);
					}
					return;
				}
				// Arms the grenade once: physics is removed at once, it attaches to the target
				// after 0.1 seconds through stop, and it explodes after delayBeforeExplode through
				// bulletHit.
				if(!isHit){
					isHit = true;
					Destroy(rigidbody2D);
					collider2D.enabled = false;
					StartCoroutine(bulletHit());
					StartCoroutine(stop( colObj.transform, 0.1f));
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
		if(parent.gameObject.GetComponent<Ballon>()!=null){
			// Uses the inverse of the balloon's scale so the grenade keeps its world size; with a
			// balloon scale of 2, the grenade's local scale becomes 0.5.
			transform.localScale = new Vector3(1/parent.transform.localScale.x , 1/parent.transform.localScale.y, 1f);
		}
	}

	IEnumerator bulletHit(){
		if(isHit){
            yield return new WaitForSeconds(delayBeforeExplode);
			Destroy(rigidbody2D);
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
			explosive.gameObject.SetActive(true);
			// Reads the parent that stop set, and leaves the balloon before exploding so the blast
			// does not move with it.
			if(transform.parent.gameObject.GetComponent<Ballon>()!=null){
				transform.parent = null;
			}
			StartCoroutine(explosive.explode());
		}

	}

	private void defaultExplode(){
		isHit = true;
		Destroy(rigidbody2D);
		collider2D.enabled = false;
		gameObject.GetComponent<SpriteRenderer>().enabled = false;
		explosive.gameObject.SetActive(true);
		StartCoroutine(explosive.explode());
	}
}
