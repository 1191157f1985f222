/*
 * Holds the static state that scripts share across scenes, along with the game's fixed values and
 * enums. Scripts set and read the level, kill, bullet and timer fields directly, and
 * resetGameplayData clears the saved-return data. Helpers map bullet types to hit counts and
 * bullet colors to Unity colors, and toggle the music through the BGMusic object. _sync wraps a
 * one-frame coroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// The level, HUD and scene state shared by the scripts across scenes, and the game's fixed values.
/// </summary>
public static class Constant {

	/// <summary>
	/// The order of this enum does not match GunsPrice: (int)Guns.Pistol is 0, but GunsPrice[0] is
	/// the knife price.
	/// </summary>
	public enum Guns { Pistol, KnifeGun, Gernade, BubbleGun, ShotGun }
	public enum Scenes { MainMenu, EpisodeSelect, LevelSelect, Gameplay, GamePause, LevelComplete, LevelFail, Store, StoreGunScene, BuyCash, BuyGold }
	public enum BulletType { NORMAL, CLUSTER }
	public enum BulletColor { WHITE, RED, GREEN, BLUE }
	public enum EnemyType { NORMAL, BOSS }
	public enum EnemyDirection { LEFT, RIGHT }

	public static class SceneNames {
		public const string MainMenu = "MainMenu";
		/// <summary>
		/// The value is "LevelMenu", which is the scene name Scenes.Load builds the level select
		/// from.
		/// </summary>
		public const string Level_Select = "LevelMenu";
		public const string Store = "Store";
		public const string UpgradeScene = "UpgradeScene";
	}

	/// <summary>
	/// These match the 800 by 480 extent of the HUD's button blocker.
	/// </summary>
	public const float SCREEN_WIDTH = 800f;
	public const float SCREEN_HEIGHT = 480f;
	// Four level select pages of 15.
	public const int LEVELS_MADE = 60;
	public const int RATEUS_REWARD = 100;
	// Gold, indexed 0 knife, 1 bubble, 2 pistol, 3 grenade, 4 shotgun.
	public static readonly int[] GunsPrice = {20, 30, 0, 40, 50};

	public static int CURRENT_EPISODE = 1;
	/// <summary>
	/// LevelCompleteScript saves stars and unlocks the next level under these two values.
	/// </summary>
	public static int CURRENT_LEVEL = 1;
	public static Scenes Current_Scene;
	public static Scenes Last_Scene;
	public static bool isMusicEnabled = true;
	public static bool isUserPlayedGame;
	public static bool isLevelSelected;
	public static bool fromStoreToGamePlay;
	public static bool comingFromGameplay;
	public static bool isRetryPressed;
	public static int selectedSound;

	public static bool isGamePaused;
	public static bool isLevelCompleted;
	public static bool isLevelCompletedShown;
	public static bool isLevelFailedShown;
	public static bool isGreenStickManDead;
	public static bool isShowingTimerAnim;
	public static bool isLeverAnimationStarted;
	public static bool enableBulletAnimation;
	public static bool isBulletsRefilled;
	public static BulletType CurrentBulletType;

	public static int totalBullets;
	public static int totalScore;
	public static int totalEnemies;
	public static int totalEnemyCount;
	public static int AliveEnemyCount;
	public static int totalKilledEnemiesCount;
	public static int totalHeadShotsCount;
	public static int enemyKilledCountInOneBullet;
	public static int multiKillsCount;
	public static float timeToCompleteLevel;
	public static float secplayed;
	// Seconds until the fuel tank is full; the fuel reminder is scheduled with it.
	public static float timeToNotify;

	/// <summary>
	/// Kills, bullets and score kept for a return to the level.
	/// </summary>
	public static class GameplayData {
		public static int EnemiesKilled;
		public static int BulletsLeft;
		public static int Score;
		/// <summary>
		/// The list is created once; resetGameplayData clears it in place, so references to it stay
		/// the same.
		/// </summary>
		public static List<string> EnemiesRemainingName = new List<string>();
	}

	public static void resetGameplayData() {
		GameplayData.EnemiesKilled = 0;
		GameplayData.BulletsLeft = 0;
		GameplayData.Score = 0;
		GameplayData.EnemiesRemainingName.Clear();
	}

	public static class ClassSpriteID {
		public static int getConcreteBlockId() { return 0; }
		public static int getReflectiveBlockId() { return 1; }
		public static int getLeftDoorIds() { return 2; }
		public static int getRightDoorIds() { return 3; }
	}

	public static BulletDTO getBulletProperties(BulletType type) {
		BulletDTO properties = new BulletDTO();
		// Cluster bullets get 1 hit and all other types get 3.
		properties.MaxBulletHits = type == BulletType.CLUSTER ? 1 : 3;
		return properties;
	}

	public static void setBulletColor(GameObject bullet, BulletColor color) {
		// The array follows the BulletColor enum order, so RED (1) picks Color.red.
		Color[] colors = {Color.white, Color.red, Color.green, Color.blue};
		bullet.GetComponent<Bullet>().BulletColor = colors[(int)color];
	}

	public static void handleSound() {
		// The flag flips even when BGMusic is missing; only playback is skipped in that case.
		isMusicEnabled = !isMusicEnabled;
		GameObject bgMusic = GameObject.Find("BGMusic");
		if (bgMusic != null) {
			if (isMusicEnabled)
				bgMusic.GetComponent<BGAudio>().PlayGameMusic();
			else
				bgMusic.GetComponent<BGAudio>().StopGameMusic();
		}
	}

	// Yields one frame.
	public static Coroutine _sync(MonoBehaviour behaviour) {
		// A caller that yields this Coroutine resumes one frame later, because nextFrame yields
		// null once and ends.
		return behaviour.StartCoroutine(nextFrame());
	}

	static IEnumerator nextFrame() {
		yield return null;
	}
}
