/*
 * Breaks a glass object when something first hits it. Particles move to the contact point and the
 * sound plays. After 0.3 seconds the particles emit and the glass hides, and 1.7 seconds later the
 * particles stop and hide.
 */
using UnityEngine;

public class MirrorScript : MonoBehaviour {

	bool isSoundPlayed;

	public GameObject particles;
	public GameObject Glass;
	// Use this for initialization
	void Start () {
	
	}
	
	public void playAnimation(){
	}
	// Update is called once per frame
	void Update () {
	
	}
	public void OnCollisionEnter2D(Collision2D collision){
		// isSoundPlayed makes only the first collision take effect.
		if (isSoundPlayed == false) {
			isSoundPlayed = true;
			particles.transform.position=new Vector3( collision.contacts[0].point.x,collision.contacts[0].point.y,collision.transform.localPosition.z);
				audio.Play();
			Invoke("disableGO",0.3f);
		}
	}
	void disableGO(){
		particles.SetActive (true);
		particles.particleEmitter.Emit ();
		Glass.SetActive(false);

		Invoke("disableGlass",1.7f);
	}
	void disableGlass(){
		particles.particleEmitter.emit=false;
		particles.SetActive(false);
	}
}
