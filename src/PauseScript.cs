/*
 * Passes a strike request on to the airstrike wired to this panel.
 */
using UnityEngine;

public class PauseScript : MonoBehaviour {

	public AirstrikeScript airstrike;

	public void launchStrike(GameObject target, GameObject gangster) {
		airstrike.launchStrike(target, gangster);
	}
}
