/*
 * Runs a delayed blast: the object shakes, then its circle collider grows in five steps up to the
 * impact radius, and any living enemy it touches in that time explodes. The hero being touched
 * ends the level. Grenades and oil barrels start the explode coroutine.
 */
using UnityEngine;
using System.Collections;

public class Explosive : MonoBehaviour {

	public float rediousOfImpact;
	public float delayBeforeExplode;
	public float explodeTime;
	private bool isExploding;

	public GameObject blast;

	// Use this for initialization
	void Start () {
	
	}
	
	public IEnumerator explode(){
		if(blast!=null){
			blast.SetActive(true);
		}
		// Detaches from any parent so that the blast stays where it is.
		transform.parent = null;
		iTween.ShakeRotation(gameObject, new Vector3(0f, 0f, 1f), delayBeforeExplode);
		yield return new WaitForSeconds(delayBeforeExplode);
		// With rediousOfImpact 5 and explodeTime 1, the radius grows by 1 every 0.2 seconds;
		// starting from radius 0 it takes five steps.
		float integralIncrementInRadius = rediousOfImpact/5;
		float explodeImpactTimeDelta = explodeTime/5;
		float explodeDuration = 0;

		CircleCollider2D collider = GetComponent<CircleCollider2D>();
		// Collisions only cause damage after this point, not during the shake delay.
		isExploding = true;
		while(collider.radius < rediousOfImpact){
			collider.radius += integralIncrementInRadius;
			explodeDuration += explodeImpactTimeDelta;
			yield return new WaitForSeconds(explodeImpactTimeDelta);
		}
		// The full-size blast stays for one second before the object is destroyed.
		yield return new WaitForSeconds(1);
		Destroy(gameObject);
	}

	void OnCollisionEnter2D(Collision2D colObj){
		if(colObj.gameObject.tag == "enemy" && colObj.gameObject.GetComponent<Enemy>()!=null && colObj.gameObject.GetComponent<Enemy>().isAlive && isExploding){
			colObj.gameObject.GetComponent<Enemy>().explode();
		}
		if(colObj.gameObject.tag == "Hero" && isExploding){
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
		}
	}
}
