/*
 * Reads and writes the saved values through PlayerPrefs. Each value sits under a fixed key or
 * under a key built from the episode and level, a tutorial level, or a gun. Getters return a
 * default when nothing is stored. The add and consume methods read the current value and write
 * back the result.
 */
using UnityEngine;

/// <summary>
/// The game's saved data, kept in PlayerPrefs.
/// </summary>
public static class PreferenceManager {

	// -1 until first set: the first launch.
	public static float getFuelValue() {
		// The default of -1 marks that no fuel value was ever stored.
		return PlayerPrefs.GetFloat("Fuel", -1f);
	}

	public static void setFuelValue(float fuel) {
		PlayerPrefs.SetFloat("Fuel", fuel);
	}

	public static void setGameCloseTime() {
		PlayerPrefs.SetString("GameCloseTime", System.DateTime.Now.Ticks.ToString());
	}

	public static System.DateTime getGameCloseTime() {
		string ticks = PlayerPrefs.GetString("GameCloseTime", "");
		// With nothing stored this returns DateTime.MinValue; otherwise the stored tick count is
		// parsed back into a date.
		return ticks == "" ? System.DateTime.MinValue : new System.DateTime(long.Parse(ticks));
	}

	// Whether a level is unlocked; level 1 is until something else is stored.
	public static bool GetIsLevelComplete(int episode, int level) {
		// For episode 1, level 1 the key is "Level_1_1"; with nothing stored only level 1 reads as
		// unlocked.
		return PlayerPrefs.GetInt("Level_" + episode + "_" + level, level == 1 ? 1 : 0) == 1;
	}

	public static void SetIsLevelComplete(int episode, int level, bool complete) {
		PlayerPrefs.SetInt("Level_" + episode + "_" + level, complete ? 1 : 0);
	}

	public static int getLevelStars(int episode, int level) {
		// Levels that were never played read as 0 stars.
		return PlayerPrefs.GetInt("Stars_" + episode + "_" + level, 0);
	}

	public static void setLevelStars(int episode, int level, int stars) {
		PlayerPrefs.SetInt("Stars_" + episode + "_" + level, stars);
	}

	public static int GetGameGold() {
		return PlayerPrefs.GetInt("Gold", 0);
	}

	public static void addGameGold(int gold) {
		// The amount is added to the stored total with no upper limit; a negative amount
		// subtracts.
		PlayerPrefs.SetInt("Gold", GetGameGold() + gold);
	}

	public static int GetGameCoins() {
		return PlayerPrefs.GetInt("Cash", 0);
	}

	public static void addGameCoins(int cash) {
		PlayerPrefs.SetInt("Cash", GetGameCoins() + cash);
	}

	/// <summary>
	/// This writes the same "Cash" key as addGameCoins.
	/// </summary>
	public static void addCash(int cash) {
		addGameCoins(cash);
	}

	public static bool getHasTutorialPlayed(int level) {
		return PlayerPrefs.GetInt("Tutorial_" + level, 0) == 1;
	}

	public static void setTutorialPlayed(int level) {
		PlayerPrefs.SetInt("Tutorial_" + level, 1);
	}

	public static int totalKilledEnemies() {
		return PlayerPrefs.GetInt("TotalKilledEnemies", 0);
	}

	public static void setToTalKilledEnemies(int count) {
		PlayerPrefs.SetInt("TotalKilledEnemies", count);
	}

	// A bought gun is stored as its name.
	public static string getPurchasedGunItem(Constant.Guns gun) {
		// The key is "Gun_" plus the enum name, such as "Gun_Pistol". A bought gun stores its own
		// name, and one never bought reads as "".
		return PlayerPrefs.GetString("Gun_" + gun, "");
	}

	public static void setPurchasedGunItem(Constant.Guns gun) {
		PlayerPrefs.SetString("Gun_" + gun, gun.ToString());
	}

	public static int getHunterWeaponCount() {
		return PlayerPrefs.GetInt("HunterWeapon", 0);
	}

	public static void consumeHunterWeapon() {
		// The count stops at zero and never goes negative.
		if (getHunterWeaponCount() > 0) {
			PlayerPrefs.SetInt("HunterWeapon", getHunterWeaponCount() - 1);
		}
	}

	// Records that the player answered the rate-us prompt.
	public static void hasRatedUs() {
		PlayerPrefs.SetInt("RatedUs", 1);
	}
}
