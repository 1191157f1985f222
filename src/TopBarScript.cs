using UnityEngine;

/// <summary>
/// The menus' top bar: gold, cash, fuel and the time until the tank is full.
/// </summary>
public class TopBarScript : MonoBehaviour {

	public TextMesh goldText;
	public TextMesh cashText;
	public TextMesh fuelText;
	public TextMesh timeText;

	void Start () {
		showGameData();
	}

	/// <summary>
	/// A return to the level (its first play, the gun store's next, the store's back) loads it here.
	/// </summary>
	public void setGameData () {
		showGameData();
		if (Constant.fromStoreToGamePlay) {
			Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
		}
	}

	void showGameData () {
		goldText.text = PreferenceManager.GetGameGold().ToString();
		cashText.text = PreferenceManager.GetGameCoins().ToString();
		updateFuelData();
	}

	public void updateFuelData () {
		fuelText.text = (int)FuelManager.FuelValue + "/" + (int)FuelManager.FuelValueMax;
		Constant.timeToNotify = FuelManager.RemainingSeconds;
		int seconds = (int)Constant.timeToNotify;
		timeText.text = seconds > 0 ? seconds / 60 + ":" + (seconds % 60).ToString("00") : "FULL";
	}
}
