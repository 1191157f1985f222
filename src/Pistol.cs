using UnityEngine;

/// <summary>
/// Fires one pooled bullet per call while shots remain, along with any active sub guns. It plays a
/// one-shot muzzle smoke and updates the HUD.
/// </summary>
public class Pistol : MonoBehaviour {

	[SerializeField]
	private tk2dSpriteAnimator SmokeAnimator;
	public int maxBullets;			
	public Bullet BulletPrefab;
	public int counterBullet;		
	public float bulletSpeed;
	private float AngleOffset;			
	[SerializeField]private GameObject top1;
	[SerializeField]private GameObject top2;
	public HUDScript mHud;
	public float ForceApplied = 20000f;
	// Use this for initialization
	void Start () {
	}

	public void FireBullet() {
		// The direction runs from the pivot to the 1smoke child, and the bullet spawns at
		// FirePosition.
		Vector3 aimPoint = gameObject.transform.FindChild("1smoke").position;
		Vector3 aim = (aimPoint -transform.position).normalized;
		Vector2 direction2D = new Vector2(aim.x,aim.y);

		if(maxBullets > counterBullet)
		{
            counterBullet++;
            Constant.isBulletsRefilled = false;
            Vector3 muzzlepos = gameObject.transform.FindChild("FirePosition").position;
			Debug.Log("transform object name"+gameObject.name);
			Bullet currentBullet = ObjectPool.Spawn<Bullet>(BulletPrefab,muzzlepos ,transform.rotation);
			currentBullet.resetBullet();
			// The impulse uses ForceApplied, not bulletSpeed.
			currentBullet.gameObject.rigidbody2D.AddForce(direction2D * ForceApplied, ForceMode2D.Impulse);
			fireSubGun(top1);
			fireSubGun(top2);
			Constant.totalBullets++;
			mHud.updateHudText();

			SmokeAnimator.gameObject.SetActive(true);
			SmokeAnimator.Play();
			// The handler is assigned rather than added, so it replaces any earlier one; it hides
			// the smoke when the clip ends, ready for the next shot.
			SmokeAnimator.AnimationCompleted = HitCompleteDelegate;


			
			mHud.maxBullets = maxBullets;
			mHud.counterBullet = counterBullet;
			mHud.FireBulletButtonPressed();
		}

		else{
			// Out of shots: the HUD fades and the bullet animation flag is set.
			mHud.startFading();
			Constant.enableBulletAnimation = true;
		}
	}
	private void HitCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clip)
	{
		 sprite.gameObject.SetActive(false);
	}


	public void fireSubGun(GameObject gun)
	{
		if(gun.activeSelf ==true)
		{
			gun.GetComponent<SubFireScript>().Fire();
		}

	}
}
