using UnityEngine;

/// <summary>
/// An extra turret shown for cluster bullets; it shoots with the hero's gun.
/// </summary>
public class SubFireScript : MonoBehaviour {

	public Bullet BulletPrefab;
	public float ForceApplied = 20000f;

	public void Fire() {
		shoot(0f);
	}

	// Three bullets in a fan.
	public void ShotGunFire() {
		shoot(0f);
		shoot(0.4f);
		shoot(-0.4f);
	}

	void shoot(float spread) {
		Vector3 muzzlepos = transform.FindChild("FirePosition").position;
		Vector3 fire = (muzzlepos - transform.position).normalized;
		Bullet currentBullet = ObjectPool.Spawn<Bullet>(BulletPrefab, muzzlepos, transform.rotation);
		currentBullet.resetBullet();
		currentBullet.gameObject.rigidbody2D.AddForce(new Vector2(fire.x, fire.y + spread) * ForceApplied, ForceMode2D.Impulse);
	}
}
