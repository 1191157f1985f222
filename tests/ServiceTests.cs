/*
 * Checks that game events reach the outside services (achievements, analytics, ads, the market
 * link of the rate prompt) by driving scenes with Open, Send and Step and then reading the lists
 * those services record. KillTheEnemy stands in for a lethal shot and RateUsPrompt builds a lone
 * prompt, so each test starts from a fresh object. The ad test borrows StoreTests.Server and
 * StoreTests.WaitFor, because removing ads passes through the same HTTP verification as other
 * purchases.
 */
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class ServiceTests : GameTest
{
	// A bullet reaching the level's enemy.
	static void KillTheEnemy()
	{
		// The shot is placed at (250, -150) and tagged "Bullet", and the same point is passed as
		// the contact position; the assert requires Host.Contact to report the contact as handled.
		GameObject shot = Scenes.Make("shot", null, 250, -150, "Bullet");
		shot.AddComponent<CircleCollider2D>();
		Assert.True(Host.Contact(Find("Enemy1"), shot, new Vector2(250, -150)));
	}

	static GameObject RateUsPrompt()
	{
		GameObject prompt = Scenes.Make("RateUs");
		prompt.AddComponent<RateUs>();
		return prompt;
	}

	[Fact]
	public void AKillWhileSignedOutReportsNothing()
	{
		Open("lvl1");
		KillTheEnemy();
		// After this single contact the kill total is expected to be exactly 1.
		Assert.Equal(1, PreferenceManager.totalKilledEnemies());
		Assert.False(Social.localUser.authenticated);
		// Signed out, no unlock is even tried: there is neither a failure line in the log nor an
		// unlocked id.
		Assert.DoesNotContain("UnlockAchievementfailed", Host.log);
		Assert.Empty(PlayGamesPlatform.Instance.unlocked);
	}

	[Fact]
	public void LevelOutcomesAndStoreVisitsReachAnalytics()
	{
		PreferenceManager.setFuelValue(1f);
		Constant.CURRENT_LEVEL = 3;
		Open("lvl3");
		KillTheEnemy();
		// Time has to pass after the kill before the success event is expected.
		Run(2.1f);
		Assert.Contains("Design:Level3:Success", GA.events);
		Send("HUD", "onRetryPressed");
		Step(2);
		Send("HUD", "showLevelFailPanel");
		Assert.Contains("Design:Level3:Failure", GA.events);
		Send("HUD", "DialogPurchaseYesBtnAction");
		Step(2);
		Assert.Contains("Log:Level3:Store", GA.events);
	}

	[Fact]
	public void ALevelAsksForABannerAndAnInterstitialUntilAdsAreRemoved()
	{
		// The accepting server is disposed by the using block when the test ends.
		using (StoreTests.Server(true))
		{
			Open("lvl1");
			Assert.Contains("BannerView.Show Bottom", AdLog.requests);
			Assert.Contains("InterstitialAd.LoadAd", AdLog.requests);
			Send("HUD", "DialogPurchaseYesBtnAction");
			Step(2);
			GoogleIAB.markPaid("sca.noads");
			Send("Store", "removeADs");
			// Ad removal waits on the HTTP verification answer, so frames are stepped until the
			// flag flips.
			StoreTests.WaitFor(() => AdManager.AdsRemoved);
			Assert.Contains("BannerView.Hide Bottom", AdLog.requests);
			// Cleared so that the return to lvl1 below must add no new banner or interstitial
			// requests.
			AdLog.requests.Clear();
			Send("Store", "BackButtonPressed");
			Step(2);
			Assert.Equal("lvl1", Application.loadedLevelName);
			Assert.Empty(AdLog.requests);
		}
	}

	[Fact]
	public void RateUsYesRewardsCashOpensTheMarketAndRecordsIt()
	{
		GameObject prompt = RateUsPrompt();
		prompt.SendMessage("onYesPressed");
		// Yes grants 100 coins and opens exactly one URL, a market page.
		Assert.Equal(100, PreferenceManager.GetGameCoins());
		Assert.StartsWith("market://details?id=", Assert.Single(Host.openedUrls));
		Assert.Equal(1, PlayerPrefs.GetInt("RatedUs", 0));
		Assert.False(prompt.activeSelf);
	}

	[Fact]
	public void RateUsMaybeOnlyHidesAndNoRecordsWithoutAReward()
	{
		GameObject prompt = RateUsPrompt();
		prompt.SendMessage("onMayBePressed");
		Assert.False(prompt.activeSelf);
		Assert.Equal(0, PlayerPrefs.GetInt("RatedUs", 0));
		// A fresh prompt for No, since Maybe has already hidden the first one.
		RateUsPrompt().SendMessage("onNoPressed");
		Assert.Equal(1, PlayerPrefs.GetInt("RatedUs", 0));
		Assert.Equal(0, PreferenceManager.GetGameCoins());
		Assert.Empty(Host.openedUrls);
	}
}
