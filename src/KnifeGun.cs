using UnityEngine;

/// <summary>
/// Fires one pooled knife per call while throws remain, plays the throw sound if music is enabled,
/// and reports the count to the HUD.
/// </summary>
public class KnifeGun : MonoBehaviour {
	public int maxShots;
	public Knife knifePrefab;

	public int shotCounter;	

	public float knifeSpeed;
	private float AngleOffset;

	[SerializeField]private GameObject top1;
	[SerializeField]private GameObject top2;

	public HUDScript mHud;
	// Use this for initialization
	void Start () {
		
	}

	public void FireBullet() {

		Vector3 aimPoint = gameObject.transform.GetChild(0).position;
		// The throw direction runs from the gun's pivot toward child 0, and the knife spawns at
		// the FirePosition child.
		Vector3 aim = (aimPoint - transform.position).normalized;
		Vector2 direction2D = new Vector2(aim.x,aim.y);

		if(maxShots > shotCounter)
		{
			shotCounter++;
			Vector3 muzzlepos = gameObject.transform.FindChild("FirePosition").position;
			Knife currentBullet = ObjectPool.Spawn<Knife>(knifePrefab,muzzlepos ,transform.rotation);
			// The knife is given the gun's rotation again after spawning so that it points the way
			// it flies.
			currentBullet.transform.rotation = gameObject.transform.rotation;
			currentBullet.speed = knifeSpeed;
			currentBullet.gameObject.rigidbody2D.AddForce(direction2D * knifeSpeed, ForceMode2D.Impulse);

			if(Constant.isMusicEnabled){
				audio.Play();
			}
			mHud.maxBullets = maxShots;
			mHud.counterBullet = shotCounter;
			mHud.FireBulletButtonPressed();
		}
		else{
			// Out of throws: the HUD fades and the bullet animation flag is set.
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}

	public void fireSubGun(GameObject gun)
	{
		if(gun.activeSelf ==true)
		{
			// Only active sub guns fire.
			gun.GetComponent<SubFireScript>().Fire();
		}

	}
}
