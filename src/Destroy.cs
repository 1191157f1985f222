/*
 * Removes its own GameObject lifetime seconds after it wakes.
 */
using UnityEngine;

public class Destroy : MonoBehaviour {
 	public float lifetime;

	void Awake () {
		Destroy (gameObject, lifetime);
	}
}
