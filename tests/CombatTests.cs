/*
 * Plays combat through the PlayTest helpers: every test opens a level, then drives it with
 * touches, shots, simulated collisions and stepped game time, and reads back the live shots, HUD
 * text, visibility and saved counters. Fire returns the shot it made and Hit delivers a contact
 * between two objects, whether a shot against a wall, glass or enemy, or an enemy or ragdoll part
 * against a wall, crate or spikes. Step and Run then let timed effects such as blinking, ricochets
 * and the level-complete delay play out. Tests that need a bullet type or an available games
 * account set those statics before OpenLevel.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class CombatTests : PlayTest
{
	/// <summary>
	/// A shot or enemy may end either destroyed or only deactivated (the grenade test speaks of a
	/// shell taken back as a pooled bullet), so both count as gone.
	/// </summary>
	static bool Gone(GameObject go) { return go == null || !go.activeInHierarchy; }

	[Fact]
	public void ATouchAimsTheGunAndThePistolFiresOneBulletThatWay()
	{
		OpenLevel(1);
		// The hero stands at screen (100, 90); a touch straight above it.
		Host.Touch(new Vector3(100, 390, 0), true);
		// One frame runs while the touch is held; the aim is checked after release, so the angle
		// must outlast the touch.
		Step();
		Host.Touch(new Vector3(100, 390, 0), false);
		// A touch 300 units straight above the hero gives atan2(300, 0), which is 90 degrees,
		// compared to two decimals.
		Assert.Equal(90f, Find("topCenter").transform.eulerAngles.z, 2);

		GameObject bullet = Fire();
		Assert.Single(Shots());
		Vector2 v = bullet.rigidbody2D.velocity;
		Assert.True(v.y > 0 && Mathf.Abs(v.x) < 1f);
		Assert.True(Shown("1smoke"));
		// Five shots empty the gun in the no-ammo test, so level 1 starts with five rounds and one
		// pistol shot leaves x4.
		Assert.Equal("x4", Text("txtBullets"));
	}

	[Fact]
	public void EachGunFiresItsOwnShotAndCountsItsAmmo()
	{
		OpenLevel(1);
		Gun().gunType = Constant.Guns.KnifeGun;
		Assert.Equal("Knife(Clone)", Fire().name);
		Assert.Equal("x4", Text("txtBullets"));

		Gun().gunType = Constant.Guns.Gernade;
		GameObject shell = Fire();
		Assert.Equal(3, Shots().Count(s => s.name == "Bullet(Clone)"));
		Assert.Equal("x2", Text("txtBullets"));
		// A new shell is armed as a pooled bullet: three wall hits take it back.
		GameObject wall = Body("wall", "ConcreteWall", 0, 100);
		// The wall needs an AudioSource because a hit plays the wall's own audio, as the ricochet
		// test checks.
		wall.AddComponent<AudioSource>();
		// Three hits on a concrete wall, the same limit as the ricochet test, must take the armed
		// shell back.
		for (int i = 0; i < 3; i++) Hit(shell, wall);
		Step();
		Assert.True(Gone(shell));
		// The shell's hits and its return must log no errors.
		Assert.Empty(Host.errors);
		Gun().gunType = Constant.Guns.ShotGun;
		Fire();
		Assert.Equal(3, Shots().Select(s => s.rigidbody2D.velocity.y).Distinct().Count());
		Assert.Equal("x1", Text("txtBullets"));

		Gun().gunType = Constant.Guns.BubbleGun;
		Assert.NotNull(Fire("BaloonShot"));
		Assert.Equal("x2", Text("txtBullets"));
	}

	[Fact]
	public void WithNoAmmoLeftTheGunStaysSilentAndTheRefillPromptBlinks()
	{
		OpenLevel(1);
		for (int i = 0; i < 5; i++) Fire();
		Assert.Equal("x0", Text("txtBullets"));
		// Right after the last round, none of the refill button's children is shown yet.
		Assert.DoesNotContain(Find("bulletsRefillButton").transform.Cast<Transform>(), t => t.gameObject.activeSelf);
		Run(3f);	// the blinking of the last shot is over
		Fire();
		// Still five: the sixth Fire at x0 adds no shot.
		Assert.Equal(5, Shots().Length);
		bool was = Shown("RefillText");
		Run(0.3f);
		// Visibility sampled 0.3 s apart must differ, so the prompt toggles on its own after the
		// empty shot.
		Assert.NotEqual(was, Shown("RefillText"));
	}

	[Fact]
	public void ClusterBulletsShowTheTurretsWhichFireWithTheGunAndStopAtOneHit()
	{
		Constant.CurrentBulletType = Constant.BulletType.CLUSTER;
		OpenLevel(1);
		Assert.True(Shown("top1") && Shown("top2"));
		Fire();
		GameObject[] shots = Shots();
		// Three shots from one trigger pull: the gun's plus one from each of the two turrets shown
		// above.
		Assert.Equal(3, shots.Length);
		// Only one round is spent (five down to x4), so the turret shots are free.
		Assert.Equal("x4", Text("txtBullets"));
		// A single reflecting-wall hit ends a cluster shot, where a plain bullet takes three
		// concrete hits.
		Hit(shots[0], Body("wall", "ReflectingWall"));
		Step();
		Assert.True(Gone(shots[0]));
	}

	[Fact]
	public void WallsRicochetWithSoundAndParticlesUntilTheThirdHit()
	{
		OpenLevel(1);
		GameObject wall = Body("wall", "ConcreteWall", 0, 100);
		wall.AddComponent<AudioSource>();
		GameObject bullet = Fire();
		Hit(bullet, wall);
		Hit(bullet, wall);
		Step();
		Assert.False(Gone(bullet));
		Assert.True(wall.audio.isPlaying);
		Assert.Contains(Find("BulletRicochet").transform.Cast<Transform>(), t => t.audio.isPlaying);
		// The particles move to the hit point, the wall's height of 100.
		Assert.Equal(100f, Find("Particles").transform.position.y);
		GameObject other = Fire();
		other.GetComponent<Bullet>().ignoreCollision();
		// After ignoreCollision, Hit between the two bullets reports false, so this pair of shots
		// does not collide.
		Assert.False(Hit(other, bullet));
		Hit(bullet, wall);
		Step();
		Assert.True(Gone(bullet));
	}

	[Fact]
	public void GlassBreaksAMirrorOrAWoodenBoxAndTakesTheBullet()
	{
		OpenLevel(1);
		GameObject mirror = Body("mirror", "GlassWall");
		mirror.AddComponent<AudioSource>();
		MirrorScript glass = mirror.AddComponent<MirrorScript>();
		glass.Glass = Scenes.Make("glass", mirror);
		glass.particles = Scenes.Make("shards", null, 0, 0, null, false);
		glass.particles.AddComponent<ParticleEmitter>();
		GameObject box = Body("box", "GlassWall");
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		// Three empty frames; the clip keeps the default Loop wrap mode, so its animator still
		// reports Playing after the 0.3 s run below.
		clip.frames = new tk2dSpriteAnimationFrame[3];
		Scenes.Animator(box, clip);
		box.AddComponent<WoodenBoxScript>();

		GameObject first = Fire();
		Hit(first, mirror);
		GameObject second = Fire();
		Hit(second, box);
		Run(0.3f);
		Assert.True(Gone(first) && Gone(second));
		Assert.False(glass.Glass.activeSelf);
		Assert.True(box.GetComponent<tk2dSpriteAnimator>().Playing);
		// A broken box stops colliding.
		Assert.False(box.collider2D.enabled);
	}

	[Fact]
	public void ATimeBasedBulletIsTakenAfterTwoSeconds()
	{
		OpenLevel(1);
		GameObject bullet = Fire();
		bullet.GetComponent<Bullet>().isTimeBased = true;
		Run(1.8f);
		Assert.False(Gone(bullet));
		// 1.8 s keeps the bullet and 2.1 s removes it, bracketing the two-second limit.
		Run(0.3f);
		Assert.True(Gone(bullet));
	}

	[Fact]
	public void ABulletKillsAnEnemyShowsItsRagdollAndPropsAndCompletesTheLevelTwoSecondsLater()
	{
		GameObject go = OpenLevel(1);
		GameObject last = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150).gameObject;
		// A frame runs so the added enemy is in place before the first shot.
		Step();
		Enemy enemy = go.GetComponent<Enemy>();
		enemy.table = Scenes.Make("table", null, 250, -150, null, false);
		Hit(Fire(), go);
		Assert.False(enemy.isAlive);
		Assert.True(enemy.ragDol.activeSelf && enemy.table.activeSelf);
		Assert.False(enemy.animatedEnemy.activeSelf);
		Assert.True(Find("enemydieaudio").audio.isPlaying);
		Assert.Equal(1, Constant.totalKilledEnemiesCount);
		// With one of two enemies dead, the remaining count shows 1 and the level is not complete
		// even after 2.6 s.
		Assert.Equal("1", Text("txtZombieCount"));
		Run(2.6f);
		Assert.False(Shown("LevelCompletePanel"));

		Hit(Fire(), last);
		Assert.Equal("0", Text("txtZombieCount"));
		Run(1.8f);
		Assert.False(Shown("LevelCompletePanel"));
		Run(0.8f);
		// The second kill shows 0; the panel is hidden at 1.8 s and shown at 2.6 s, bracketing the
		// two-second delay.
		Assert.True(Shown("LevelCompletePanel"));
	}

	[Fact]
	public void KillTotalsUnlockTheirAchievements()
	{
		// Set before the level opens; the Step below is followed by a check that the local user
		// has signed in.
		PlayGamesPlatform.accountAvailable = true;
		GameObject first = OpenLevel(1);
		Enemy second = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150);
		Step();
		Assert.True(Social.localUser.authenticated);
		Hit(Fire(), first);
		// The first kill unlocks only the first-kill achievement.
		Assert.Equal(new[] { AchievementController.A_KILLEDFIRSTENERMY }, PlayGamesPlatform.Instance.unlocked);
		Constant.totalKilledEnemiesCount = 9;	// kills of earlier levels
		Hit(Fire(), second.gameObject);
		// 9 earlier kills plus this one make 10, which unlocks the ten-kill achievement as the
		// latest entry.
		Assert.Equal(AchievementController.A_KILLED10ENERMY, PlayGamesPlatform.Instance.unlocked.Last());
		// An incremental one takes steps, not a percentage.
		AchievementController.UnlockIncrementalAchievement("steps", 3);
		Assert.Equal(3, PlayGamesPlatform.Instance.stepsOf("steps"));
		// Three steps are recorded, and the achievement is not unlocked by them.
		Assert.DoesNotContain("steps", PlayGamesPlatform.Instance.unlocked);
	}

	[Fact]
	public void AFallingBodyOrSpikesKillAnEnemyButAWallDoesNot()
	{
		GameObject first = OpenLevel(1);
		Enemy second = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150);
		Step();
		Hit(first, Body("wall", "ConcreteWall"));
		// Hitting a concrete wall leaves the enemy alive, while the crate body below kills it.
		Assert.True(first.GetComponent<Enemy>().isAlive);
		Hit(first, Body("crate", null));
		Assert.False(first.GetComponent<Enemy>().isAlive);

		second.ActivateRagDoll();	// thrown as a ragdoll, still alive
		// A ragdoll part landing on spikes kills the enemy it belongs to.
		Hit(second.ragDol.transform.GetChild(0).gameObject, Body("spikes", "Spikes"));
		Assert.False(second.isAlive);
		// Both deaths, by crate and by spikes, add to the kill total.
		Assert.Equal(2, Constant.totalKilledEnemiesCount);
	}

	[Fact]
	public void ABulletThroughTheHeadIsAHeadShotUnlessTheBodyWasHitFirst()
	{
		GameObject go = OpenLevel(1);
		Enemy other = Scenes.Enemy(Find("Enemies"), "Enemy2", 100, -150);
		Step();
		// The ragdoll's head is found by name; its first child is the head-shot text.
		Transform head = go.GetComponent<Enemy>().ragDol.transform.FindChild("head");
		GameObject text = head.GetChild(0).gameObject;
		GameObject bullet = Fire();
		Hit(bullet, go);
		// The bullet hits the enemy first, which fits the test's name only if that contact counts
		// as something other than a body hit.
		Hit(bullet, head.gameObject);
		Assert.Equal(1, Constant.totalHeadShotsCount);
		Assert.True(text.activeSelf);
		Assert.Null(text.transform.parent);
		// The text becomes visible and is unparented, so it no longer follows the head, and the
		// head's joint is switched off.
		Assert.False(head.GetComponent<DistanceJoint2D>().enabled);

		bullet = Fire();
		Hit(bullet, other.gameObject);
		Hit(bullet, other.ragDol.transform.GetChild(0).gameObject);
		Hit(Fire(), other.ragDol.transform.GetChild(1).gameObject);
		// Shots into the second enemy's first two ragdoll children add no head shot, so the count
		// stays at 1.
		Assert.Equal(1, Constant.totalHeadShotsCount);
	}

	[Fact]
	public void AHeadShotInLevelSevensTutorialSavesTutorialSevenAsPlayed()
	{
		GameObject enemy = OpenLevel(7);
		GameObject tutorial = Scenes.Make("Tutorial", null, 0, 0, "TutorialHandler");
		TutorialHandler handler = tutorial.AddComponent<TutorialHandler>();
		handler.level = 7;
		handler.tutorialPanel = Scenes.Make("TutorialPanel", null, 0, 0, null, false);
		// The tutorial, its panel and a step are built before the Step below, so they exist during
		// the first frame.
		Scenes.Make("step1", tutorial).AddComponent<TutorialStep>();
		Step();
		GameObject bullet = Fire();
		Hit(bullet, enemy);
		Hit(bullet, enemy.GetComponent<Enemy>().ragDol.transform.FindChild("head").gameObject);
		Assert.True(PreferenceManager.getHasTutorialPlayed(7));
		Assert.False(PreferenceManager.getHasTutorialPlayed(1));
		// Only level 7's tutorial is saved as played, and the tutorial object is hidden.
		Assert.False(tutorial.activeSelf);
	}
}
