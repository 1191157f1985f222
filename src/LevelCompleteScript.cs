using UnityEngine;

/// <summary>
/// The level-complete panel: counts and saves the stars and unlocks the next level.
/// </summary>
public class LevelCompleteScript : MonoBehaviour {

	public GameObject[] stars;

	public void animateGameObjects() {
		// One for finishing, one for finishing in time, one for a head shot or a multi-kill.
		int earned = 1;
		if (Constant.secplayed <= Constant.timeToCompleteLevel) {
			earned++;
		}
		if (Constant.totalHeadShotsCount > 0 || Constant.multiKillsCount > 0) {
			earned++;
		}

		if (earned > PreferenceManager.getLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL)) {
			PreferenceManager.setLevelStars(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL, earned);
		}
		PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL + 1, true);

		for (int i = 0; i < stars.Length; i++) {
			stars[i].SetActive(i < earned);
		}
	}
}
