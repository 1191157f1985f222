using UnityEngine;

/// <summary>
/// Fires a three-way spread of pooled bullets while shots remain, then reports the count to the
/// HUD; when it is out of shots it fades the HUD instead.
/// </summary>
public class GrenadeGun : MonoBehaviour {

	public int maxBullets;			
	public Bullet BulletPrefab;
	public int counterBullet;		
	public float bulletSpeed;
	private float AngleOffset;			
	[SerializeField]private GameObject top1;
	[SerializeField]private GameObject top2;

	public HUDScript mHud;

	// Use this for initialization
	void Start () {
	}

	public void FireBullet() {

		// counterBullet counts shots fired, so firing is allowed until it reaches maxBullets.
		if(maxBullets > counterBullet)
		{
			counterBullet++;
			Constant.isBulletsRefilled = false;
			Vector3 muzzlepos = gameObject.transform.FindChild("FirePosition").position;
			Vector3 aimPoint = gameObject.transform.GetChild(0).position;
			// All three bullets spawn at child 0, the aim point, and resetBullet clears any state
			// left from earlier use in the pool.
			Bullet middleBullet = ObjectPool.Spawn<Bullet>(BulletPrefab,aimPoint ,transform.rotation);
			Bullet upperBullet = ObjectPool.Spawn<Bullet>(BulletPrefab,aimPoint ,transform.rotation);
			Bullet lowerBullet = ObjectPool.Spawn<Bullet>(BulletPrefab,aimPoint ,transform.rotation);
			middleBullet.resetBullet();
			upperBullet.resetBullet();
			lowerBullet.resetBullet();

			// Direction runs from the gun's pivot to its aim point.
			Vector3 aim = (aimPoint -transform.position).normalized;
			Vector3 middleDirection = new Vector3(aim.x, aim.y, 0f);
			// The outer shots add 0.4 to y without normalizing again; with aim (1, 0) they fly
			// along (1, 0.4) and (1, -0.4), so their impulse is about 1.08 times that of the
			// middle shot.
			Vector3 upperDirection = new Vector3(aim.x, aim.y + 0.4f, 0f);
			Vector3 lowerDirection = new Vector3(aim.x, aim.y - 0.4f, 0f);

			middleBullet.gameObject.rigidbody2D.AddForce(middleDirection * bulletSpeed, ForceMode2D.Impulse);
			upperBullet.gameObject.rigidbody2D.AddForce(upperDirection * bulletSpeed, ForceMode2D.Impulse);
			lowerBullet.gameObject.rigidbody2D.AddForce(lowerDirection * bulletSpeed, ForceMode2D.Impulse);

			Constant.totalBullets++;
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed();
		}
		else{
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}


	public void fireSubGun(GameObject gun)
	{
		if(gun.activeSelf ==true)
		{
			// Inactive guns are skipped, so the same call works whether or not a sub gun is shown.
			gun.GetComponent<SubFireScript>().ShotGunFire();
		}
	}
}
