// The start: plays the host's part for one game, from the splash to a completed level 1.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Main drives one run in order: load Splash, press Play, pick level 1, fire once and report a hit
/// on Enemy1. Each stage waits on the loaded scene name or an object before going on, and RunUntil
/// throws if a wait times out. The run ends by printing the saved values.
/// </summary>
public static class Program
{
	/// <summary>
	/// Every scene name given to the loader is appended here in call order, so the final printout
	/// lists the scenes as they were entered.
	/// </summary>
	static readonly List<string> passed = new List<string>();

	static void Main()
	{
		Host.echo = false;
		// Every load is recorded and then built by Scenes.Load, so a scene's objects exist as soon
		// as the host switches to it.
		Host.sceneLoader = name => { passed.Add(name); Scenes.Load(name); };
		Host.LoadScene("Splash");
		RunUntil(() => Application.loadedLevelName == "MainMenu", 5f);

		GameObject.Find("MainMenu").SendMessage("ButtonPlayPresssed");
		RunUntil(() => Application.loadedLevelName == "LevelMenu", 1f);
		Host.Run(2f);

		Tap(GameObject.Find("1"));
		GameObject.Find("LevelLoad").SendMessage("LevelButtonPress");
		RunUntil(() => Application.loadedLevelName == "lvl1", 1f);
		Host.Run(2.5f);

		Tap(GameObject.Find("btnFire"));
		GameObject bullet = GameObject.FindGameObjectWithTag("Bullet");
		GameObject enemy = GameObject.Find("Enemy1");
		// A contact between the spawned bullet and Enemy1 is reported to the host at the enemy's
		// position, in place of waiting for the bullet to travel there.
		Host.Contact(bullet, enemy, enemy.transform.position);
		RunUntil(() => GameObject.Find("LevelCompletePanel") != null, 5f);
		Host.Run(1f);

		Pistol pistol = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<Pistol>();
		Console.WriteLine("Scenes: " + string.Join(" > ", passed));
		Console.WriteLine("Fuel: " + PreferenceManager.getFuelValue().ToString("0.00"));
		// maxBullets is 5, as Scenes.Player sets it, so one shot from the pistol should print 4 if
		// counterBullet counts shots fired.
		Console.WriteLine("Bullets left: " + (pistol.maxBullets - pistol.counterBullet));
		Console.WriteLine("Kills: " + PreferenceManager.totalKilledEnemies());
		Console.WriteLine("Stars saved for level 1: " + PreferenceManager.getLevelStars(1, 1));
	}

	// A touch on the object, held for one frame and released.
	static void Tap(GameObject target)
	{
		// The press lasts one frame and the release a second frame; PlayerControlScript fires on
		// the held frame and re-arms on the released one.
		Host.Touch(Scenes.ScreenPoint(target), true);
		Host.Step(1f / 30f);
		Host.Touch(Scenes.ScreenPoint(target), false);
		Host.Step(1f / 30f);
	}

	static void RunUntil(Func<bool> done, float seconds)
	{
		// Steps are 1/30 s, so a 1-second limit allows about 30 frames; the condition is checked
		// before each step.
		for (float t = 0; t < seconds && !done(); t += 1f / 30f) Host.Step(1f / 30f);
		// A final check after the loop lets a condition met on the last step still pass.
		if (!done()) throw new Exception("Timed out in " + Application.loadedLevelName);
	}
}
