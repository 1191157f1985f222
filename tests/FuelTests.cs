/*
 * Drives the fuel system through the real scenes. Fuel is stored as a 0 to 1 fraction and shown as
 * units out of 100. It refills 0.1 per minute while the game runs, and also for the time the game
 * was closed, measured from the saved close time. The host simulates pause, resume, launch and
 * quit, and the native reminder calls are read back from the recorded static calls.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class FuelTests : GameTest
{
	static TopBarScript Bar() { return Find("TopBar").GetComponent<TopBarScript>(); }

	static void ClosedFor(double seconds)
	{
		// Stores a close time the given number of seconds in the past, as DateTime ticks under
		// "GameCloseTime", so the next launch or resume counts that much time as spent closed.
		PlayerPrefs.SetString("GameCloseTime", DateTime.Now.AddSeconds(-seconds).Ticks.ToString());
	}

	static List<string[]> Calls(string method)
	{
		// Each recorded call holds the class, then the method, then the arguments, so index 2 is
		// the first argument.
		return AndroidJavaObject.staticCalls.FindAll(c => c[0] == "com.velmevo.fuelPushManager.MainActivity" && c[1] == method);
	}

	[Fact]
	public void TankRefillsOverTenMinutesAndTheTopBarFollows()
	{
		PreferenceManager.setFuelValue(0.5f);
		PreferenceManager.addGameGold(25);
		PreferenceManager.addGameCoins(300);
		Open("LevelMenu");
		Assert.Equal("25", Bar().goldText.text);
		Assert.Equal("300", Bar().cashText.text);
		// 0.5 plus one minute at 0.1 per minute gives 0.6. The 40 units still missing take about
		// 240 s, and with the frames already stepped the countdown reads just under 4:00.
		Run(60);
		Assert.Equal(0.6f, PreferenceManager.getFuelValue(), 2);
		Assert.Equal("60/100", Bar().fuelText.text);
		Assert.StartsWith("3:5", Bar().timeText.text);
		// Five more minutes would reach 1.1, but the value stops at full.
		Run(300);
		Assert.Equal(1f, PreferenceManager.getFuelValue());
		Assert.Equal("100/100", Bar().fuelText.text);
		Assert.Equal("FULL", Bar().timeText.text);
	}

	[Fact]
	public void PauseSavesAndResumeCountsTheTimeSpentClosed()
	{
		PreferenceManager.setFuelValue(0.2f);
		Open("LevelMenu");
		Host.Pause();
		Assert.InRange((DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds, 0, 5);
		Assert.Equal(0.2f, PreferenceManager.getFuelValue(), 2);
		// 120 s closed at 0.1 per minute adds 0.2, giving 0.4 after the resume.
		ClosedFor(120);
		Host.Resume();
		Step();
		Assert.Equal(0.4f, PreferenceManager.getFuelValue(), 2);
		// An hour closed would add 6.0, but the fuel stops at 100 units.
		ClosedFor(3600);
		Host.Resume();
		Step();
		Assert.Equal(100f, FuelManager.FuelValue);
	}

	[Fact]
	public void LaunchCountsTheTimeSinceTheLastClose()
	{
		PreferenceManager.setFuelValue(0.1f);
		ClosedFor(60);
		Open("LevelMenu");
		Assert.Equal(0.2f, PreferenceManager.getFuelValue(), 2);
	}

	[Fact]
	public void QuitSavesTheFuelAndSchedulesTheReminderForTheSecondsToFull()
	{
		// The main menu has no top bar: the seconds to full come from the fuel itself.
		PreferenceManager.setFuelValue(0.5f);
		Open("MainMenu");
		Host.Quit();
		Assert.InRange((DateTime.Now - PreferenceManager.getGameCloseTime()).TotalSeconds, 0, 5);
		Assert.Equal(0.5f, PreferenceManager.getFuelValue(), 2);
		string[] exit = Assert.Single(Calls("appExit"));
		// Half a tank is 50 units at 6 s each, 300 s, passed in milliseconds. The range allows for
		// the time spent stepping.
		Assert.InRange(int.Parse(exit[2]), 298000, 300000);
		// A full tank asks for no reminder.
		FuelManager.FillFuel();
		Step();
		Host.Quit();
		// The second appExit call passes this fixed value instead of a time to full.
		Assert.Equal("-2000000", Calls("appExit")[1][2]);
	}

	[Fact]
	public void TheReminderServiceIsStoppedOnLaunchAndOnResume()
	{
		Host.LoadScene("Splash");
		Step();
		Assert.Single(Calls("StopService"));
		Run(2.1f);
		Assert.Equal("MainMenu", Application.loadedLevelName);
		Assert.Equal(2, Calls("StopService").Count);
	}

	[Fact]
	public void RetryCostsFuelOrOpensTheEnergyDialogThatSellsATankForTenGold()
	{
		// 5 units is below the 0.1 a retry costs (see the 1.0 to 0.9 drop at the end), and 5 gold
		// is below the 10-gold price.
		PreferenceManager.setFuelValue(0.05f);
		PreferenceManager.addGameGold(5);
		Constant.CURRENT_LEVEL = 2;
		Open("lvl2");
		HUDScript hud = Find("HUD").GetComponent<HUDScript>();
		Send("HUD", "onRetryPressed");
		Step();
		Assert.True(hud.PurchaseEnergyDialog.activeSelf);
		Send("HUD", "PurchaseEnergyDialogYesBtnAction");
		Assert.True(hud.StorePanel.activeSelf);
		Assert.Equal(5, PreferenceManager.GetGameGold());
		// With 15 gold the purchase goes through, leaving 5 gold and a full tank.
		PreferenceManager.addGameGold(10);
		Send("HUD", "PurchaseEnergyDialogYesBtnAction");
		Step();
		Assert.False(hud.PurchaseEnergyDialog.activeSelf);
		Assert.Equal(5, PreferenceManager.GetGameGold());
		Assert.Equal(100f, FuelManager.FuelValue);
		Send("HUD", "onRetryPressed");
		Step();
		// The retry reloads the scene, so Unity's overloaded equality reports the old HUD as
		// destroyed.
		Assert.True(hud == null);
		Assert.Equal("lvl2", Application.loadedLevelName);
		Assert.Equal(0.9f, PreferenceManager.getFuelValue(), 2);
	}
}
