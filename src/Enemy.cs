/*
 * Controls one enemy's death. A bullet hit, or most other contacts when the last enemy it touched
 * was not alive, hides the animated figure, shows the ragdoll and blast, plays sounds and reports
 * the kill to GameplayScript. explode and ActivateRagDoll offer lighter forms of the same switch,
 * and enablePhysics and disableBulletCollision adjust the ragdoll's parts.
 */
using UnityEngine;
using System.Collections;


public class Enemy : MonoBehaviour {

	public GameObject ragDol;
	private GameObject waterFall;
	public GameObject table;
	public GameObject Chair;
	public GameObject Phone;
	public GameObject Lamp;
	public GameObject Dummy;
	public GameObject animatedEnemy;

	public bool  isAlive;
	/// <summary>
	/// Set only on contact with an enemy-tagged object and kept afterwards. It starts false, so
	/// until such a contact, any collision other than ConcreteWall or WaterFall kills this enemy.
	/// </summary>
	private bool isEnemyAlive;
	//  Bullet Kill		
	public bool headShotTaken = true;
	public bool bodyShotTaken;
	public GameObject blast;

	AudioSource audio1;
	AudioSource audio2;
	AudioSource audio3;

	AudioSource enemyDie;
	
	// Use this for initialization
	void Start () {
		// Needs an EnemyDieSound object with at least three audio children and an enemydieaudio
		// object in the scene.
		GameObject enemyDieSound=GameObject.Find("EnemyDieSound");
		audio1=enemyDieSound.transform.GetChild(0).audio;		
		audio2=enemyDieSound.transform.GetChild(1).audio;		
		audio3=enemyDieSound.transform.GetChild(2).audio;	
		enemyDie=GameObject.Find("enemydieaudio").transform.audio;
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter2D(Collision2D colObj) {
		if(colObj.gameObject.tag == "Bullet") {
			// The running iTween is removed first so that it does not move the dead body any
			// further.
			Destroy(gameObject.GetComponent<iTween>());
			KillEnemy(); 
		}
		
		if(colObj.gameObject.tag == "enemy"){
			if(colObj.gameObject.GetComponent<Enemy>() != null && colObj.gameObject.GetComponent<Enemy>().isAlive){
				isEnemyAlive = true;
			}
			else{
				isEnemyAlive = false;
			}
		}
		
		if(colObj.gameObject.tag != "ConcreteWall" && !colObj.gameObject.tag.Equals("WaterFall")){

			if(!isEnemyAlive){
				Destroy(gameObject.GetComponent<iTween>());
				KillEnemy();
			}
		}
	}

	
		
	private void KillEnemy() {
		if(table != null)
		{
			table.SetActive(true);
		}
		if(Chair != null)
		{
			Chair.SetActive(true);
		}
		if(Phone != null)
		{
			Phone.SetActive(true);
		}
		if(Lamp != null)
		{
			Lamp.SetActive(true);
		}
		
		kill ();
	}

	public void kill() {
		// The isAlive guard makes the kill run once, so repeated collisions do not add sounds or
		// increment the per-bullet kill count again.
		if(isAlive){
			isAlive = false;
			StartCoroutine(playSound());
			blast.SetActive(true);
			Constant.enemyKilledCountInOneBullet++;
			
			base.rigidbody2D.isKinematic = true;
			base.rigidbody2D.gravityScale = 0;
			base.collider2D.enabled = false;
			ragDol.SetActive(true);
			enemyDie.Play();
			// A mirrored parent is restored to a positive x scale; for example, -1 becomes 1.
			if(animatedEnemy.transform.parent.transform.localScale.x < 0) {
				animatedEnemy.transform.parent.transform.localScale = new Vector3(-1*animatedEnemy.transform.parent.transform.localScale.x,animatedEnemy.transform.parent.transform.localScale.y,1);
			}
			if(animatedEnemy.transform.parent.transform.FindChild("exclamination_marks") != null) {
				animatedEnemy.transform.parent.transform.FindChild("exclamination_marks").gameObject.SetActive(false);
			}
			if(animatedEnemy.transform.parent.transform.FindChild("standing_enemy") != null) {
				animatedEnemy.transform.parent.transform.FindChild("standing_enemy").gameObject.SetActive(false);
			}
			animatedEnemy.SetActive(false);
			if(Dummy != null) {
				Dummy.SetActive(false);
			}
			OnEnemyKilled();
		}
	}
	
	IEnumerator showWater() {
		
		if(waterFall != null) {
			waterFall.transform.position = new Vector3(ragDol.transform.position.x, ragDol.transform.position.y, ragDol.transform.position.z);
			waterFall.SetActive(true);
			waterFall.GetComponent<AudioSource>().Play();
		}
		yield return new WaitForSeconds(1.5f);
		waterFall.transform.position = new Vector3(ragDol.transform.position.x, ragDol.transform.position.y, 10);
	}
	
	IEnumerator playSound(){
		// Range(0,3) returns 0, 1 or 2: 0 plays audio1, 2 plays audio2 and 1 plays audio3. The
		// trailing wait delays nothing outside the coroutine.
		int sound = Random.Range(0, 3);
		if(sound == 0) {
			audio1.Play();
		} else if(sound == 2) {
			audio2.Play();
		} else {
			audio3.Play();
		}
		yield return new WaitForSeconds(0.8f);
	}
	
	public void explode() {
		// Unlike kill, it has no isAlive check, plays no sound and leaves the per-bullet kill
		// count alone, but it still reports the kill.
		isAlive = false;
		blast.SetActive(true);
		base.collider2D.enabled = false;
		GetComponent<Rigidbody2D>().gravityScale = 0;
		ragDol.SetActive(true);
		animatedEnemy.SetActive(false);
		base.rigidbody2D.isKinematic = true;
		base.rigidbody2D.gravityScale = 0;
		OnEnemyKilled();
	}
	
	IEnumerator hideBlood(){
		yield return new WaitForSeconds(1.0f);
	}
	
	public void ActivateRagDoll() {
		base.rigidbody2D.isKinematic = true;
		base.rigidbody2D.gravityScale = 0;
		base.collider2D.enabled = false;
		ragDol.SetActive(true);
		animatedEnemy.SetActive(false);
	}
	
	
	/// <summary>
	/// True makes every ragdoll part dynamic with its collider on; false makes them kinematic with
	/// their colliders off.
	/// </summary>
	public void enablePhysics(bool status) {
		for(int i=0;i<ragDol.transform.childCount;i++) {
			ragDol.transform.GetChild(i).gameObject.rigidbody2D.isKinematic = !status;
			ragDol.transform.GetChild(i).gameObject.collider2D.enabled = status;
		}
	}
	
	public void OnEnemyKilled() {
		GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().OnEnemyKilled();
	}


	/// <summary>
	/// Each ragdoll part ignores this bullet's collider, and parts with a circle collider lose it
	/// for all contacts.
	/// </summary>
	public void disableBulletCollision(Collider2D bulletCollider) {
		for(int i=0;i<ragDol.transform.childCount;i++) {
			Physics2D.IgnoreCollision(bulletCollider, ragDol.transform.GetChild(i).collider2D); 
			if(ragDol.transform.GetChild(i).GetComponent<CircleCollider2D>() != null){
			
				ragDol.transform.GetChild(i).GetComponent<CircleCollider2D>().enabled = false;
			}
		}
	}
}
