/*
 * Checks the level flow on levels 1 and 3: a fresh start of the per-level statics, the HUD
 * readouts and pause. It also covers the complete panel with its stars and unlocking, and that the
 * complete and fail panels exclude each other.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : PlayTest
{
	[Fact]
	public void ALevelStartsAfreshWithItsNumberGunAmmoEnemyCountAndTimerAndPauseStopsPlay()
	{
		// Left over from the previous level.
		Constant.isLevelCompletedShown = Constant.isLevelFailedShown = true;
		// These counters are set as if left over from a previous level, and OpenLevel must clear
		// them.
		Constant.multiKillsCount = Constant.totalHeadShotsCount = 2;
		OpenLevel(3);
		Assert.False(Constant.isLevelCompletedShown || Constant.isLevelFailedShown);
		Assert.Equal(0, Constant.multiKillsCount + Constant.totalHeadShotsCount);
		Assert.Equal("Level : 3", Text("textLevel"));
		Assert.Equal(3, Find("SelectedGun").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal("5", Text("txtBullets"));
		Assert.Equal("1", Text("txtZombieCount"));
		Run(1f);
		// secplayed advances with play time, about 1 s here.
		Assert.InRange(Constant.secplayed, 1f, 1.1f);

		Send("HUD", "onPausePressed");
		Run(1f);
		Assert.True(Shown("PausePanel"));
		Assert.Equal(0f, Time.timeScale);
		// With the time scale at 0, secplayed stays put and the fire button makes no shot.
		Assert.InRange(Constant.secplayed, 1f, 1.1f);
		Fire();
		Assert.Empty(Shots());
	}

	[Fact]
	public void CompletingALevelWithAMultiKillSlidesInThePanelSavesThreeStarsAndUnlocksTheNext()
	{
		GameObject first = OpenLevel(3);
		GameObject second = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150).gameObject;
		Step();
		GameObject bullet = Fire();
		// One bullet hitting both enemies counts as a single multi-kill.
		Hit(bullet, first);
		Hit(bullet, second);
		Run(3f);
		Assert.Equal(1, Constant.multiKillsCount);
		Assert.True(Shown("LevelCompletePanel"));
		Assert.Equal(0f, Find("LevelCompletePanel").transform.position.y, 1);
		Assert.True(Shown("star1") && Shown("star2") && Shown("star3"));
		// Stars are saved per episode and level. Finishing level 3 unlocks level 4 only.
		Assert.Equal(3, PreferenceManager.getLevelStars(1, 3));
		Assert.True(PreferenceManager.GetIsLevelComplete(1, 4));
		Assert.False(PreferenceManager.GetIsLevelComplete(1, 5));
	}

	[Fact]
	public void AMultiKillIsCountedOnceWhenTheNextShotComesFirst()
	{
		GameObject first = OpenLevel(1);
		GameObject second = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150).gameObject;
		Step();
		GameObject bullet = Fire();
		Hit(bullet, first);
		Hit(bullet, second);
		// A new shot fired before the panel must not count the multi-kill a second time.
		Fire();
		Assert.Equal(1, Constant.multiKillsCount);
		Run(3f);
		Assert.True(Shown("LevelCompletePanel"));
		Assert.Equal(1, Constant.multiKillsCount);
	}

	[Fact]
	public void StarsAreOneForFinishingOneInTimeOneForAHeadShotAndTheBestIsKept()
	{
		OpenLevel(3);
		LevelCompleteScript panel = Find("HUD").transform.FindChild("LevelCompletePanel").GetComponent<LevelCompleteScript>();
		// With 201 s against the level's 200, only the star for finishing is lit and 1 is saved.
		Constant.secplayed = 201f;	// over the 200 s of the level
		panel.animateGameObjects();
		Assert.Equal(new[] { true, false, false }, panel.stars.Select(s => s.activeSelf));
		Assert.Equal(1, PreferenceManager.getLevelStars(1, 3));

		// A head shot brings the count to 2 even though the time star is missed.
		Constant.totalHeadShotsCount = 1;
		panel.animateGameObjects();
		Assert.Equal(2, PreferenceManager.getLevelStars(1, 3));

		Constant.totalHeadShotsCount = 0;
		panel.animateGameObjects();
		// The panel shows the lower result, but the saved value keeps the best, 2.
		Assert.False(panel.stars[1].activeSelf);
		Assert.Equal(2, PreferenceManager.getLevelStars(1, 3));
	}

	[Fact]
	public void AShotHeroFailsTheLevelOnce()
	{
		OpenLevel(1);
		GameObject bullet = Fire();
		Hit(bullet, Find("Hero"));
		Step();
		// A second hero contact must not show the panel again or send a second failure event.
		Hit(bullet, Find("Hero"));	// again, after a bounce
		Run(1.6f);
		Assert.True(Shown("LevelFailPanel"));
		// The fire button's collider is turned off once the level has failed.
		Assert.False(Find("btnFire").collider.enabled);
		Assert.Single(GA.events, "Design:Level1:Failure");
	}

	[Fact]
	public void NoFailPanelAfterTheCompletePanel()
	{
		GameObject enemy = OpenLevel(1);
		GameObject bullet = Fire();
		Hit(bullet, enemy);
		// By 2.1 s the complete panel is up, so the later hero hit is ignored.
		Run(2.1f);
		Hit(bullet, Find("Hero"));
		Run(2f);
		Assert.True(Shown("LevelCompletePanel"));
		Assert.False(Shown("LevelFailPanel"));
	}

	[Fact]
	public void NoCompletePanelWhenTheLevelFailsAfterTheLastKill()
	{
		GameObject enemy = OpenLevel(1);
		GameObject bullet = Fire();
		Hit(bullet, enemy);
		// The hero is hit 1 s after the last kill, before the complete panel, and the fail wins.
		Run(1f);
		Hit(bullet, Find("Hero"));
		Run(3f);
		Assert.True(Shown("LevelFailPanel"));
		Assert.False(Shown("LevelCompletePanel"));
	}
}
