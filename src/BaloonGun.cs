/*
 * Fires pooled bubble bullets from this object toward its first child's position while shots
 * remain, fires any active side guns, and copies the shot counts into the HUD. Once counterBullet
 * reaches maxBullets, a fire request only starts the HUD fading and sets the bullet animation
 * flag.
 */
using UnityEngine;

public class BaloonGun : MonoBehaviour {

	public int maxBullets;
	public BubbleShotBullet BulletPrefab;
	
	public int counterBullet;
	public float bulletSpeed;

	private float AngleOffset;
	[SerializeField]
	private GameObject top1;
	[SerializeField]
	private GameObject top2;
	public HUDScript mHud;

	// Use this for initialization
	void Start () {
	
	}
	
	public void FireBullet() {
		
		Vector3 aimPoint = gameObject.transform.GetChild(0).position;
		Vector3 aim = (aimPoint - transform.position).normalized;
		Vector2 direction2D = new Vector2(aim.x, aim.y);
		// The counter starts wherever the inspector leaves it. With maxBullets 3 and counterBullet
		// 2, this shot fires and the next call takes the else branch.
		if(maxBullets > counterBullet) {
			counterBullet ++;
			Constant.isBulletsRefilled = false;
			
			Vector3 firePosition = gameObject.transform.FindChild("FirePosition").position;
			BubbleShotBullet eBullet = ObjectPool.Spawn<BubbleShotBullet>(BulletPrefab,firePosition);
			eBullet.rigidbody2D.AddForce(direction2D * bulletSpeed, ForceMode2D.Impulse);
			fireSubGun(top1);
			fireSubGun(top2);
			
			Constant.totalBullets ++;
			mHud.updateHudText();
			if(Constant.isMusicEnabled) {
				audio.Play();
			}
			
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			
			mHud.FireBulletButtonPressed();
		} else {
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}
	
	public void fireSubGun(GameObject gun) {
		if(gun.activeSelf) {
			gun.GetComponent<SubFireScript>().Fire();
		}
	}
}
