/*
 * Runs a civilian that the player must keep alive: touching a living enemy, a bullet, another
 * civilian or spikes kills it, turns it into a ragdoll and shows the level-fail panel. A balloon
 * shot swaps it to a ragdoll and shrinks it without killing it, and a waterfall shrinks and hides
 * it. Start must run first, because it caches the waterfall, the three death sounds and the
 * collision ignores that the handlers rely on.
 */
using UnityEngine;
using System.Collections;

public class Civilian : MonoBehaviour {

	public GameObject animatedEnemy; 
	public GameObject Chair;
	public GameObject table;
	public GameObject ragdoll;
	public GameObject blast;
	public GameObject eye;

	AudioSource audio1,audio2,audio3;
	public bool isAlive = true;

	GameObject waterFall;

	public float scaleFactorX = 7f;
	public float scaleFactorY = 14f;
	
	// Use this for initialization
	void Start () {

		// The waterfall is optional; showWater checks for null before using it.
		if(GameObject.FindGameObjectWithTag("waterFall")!=null){
			waterFall = GameObject.FindGameObjectWithTag("waterFall");
		}

		GameObject enemyDieSound = GameObject.Find ("EnemyDieSound");
		// Children 0 to 2 of EnemyDieSound supply the three clips that playSound picks from, so
		// that object needs at least three children with audio sources.
		audio1 = enemyDieSound.transform.GetChild(0).audio;
		audio2 = enemyDieSound.transform.GetChild(1).audio;
		audio3 = enemyDieSound.transform.GetChild(2).audio;

		// Civilians and enemies found at this point pass through this body, so only objects
		// spawned later or parts without these tags produce the collisions handled below.
		GameObject[] civilians = GameObject.FindGameObjectsWithTag("Civilian"); 
		foreach (GameObject civilian in civilians) {
		   Physics2D.IgnoreCollision(this.collider2D, civilian.collider2D); 
		}

		GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy"); 
		foreach (GameObject enemy in enemies) {
		   Physics2D.IgnoreCollision(this.collider2D, enemy.collider2D); 
		}
	}

	void OnCollisionEnter2D( Collision2D colObj){
		if(colObj.gameObject.tag == "enemy" ){
			// An enemy only kills the civilian while it is alive, whether the hit lands on its
			// main body, a ragdoll part or its ragdoll head; a dead enemy's ragdoll hitting the
			// civilian does nothing.
			if((colObj.gameObject.GetComponent<Enemy>()!=null && colObj.gameObject.GetComponent<Enemy>().isAlive)
			   || (colObj.gameObject.GetComponent<RagDollBodyPart>()!=null&& colObj.gameObject.GetComponent<RagDollBodyPart>().enemyObj.isAlive)
			   || (colObj.gameObject.GetComponent<RagdollHead>()!=null&& colObj.gameObject.GetComponent<RagdollHead>().enemyObj.isAlive)){
				die();
			}
		}
		if(colObj.gameObject.tag == "BaloonShot"){
			// Tutorial step 6 advances once, and only while a level-6 tutorial handler is present
			// and the step is not yet recorded as played.
			if(!PreferenceManager.getHasTutorialPlayed(6) && GameObject.FindGameObjectWithTag("TutorialHandler")!=null && GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 6){
				GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
				PreferenceManager.setTutorialPlayed(6);
			}
			attachBallon(colObj);
		}
		if(colObj.gameObject.tag == "Bullet" || colObj.gameObject.tag == "Civilian"){

			// The hidden chair and table are revealed before dying; either one may be unassigned.
			if(Chair!=null){
				Chair.SetActive(true);
			}
			if(table!=null){
				table.SetActive(true);
			}
			die();
		}

		if(colObj.gameObject.tag == "Spikes"){

			if(Chair!=null){
				Chair.SetActive(true);
			}
			if(table!=null){
				table.SetActive(true);
			}
			die();
		}

		if(colObj.gameObject.tag == "WaterFall"){
			StartCoroutine(showWater());
		}
	}

	IEnumerator showWater(){
		if(waterFall!=null){
			waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
			waterFall.SetActive(true);
			waterFall.GetComponent<AudioSource>().Play();
		}
		// Shrinks toward zero over 1 second, then waits 1.5 seconds so the shrink finishes before
		// the object is switched off.
		iTween.ScaleTo(transform.gameObject, new Vector3(0.03f, 0.03f, 0f), 1f);
		yield return new WaitForSeconds(1.5f);
		if(waterFall!=null){
			// Moves the waterfall effect to z = 10 at the civilian's last x and y, rather than
			// deactivating it.
			waterFall.transform.position = new Vector3(transform.position.x, transform.position.y, 10);
		}
		transform.gameObject.SetActive(false);
	}

	/// <summary>
	/// Shrinks the civilian, hands it to the balloon bullet and shows the ragdoll with its parts
	/// kinematic and without colliders, so the balloon carries it. isAlive stays true and no fail
	/// panel is shown.
	/// </summary>
	public void attachBallon(Collision2D colObj){
		iTween.ScaleTo(gameObject, new Vector3(0.03f, 0.03f, 0f), 2f);
		colObj.gameObject.GetComponent<BubbleShotBullet>().attachBaloon(gameObject);
		enablePhysics(false);
		ActivateRagDoll();
	}
	void playSound(){
		// Range(0, 3) gives 0, 1 or 2: 0 plays audio1, 2 plays audio2 and 1 plays audio3.
		int index = UnityEngine.Random.Range(0, 3);
		if(index == 0)
			audio1.Play();
		else if(index == 2)
			audio2.Play();
		else
			audio3.Play();
	}

	public void die(){
		// The isAlive guard makes later hits no-ops, so the fail panel is requested only once.
		if(isAlive){
			ActivateRagDoll();
			isAlive = false;
			GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
			blast.SetActive(true);
		}
	}

	public void ActivateRagDoll(){
		// Freezes the main body and turns off its collider so that only the ragdoll parts can take
		// part in physics.
		rigidbody2D.isKinematic = true;
		rigidbody2D.gravityScale = 0f;
		collider2D.enabled = false;

		// If the parent is mirrored, its x scale is made positive again, for example -1 becomes 1,
		// and its z scale is set to 1.
		if(animatedEnemy.transform.parent.transform.localScale.x < 0){
			animatedEnemy.transform.parent.transform.localScale = new Vector3(-1 * animatedEnemy.transform.parent.transform.localScale.x, animatedEnemy.transform.parent.transform.localScale.y, 1f);
		}
		playSound();
		animatedEnemy.SetActive(false);
		ragdoll.SetActive(true);
		blast.SetActive(true);
	}

	public void enablePhysics(bool status){
		// Each direct child of the ragdoll needs a Rigidbody2D and a Collider2D; passing false
		// makes every part kinematic and turns its collider off.
		for (int i = 0; i < ragdoll.transform.childCount; i++) {
			ragdoll.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
			ragdoll.transform.GetChild(i).gameObject.collider2D.enabled = status;
		}
	}
}
