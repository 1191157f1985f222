/*
 * Checks the menus: the splash's timed hand-off to the main menu, the first-launch fuel fill and
 * intro slide, and the launch ad. It also covers the level select pages, locks and level buttons.
 * Level buttons and page swipes are driven by host touches in screen coordinates.
 */
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void SplashLoadsTheMainMenuAfterTwoSeconds()
	{
		Host.LoadScene("Splash");
		// Still on the splash at 1.9 s and on the main menu by 2.1 s, so the switch comes at about
		// 2 s.
		Run(1.9f);
		Assert.Equal("Splash", Application.loadedLevelName);
		Run(0.2f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	static LevelLoad Levels() { return Find("LevelLoad").GetComponent<LevelLoad>(); }

	// LevelButtonPress raycasts the touch position.
	static void PressLevel(int level)
	{
		// The touch stays held while the message is sent, so the raycast finds the pressed button.
		Host.Touch(Scenes.ScreenPoint(Levels().Levels[level - 1]), true);
		Send("LevelLoad", "LevelButtonPress");
		Step();
	}

	static void Swipe(float fromX, float toX)
	{
		// A press at fromX and a release at toX one frame later, both at y 240.
		Host.Touch(new Vector3(fromX, 240, 0), true);
		Step();
		Host.Touch(new Vector3(toX, 240, 0), false);
		Step();
	}

	[Fact]
	public void FirstLaunchFillsTheFuelSlidesTheMenuInAndPlayOpensEpisodeOne()
	{
		Open("MainMenu");
		// With no stored fuel, the first launch fills the tank.
		Assert.Equal(100f, FuelManager.FuelValue);
		Assert.Equal(1f, PreferenceManager.getFuelValue());
		Assert.Equal(420f, Find("Logo").transform.position.y);
		Run(3.1f);
		// Within 3.1 s the logo slides down from y 420 to 120 and the play button reaches the
		// centre.
		Assert.Equal(new Vector3(0, 120, -2), Find("Logo").transform.position);
		Assert.Equal(new Vector3(0, 0, -1), Find("Play").transform.position);
		Constant.CURRENT_EPISODE = 2;
		Send("MainMenu", "ButtonPlayPresssed");
		Step();
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		// Play resets the episode to 1 whatever it was before.
		Assert.Equal(1, Constant.CURRENT_EPISODE);
	}

	[Fact]
	public void StoredFuelIsKeptAfterTheFirstLaunch()
	{
		PreferenceManager.setFuelValue(0.3f);
		Open("MainMenu");
		Assert.Equal(0.3f, PreferenceManager.getFuelValue(), 2);
	}

	[Fact]
	public void LaunchAdShowsOncePerSessionThenAnInterstitial()
	{
		Open("MainMenu");
		Send("MainMenu", "ButtonPlayPresssed");
		Step();
		// No interstitial is shown on the way to the level menu, only on coming back to the main
		// menu, and the launch content is requested once.
		Assert.DoesNotContain("-------- Show Interstitial -------------", Host.log);
		Send("LevelLoad", "BackButtonPressed");
		Step(2);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Single(AdLog.requests, "PlayHaven.ContentRequest game_launch");
		Assert.Contains("-------- Show Interstitial -------------", Host.log);
	}


	[Fact]
	public void LevelSelectShowsProgressOnTheFurthestPage()
	{
		PreferenceManager.SetIsLevelComplete(1, 16, true);
		PreferenceManager.setLevelStars(1, 1, 2);
		Open("LevelMenu");
		Transform first = Levels().Levels[0].transform;
		// Level 1 and level 16 show unlocked but level 2 does not, and the select opens on the
		// LevelUpTo20 page, the one holding level 16.
		Assert.True(first.GetChild(0).gameObject.activeSelf);
		Assert.Equal(1, first.GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(7, first.GetChild(2).GetComponent<tk2dSprite>().spriteId);
		Assert.True(first.GetChild(3).gameObject.activeSelf);
		Assert.Equal(0, first.GetChild(3).GetComponent<tk2dSprite>().spriteId);
		Assert.True(Levels().Levels[15].transform.GetChild(0).gameObject.activeSelf);
		Assert.False(Levels().Levels[1].transform.GetChild(0).gameObject.activeSelf);
		Assert.True(Levels().LevelUpTo20.activeSelf);
		Assert.False(Levels().LevelUpTo10.activeSelf);
	}

	[Fact]
	public void LevelOneOnAFirstPlayStartsAtOnceAndUsesFuel()
	{
		PreferenceManager.setFuelValue(1f);
		Open("LevelMenu");
		Run(1.1f);
		PressLevel(1);
		Assert.Equal("lvl1", Application.loadedLevelName);
		// Level 1 goes straight to its scene, not the upgrade scene, and the play costs 0.1 fuel.
		Assert.Equal(0.9f, PreferenceManager.getFuelValue(), 2);
	}

	[Fact]
	public void ALockedLevelDoesNothingAndAnUnlockedOneOpensTheGunStore()
	{
		PreferenceManager.SetIsLevelComplete(1, 2, true);
		Open("LevelMenu");
		Run(1.1f);
		// Level 3 is locked, so the press neither loads a scene nor changes CURRENT_LEVEL.
		PressLevel(3);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.Equal(1, Constant.CURRENT_LEVEL);
		PressLevel(2);
		// An unlocked level other than the first opens the upgrade scene first and records the
		// level.
		Assert.Equal("UpgradeScene", Application.loadedLevelName);
		Assert.Equal(2, Constant.CURRENT_LEVEL);
	}

	[Fact]
	public void FromTheLastPageBackThenNextReturnsToIt()
	{
		foreach (int level in new[] { 16, 31, 46 }) PreferenceManager.SetIsLevelComplete(1, level, true);
		Open("LevelMenu");
		Run(1.1f);
		LevelLoad load = Levels();
		Assert.True(load.LevelUpTo40.activeSelf);
		// A leftward swipe on the furthest page changes nothing, and a rightward one goes back a
		// page.
		Swipe(600, 450);
		Assert.True(load.LevelUpTo40.activeSelf);
		Swipe(450, 600);
		Assert.True(load.LevelUpTo30.activeSelf);
		Run(1.1f);
		// Once the slide has ended, a leftward swipe returns to the furthest page.
		Swipe(600, 450);
		Assert.True(load.LevelUpTo40.activeSelf);
	}

	[Fact]
	public void ASwipeSlidesAPageAndTheNextWaitsUntilTheSlideEnds()
	{
		Open("LevelMenu");
		Run(1.1f);
		LevelLoad load = Levels();
		// An 80-pixel swipe is too short to turn the page, but 150 pixels is enough.
		Swipe(600, 520);
		Assert.True(load.LevelUpTo10.activeSelf);
		Swipe(600, 450);
		Assert.True(load.LevelUpTo20.activeSelf);
		// A swipe made while the page is still sliding is ignored.
		Swipe(600, 450);
		Assert.False(load.LevelUpTo30.activeSelf);
		Run(1.1f);
		Assert.Equal(0f, load.LevelUpTo20.transform.position.x);
		Swipe(600, 450);
		Assert.True(load.LevelUpTo30.activeSelf);
	}
}
