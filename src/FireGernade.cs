/*
 * When pressed, shows the grenade and moves it to the local position of the first object found
 * with the enemy tag.
 */
using UnityEngine;

public class FireGernade : MonoBehaviour {
	
	public GameObject gernade;
	void Start () {
	
	}
	
	void Update () {
	
	}

	public void onGernadePressed()
	{
		gernade.SetActive (true);
		GameObject go=GameObject.FindGameObjectWithTag("enemy");
		gernade.transform.localPosition = go.transform.localPosition;
	}
}
