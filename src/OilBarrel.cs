using UnityEngine;
using System.Collections;

/// <summary>
/// Arms a barrel on its first hit by a bullet, head or enemy, then after a delay hides it and sets
/// off its Explosive.
/// </summary>
public class OilBarrel : MonoBehaviour {

	public float delayBeforeExplode;
	public Explosive explosive;
	public bool isExploding;
	private bool isHit;

	// Use this for initialization
	void Start () {
	}

	void OnCollisionEnter2D( Collision2D colObj) {
		if(!isHit){
			if( colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Head" || colObj.gameObject.tag == "enemy"){
				// isHit and isExploding are both set here, so later hits never start a second
				// countdown.
				if(!isExploding){
					isHit = true;
					isExploding = true;
					StartCoroutine(bulletHit());
				}
			}
		}
	}

	IEnumerator bulletHit(){
		yield return new WaitForSeconds(delayBeforeExplode);
		Destroy(rigidbody2D);
		// The sprite renderer is optional; the collider is turned off as well so the barrel stops
		// blocking the blast.
		if(gameObject.GetComponent<SpriteRenderer>()!=null){
			gameObject.GetComponent<SpriteRenderer>().enabled = false;
		}
		transform.gameObject.collider2D.enabled = false;
		explosive.gameObject.SetActive(true);
		StartCoroutine(explosive.explode());
	}

}
