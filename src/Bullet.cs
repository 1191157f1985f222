/*
 * Drives a pooled projectile: resetBullet readies it for reuse, Update turns it to face its
 * velocity and, if it is time-based, recycles it after two seconds, and each collision is
 * dispatched by the other object's tag. Hitting a glass wall plays that wall's animation and
 * recycles the bullet at once. Concrete and reflecting walls count hits for hit-based bullets,
 * which are recycled when the bullet type's hit limit is reached. Hitting the Hero opens the
 * level-failed panel.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bullet : MonoBehaviour {
	/*
	 * Public Variables
	 * */
 
	private GameObject particles;
	public Constant.BulletType BulletType;
	
	private int currentDestroyCount;
	public BulletDTO BulletProperties;
	public Color BulletColor;
	
	[SerializeField]
	private GameObject Thurster;
	
	public bool isHitBased;
	public bool isTimeBased;
	private float bulletDisappearTime=2f;
	private bool isButtonUp=true;
	
	private float timer;
	private bool isTimerOn;
 
	public float AngleOffset;
	public Constant.BulletColor bColor;
	
	/*
	 * Private Variables
	 */
	
	private PlayerControlScript PlayerScript;
	private Vector3 tempPos;
	private bool isBulletColliding;
	
	AudioSource audio1;
	AudioSource audio2;
	AudioSource audio3;

	// Use this for initialization
	void Start () {
		// Requires objects tagged Hero (with a PlayerControlScript on its second child) and
		// Particles, and an object named BulletRicochet with at least three children carrying
		// audio sources.
		PlayerScript = GameObject.FindGameObjectWithTag("Hero").transform.GetChild(1).gameObject.GetComponent<PlayerControlScript>();
		particles=GameObject.FindGameObjectWithTag("Particles");

		GameObject bulletAudioGO=GameObject.Find("BulletRicochet");
		audio1=bulletAudioGO.transform.GetChild(0).audio;
		audio2=bulletAudioGO.transform.GetChild(1).audio;
		audio3=bulletAudioGO.transform.GetChild(2).audio;
	}
	
	/// <summary>
	/// Readies the bullet for reuse: it reloads the properties for the current bullet type, clears
	/// the hit count and timer, restarts the lifetime timer, and zeroes motion and rotation.
	/// </summary>
	public void resetBullet(){

		Constant.setBulletColor(gameObject,bColor);
		BulletProperties = Constant.getBulletProperties(Constant.CurrentBulletType);
		currentDestroyCount = 0;
		timer=0;
		isTimerOn=true;
		isBulletColliding = false;
		gameObject.renderer.material.color = BulletColor;
		gameObject.rigidbody2D.velocity=Vector2.zero;
		gameObject.rigidbody2D.angularVelocity=0;
		gameObject.transform.eulerAngles=new Vector3(0f,0f,0f);
	}
	
	public bool isOutOfBound(){
		Vector3 bulletPosition = gameObject.transform.position;
		// Any coordinate beyond plus or minus 1000 on either axis counts as out of bounds, for
		// example x = 1000.5.
		if(bulletPosition.x < -1000f || bulletPosition.x > 1000f || bulletPosition.y > 1000f || bulletPosition.y < -1000f){
			return true;
		}
		return false;
	}
	
	IEnumerator Timer(){
		while(true){
			if(isOutOfBound()){
				this.Recycle<Bullet>();
			}
			
			yield return new WaitForEndOfFrame();
 		}
	}
	
	void OnCollisionEnter2D(Collision2D collision) {
		isBulletColliding = true;

		if(collision.gameObject.tag.Equals("ConcreteWall") || collision.gameObject.tag.Equals("Bullet")){
			// Sound and sparks are skipped once either end-of-level panel is showing.
			if(!Constant.isLevelCompletedShown && !Constant.isLevelFailedShown){
				playSound();

				particles.transform.position = new Vector3(collision.contacts[0].point.x, collision.contacts[0].point.y, collision.transform.localPosition.z);
				particles.particleSystem.Play();
			}
		}

		bulletCollisionFunctionality(collision);
	}
	
	
	private void playSound(){
		// The integer overload excludes 3, so 0 plays audio1, 2 plays audio2 and 1 plays audio3.
		int rand=Random.Range(0,3);
		
		if (rand==0){	
			audio1.Play();	
		}
		else if (rand==2){
			
			audio2.Play();	
		}
		else{
			
			audio3.Play();	
		}
	}
	
	void OnCollisionExit2D(Collision2D collision) {
		isBulletColliding=false;
	}
	
	public void ignoreCollision(){
		// Every object tagged Bullet is excluded from colliding with this bullet.
		GameObject[] bullets=GameObject.FindGameObjectsWithTag("Bullet");
		foreach(GameObject g in bullets){
			Physics2D.IgnoreCollision(this.gameObject.collider2D, g.collider2D);
		}
	}
	
	public void bulletCollisionFunctionality(Collision2D collisionObject) {
		switch (collisionObject.gameObject.tag) { 
			case "GlassWall": 
				glassWall(collisionObject); 
				break;
			case "ConcreteWall":
			case "ReflectingWall":
				playHitSound(collisionObject);
				reflectingWall();
				break;
			case "WoodenMovePieces" :
				playHitSound(collisionObject);
				woodenMovePieces();
				break;
			case "Button" :
				buttonHit(collisionObject);
				break;
		
			case "ButtonWallDoor" :
				doorHit();
				break;
			case "Barrel" :
				barrelHit(collisionObject);
				break;
			case "Hero" :
				GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>().hud.showLevelFailPanel();
				break;


			default:
				
				break;
		}
	}
	
	public void bulletHitStuff(){
		if(isHitBased){
			currentDestroyCount++;
			// With MaxBulletHits 3, the third wall hit recycles the bullet. Bullets that are not
			// hit-based are never recycled here.
			if(currentDestroyCount >= BulletProperties.MaxBulletHits){
				this.Recycle<Bullet>();
			}
		}
	}
	
	void Update(){
		
		if(isTimeBased && isTimerOn){
			timer+=Time.deltaTime;
			// Clearing isTimerOn makes the recycle happen once; resetBullet turns it back on for
			// the next use.
			if(timer>= bulletDisappearTime){
				this.Recycle<Bullet>();
				timer=0;
				isTimerOn=false;
			}
		}
		bulletRotation();
		
		if(!isBulletColliding){
			tempPos  = transform.position;
		}
	}
	
	
	private void bulletRotation(){
		Vector3 v = gameObject.rigidbody2D.velocity;		
		// Atan2 gives the heading in degrees, so a velocity of (0, 5) yields 90 and points the
		// sprite up.
		float angle = Mathf.Atan2(v.y,v.x)*Mathf.Rad2Deg;
		transform.localRotation = Quaternion.Euler(0,0,angle);
	}
	
	private void reflectingWall(){
		bulletHitStuff();
	}
	
	private void concreteWall(){
		this.Recycle<Bullet>();
	}
	
	private void glassWall(Collision2D collision){
		MirrorScript mirrorScript = collision.gameObject.GetComponent<MirrorScript>();
		if(mirrorScript){
			mirrorScript.playAnimation();
		}
		else{
			WoodenBoxScript woodenBoxScript = collision.gameObject.GetComponent<WoodenBoxScript>();
			// Falls back to a WoodenBoxScript when the glass wall has no MirrorScript, so one of
			// the two must be present.
			woodenBoxScript.playAnimation();
		}
		
		this.Recycle<Bullet>();
	}
	
	private void woodenMovePieces(){
	
	}
	
	private void buttonHit(Collision2D collision){
	}
	
	private void doorHit(){
	}
	
	private void barrelHit(Collision2D collision){
		
	}
	
	
	public void onBarrelAnimComplete(tk2dSpriteAnimator pAnimator, tk2dSpriteAnimationClip mAnimClip) {
	}
	
	public void playHitSound(Collision2D collisionObject){
		if(collisionObject.gameObject.audio != null){
			collisionObject.gameObject.audio.Play();
		}
	}

}
