/*
 * Attached objects receive collision callbacks but do nothing in response.
 */
using UnityEngine;

public class Box : MonoBehaviour {
	
	void OnCollisionEnter2D(Collision2D colObj) {
	}
}
