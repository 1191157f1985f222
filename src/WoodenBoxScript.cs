using UnityEngine;

/// <summary>
/// A wooden box that a bullet breaks.
/// </summary>
public class WoodenBoxScript : MonoBehaviour {

	public void playAnimation() {
		GetComponent<tk2dSpriteAnimator>().Play();
		collider2D.enabled = false;
	}
}
