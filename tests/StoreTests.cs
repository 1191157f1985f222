/*
 * Tests spending gold in the upgrade and gun stores, the store's panel movement and back
 * navigation, and in-app purchases whose grant waits on an HTTP verification answer. Server starts
 * a VerificationServer, sets whether it accepts, and points InAppHandler.verifyUrl at it; Buy
 * marks a SKU as paid and then asks InAppHandler to buy it; WaitFor steps frames until the answer
 * has been acted on. Tests that verify wrap the server in a using block so that it is disposed.
 */
using System;
using System.Threading;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class StoreTests : GameTest
{
	// The verification answer comes over real HTTP: frames are stepped while it is on its way.
	internal static void WaitFor(Func<bool> done)
	{
		// At most 500 rounds of a 10 ms sleep and one frame, so a little over five seconds before
		// the assert fails; the condition is checked before every round.
		for (int i = 0; i < 500 && !done(); i++)
		{
			Thread.Sleep(10);
			Step();
		}
		Assert.True(done(), "no verification answer");
	}

	internal static VerificationServer Server(bool accepting)
	{
		VerificationServer server = new VerificationServer();
		// Started before verifyUrl is set, so a purchase made afterwards reaches a server that is
		// already running.
		server.Start();
		server.accepting = accepting;
		InAppHandler.verifyUrl = server.url;
		return server;
	}

	static void Buy(string sku)
	{
		// Marked paid before the request; a SKU that is not marked fails the way
		// AnUnpaidPurchaseLogsTheFailureAndGrantsNothing shows.
		GoogleIAB.markPaid(sku);
		Find("InAppHandler").SendMessage("purchasItem", sku);
	}

	[Fact]
	public void UpgradeSceneNextPlaysWithFuelOrSellsEnergyForTenGold()
	{
		// 5 gold is below the 10 that energy costs, so the first Yes opens the DialogPanel and
		// leaves 5. After 10 more (15 in all), Yes spends 10, leaving 5 and a fuel text of
		// 100/100.
		PreferenceManager.addGameGold(5);
		Constant.CURRENT_LEVEL = 3;
		Open("UpgradeScene");
		PurchaseGunScript store = Find("UpgradePanel").GetComponent<PurchaseGunScript>();
		PreferenceManager.setFuelValue(0f);
		Send("UpgradePanel", "nextbuttonPressed");
		Assert.True(store.PurchaseEnergyDialog.activeSelf);
		Send("UpgradePanel", "PurchaseEnergyDialogYesBtnAction");
		Assert.True(store.DialogPanel.activeSelf);
		Assert.Equal(5, PreferenceManager.GetGameGold());
		PreferenceManager.addGameGold(10);
		Send("UpgradePanel", "PurchaseEnergyDialogYesBtnAction");
		Assert.False(store.PurchaseEnergyDialog.activeSelf);
		Assert.Equal(5, PreferenceManager.GetGameGold());
		Assert.Equal("100/100", Find("TopBar").GetComponent<TopBarScript>().fuelText.text);
		Send("UpgradePanel", "nextbuttonPressed");
		Step();
		Assert.Equal("lvl3", Application.loadedLevelName);
		// Starting a level from full fuel leaves 0.9, compared to two decimal places.
		Assert.Equal(0.9f, PreferenceManager.getFuelValue(), 2);
	}

	[Fact]
	public void InLevelGunStoreBuysWithGoldReportsItAndEquipsAnOwnedGun()
	{
		PlayGamesPlatform.accountAvailable = true;
		PreferenceManager.setPurchasedGunItem(Constant.Guns.KnifeGun);
		// With 35 gold the shotgun is refused (still 35), while the bubble gun costs 30, leaving
		// 5.
		PreferenceManager.addGameGold(35);
		Open("lvl1");
		Send("HUD", "SwtichGunButtonPressed");
		Assert.True(Constant.isGamePaused);
		PurchaseGunScript store = Find("PurchasePanel").GetComponent<PurchaseGunScript>();
		// The owned knife gun shows sprite 4 and the unbought bubble gun sprite 0.
		Assert.Equal(4, store.knifeGunButton.GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(0, store.bubbleGunButton.GetComponent<tk2dSprite>().spriteId);
		Send("PurchasePanel", "shotGun");
		Assert.True(store.DialogPanel.activeSelf);
		Assert.Equal(35, PreferenceManager.GetGameGold());
		Assert.Empty(PlayGamesPlatform.Instance.unlocked);
		Send("PurchasePanel", "purchaseBubbleGun");
		Assert.Equal(5, PreferenceManager.GetGameGold());
		Assert.Equal("5", Find("TopBar").GetComponent<TopBarScript>().goldText.text);
		Assert.Equal("BubbleGun", PreferenceManager.getPurchasedGunItem(Constant.Guns.BubbleGun));
		// With the knife already owned, buying the bubble gun unlocks both achievements, in this
		// order.
		Assert.Equal(new[] { AchievementController.FIRST_GUN_BOUGHT, AchievementController.ALL_GUN_BOUGHT }, PlayGamesPlatform.Instance.unlocked);
		Send("PurchasePanel", "purchaseKnifeGun");
		Assert.Equal(Constant.Guns.KnifeGun, Find("topCenter").GetComponent<PlayerControlScript>().gunType);
		Assert.Equal(32, GameObject.FindGameObjectWithTag("FireGun").GetComponent<tk2dSprite>().spriteId);
		Assert.Equal(15, Find("SelectedGun").GetComponent<tk2dSprite>().spriteId);
		// Equipping an owned gun closes the store and unpauses the game.
		Assert.Null(Find("StoreScenePanel"));
		Assert.False(Constant.isGamePaused);
	}

	[Fact]
	public void StoreSlidesItsPanelsAndBackGoesToTheLevelSelect()
	{
		Open("Store");
		GameObject main = Find("MainContainer");
		Run(1.1f);
		Assert.Equal(0f, main.transform.position.x);
		Send("Store", "showCashPanel");
		GameObject cash = Find("CashPanel");
		Assert.False(main.activeSelf);
		// The cash panel starts at x = 800 and has reached 0 after 1.1 seconds.
		Assert.Equal(800f, cash.transform.position.x);
		Run(1.1f);
		Assert.Equal(0f, cash.transform.position.x);
		Send("Store", "hideCashPanel");
		Assert.True(main.activeSelf);
		Assert.False(cash.activeSelf);
		Send("Store", "showGoldPanel");
		Assert.NotNull(Find("GoldPanel"));
		Send("Store", "BackButtonPressed");
		Step();
		Assert.Equal("LevelMenu", Application.loadedLevelName);
	}

	[Fact]
	public void StoreOpenedFromALevelGoesBackToIt()
	{
		Constant.CURRENT_LEVEL = 4;
		Open("lvl4");
		Send("HUD", "DialogPurchaseYesBtnAction");
		Step(2);
		Assert.Equal("Store", Application.loadedLevelName);
		Send("Store", "BackButtonPressed");
		Step();
		Assert.Equal("lvl4", Application.loadedLevelName);
	}

	[Fact]
	public void AnUnpaidPurchaseLogsTheFailureAndGrantsNothing()
	{
		Open("Store");
		// Not marked paid, so after one frame the failure is logged and no coins are granted.
		Find("InAppHandler").SendMessage("purchasItem", "sab.250cash");
		Step();
		Assert.Contains("Design:Level1:IAP:Fail", GA.events);
		Assert.Contains(Host.log, line => line.StartsWith("purchaseFailedEvent"));
		Assert.Equal(0, PreferenceManager.GetGameCoins());
	}

	[Fact]
	public void ARefusedVerificationGrantsNothingAndAnAcceptedOneGrantsTheItem()
	{
		using (VerificationServer server = Server(false))
		{
			Open("Store");
			// The refusing server logs "Fake Purchase" and no coins are added; the second purchase
			// is accepted and grants 50 gold.
			Buy("sab.250cash");
			WaitFor(() => Host.log.Contains("Fake Purchase"));
			Assert.Equal(0, PreferenceManager.GetGameCoins());
			server.accepting = true;
			Buy("sca.50bars");
			WaitFor(() => PreferenceManager.GetGameGold() == 50);
			Assert.Equal("50", Find("TopBar").GetComponent<TopBarScript>().goldText.text);
			Assert.Contains("Business:Store:IAP:Success:USD:399", GA.events);
			// One verification request for each of the two purchases.
			Assert.Equal(2, server.requests.Count);
		}
	}

	[Fact]
	public void RestoreGrantsAnAdRemovalOwnedAtTheStore()
	{
		using (Server(false))
		{
			Open("Store");
			GoogleIAB.markPaid("sca.noads");
			Send("Store", "removeADs");
			WaitFor(() => Host.log.Contains("Fake Purchase"));
			Assert.False(AdManager.AdsRemoved);
			// Restore grants the ad removal during the call, with no wait on the refusing server.
			Send("Store", "restorePurchase");
			Assert.True(AdManager.AdsRemoved);
		}
	}

	[Fact]
	public void AVerifiedSkipUnlocksAndLoadsTheNextLevel()
	{
		using (Server(true))
		{
			Constant.CURRENT_LEVEL = 3;
			Open("lvl3");
			Buy("sca.skiplvl");
			WaitFor(() => Application.loadedLevelName == "lvl4");
			// Skipping from level 3 marks level 4 complete in set 1 and loads lvl4.
			Assert.True(PreferenceManager.GetIsLevelComplete(1, 4));
			Assert.Equal(4, Constant.CURRENT_LEVEL);
		}
	}

	[Fact]
	public void AVerifiedBulletRefillReloadsTheGun()
	{
		using (Server(true))
		{
			Open("lvl1");
			Tap(Find("btnFire"));
			Pistol pistol = Find("topCenter").GetComponent<Pistol>();
			// One tap leaves counterBullet at 1; the verified refill brings it back to 0 and the
			// bullet text to 5.
			Assert.Equal(1, pistol.counterBullet);
			Send("HUD", "ShowPanelforBulletRefill");
			GoogleIAB.markPaid("sca.brefill");
			Send("HUD", "DialogPanelYesButtonAction");
			WaitFor(() => pistol.counterBullet == 0);
			Assert.Equal("5", Find("txtBullets").GetComponent<TextMesh>().text);
			// The refill is consumed, so a second one can be bought.
			Tap(Find("btnFire"));
			// Marked paid again, since each purchase needs its own paid mark.
			GoogleIAB.markPaid("sca.brefill");
			Send("HUD", "DialogPanelYesButtonAction");
			WaitFor(() => pistol.counterBullet == 0);
		}
	}
}
