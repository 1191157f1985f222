using UnityEngine;

/// <summary>
/// The hero's gun: a held touch turns it toward the touch point, and a touch on the fire button
/// fires the gun in use once per press.
/// </summary>
public class PlayerControlScript : MonoBehaviour {

	public Constant.Guns gunType = Constant.Guns.Pistol;
	public Transform laserSight;
	private bool isFireActive = true;

	void LateUpdate () {
		if (Input.GetMouseButton(0)) {
			GameObject touchedGameObj = GetTouchedGameObj(Input.mousePosition);

			if (touchedGameObj != null && touchedGameObj.tag == "FireButton") {
				if (isFireActive) {
					fireBullet();
					// Re-armed only once the button is released.
					isFireActive = false;
				}
			} else {
				float angle = UtilMethods.getAngle(Camera.main.ScreenToWorldPoint(Input.mousePosition), transform.position);
				transform.localRotation = Quaternion.Euler(0f, 0f, angle * Mathf.Rad2Deg);
			}
		} else {
			isFireActive = true;
		}
	}

	GameObject GetTouchedGameObj(Vector3 tapPosition) {
		RaycastHit hit;
		if (Physics.Raycast(Camera.main.ScreenPointToRay(tapPosition), out hit)) {
			return hit.transform.gameObject;
		}
		return null;
	}

	void fireBullet() {
		switch (gunType) {
		case Constant.Guns.KnifeGun:
			GetComponent<KnifeGun>().FireBullet();
			break;
		case Constant.Guns.Gernade:
		case Constant.Guns.ShotGun:
			GetComponent<GrenadeGun>().FireBullet();
			break;
		case Constant.Guns.BubbleGun:
			GetComponent<BaloonGun>().FireBullet();
			break;
		default:
			GetComponent<Pistol>().FireBullet();
			break;
		}
	}

	public void setBulletsAndScore(int bullets, int score) {
		Constant.totalBullets = bullets;
		Constant.totalScore = score;
	}

	public void setLaserePosition() {
		laserSight.position = transform.FindChild("FirePosition").position;
	}
}
