/*
 * Checks the level hazards on the first level. Bullets, spikes and a thrown living enemy kill
 * civilians and fail the level. A bubble shot lifts a civilian or an object onto a rising balloon,
 * and a waterfall removes civilians. Barrels and grenades blow after their delays, and popping a
 * balloon drops what it carried back into physics. Scenes are built with the PlayTest helpers,
 * contacts are delivered with Hit, and time is run so delayed effects can land.
 */
using UnityEngine;
using Xunit;

public class HazardTests : PlayTest
{
	[Fact]
	public void BulletsSpikesAndLivingEnemiesKillCiviliansAndFailTheLevel()
	{
		Enemy enemy = OpenLevel(1).GetComponent<Enemy>();
		Civilian shot = Civilian("shot", -100), spiked = Civilian("spiked", 0), crushed = Civilian("crushed", 100);
		Step();
		Hit(Fire(), shot.gameObject);
		Hit(Body("spikes", "Spikes"), spiked.gameObject);
		// ActivateRagDoll throws the enemy without killing it. The first child of its ragdoll then
		// carries the hit onto the third civilian.
		enemy.ActivateRagDoll();	// thrown, still alive
		Hit(enemy.ragDol.transform.GetChild(0).gameObject, crushed.gameObject);
		Assert.False(shot.isAlive || spiked.isAlive || crushed.isAlive);
		Assert.True(shot.ragdoll.activeSelf && shot.Chair.activeSelf);
		// The fail panel appears only after a delay, which 1.1 s covers.
		Run(1.1f);
		Assert.True(Shown("LevelFailPanel"));
	}

	[Fact]
	public void ABubbleLiftsACivilianAwayOnARisingBalloonWithoutAFail()
	{
		OpenLevel(1);
		Civilian civilian = Civilian("civilian", 0);
		Step();
		Gun().gunType = Constant.Guns.BubbleGun;
		Hit(Fire("BaloonShot"), civilian.gameObject);
		// The bubble reparents the civilian under an object named "Balloon".
		Transform balloon = civilian.transform.parent;
		Assert.Equal("Balloon", balloon.name);
		Run(1.5f);
		// After 1.5 s the balloon is moving upward, the civilian still lives and the level has not
		// failed.
		Assert.True(balloon.rigidbody2D.velocity.y > 0);
		Assert.True(civilian.isAlive);
		Assert.False(Shown("LevelFailPanel"));
	}

	[Fact]
	public void AWaterfallSwallowsACivilian()
	{
		OpenLevel(1);
		// This one starts before the level has a water fall to show.
		Civilian early = Civilian("early", 100);
		Step();
		// The splash object is tagged "waterFall" and carries the audio source that must be
		// playing once a civilian goes under.
		GameObject splash = Scenes.Make("splash", null, 0, 0, "waterFall");
		splash.AddComponent<AudioSource>();
		Civilian civilian = Civilian("civilian", 0);
		Step();
		GameObject water = Body("water", "WaterFall", 0, -200);
		Hit(civilian.gameObject, water);
		Hit(early.gameObject, water);
		// 1.4 s after the contact the civilian is still there, and by 1.6 s it is gone, so its
		// removal falls between the two.
		Run(1.4f);
		Assert.True(civilian.gameObject.activeSelf);
		Run(0.2f);
		Assert.False(civilian.gameObject.activeSelf || early.gameObject.activeSelf);
		// The early civilian, built before the splash existed, must not have logged any error.
		Assert.Empty(Host.errors);
		Assert.True(splash.audio.isPlaying);
		Assert.False(Shown("LevelFailPanel"));
	}

	[Fact]
	public void AHitBarrelBlowsAfterItsDelayAndTheGrowingBlastKillsEnemiesAndFailsOnTheHero()
	{
		GameObject enemy = OpenLevel(1);
		GameObject barrel = Body("barrel", "Barrel", 0, -150);
		barrel.AddComponent<SpriteRenderer>();
		OilBarrel oil = barrel.AddComponent<OilBarrel>();
		// With a 0.5 s delay the blast is still off at 0.4 s and on at 0.6 s, and the barrel's
		// sprite is hidden once it blows.
		oil.delayBeforeExplode = 0.5f;
		GameObject blast = (oil.explosive = Blast(barrel)).gameObject;
		Hit(Fire(), barrel);
		Run(0.4f);
		Assert.False(blast.activeSelf);
		Run(0.2f);
		Assert.True(blast.activeSelf);
		Assert.False(barrel.GetComponent<SpriteRenderer>().enabled);
		Hit(blast, Find("Hero"));	// still shaking, not yet growing
		// 0.3 s after the first hero contact no fail is shown, so the early blast did not count
		// against the hero.
		Run(0.3f);
		Assert.False(Constant.isLevelFailedShown);
		Hit(blast, enemy);
		Assert.False(enemy.GetComponent<Enemy>().isAlive);
		// The kill is counted in the static total the level uses.
		Assert.Equal(1, Constant.totalKilledEnemiesCount);
		Hit(blast, Find("Hero"));
		Run(1.1f);
		Assert.True(Shown("LevelFailPanel"));
	}

	/// <summary>
	/// Builds a grenade that blows on its own after timer seconds, with a 0.3 s delay before the
	/// blast once it is triggered.
	/// </summary>
	static Gernade Grenade(string name, float timer)
	{
		GameObject go = Body(name, null);
		go.AddComponent<SpriteRenderer>();
		Gernade grenade = go.AddComponent<Gernade>();
		grenade.DefaultTimeToexplode = timer;
		grenade.delayBeforeExplode = 0.3f;
		grenade.explosive = Blast(go);
		return grenade;
	}

	[Fact]
	public void AGrenadeBlowsOnItsTimerOrSticksToTheHeroAndBlows()
	{
		OpenLevel(1);
		Gernade timed = Grenade("timed", 1f), sticky = Grenade("sticky", 5f);
		Step();
		// Touching the hero makes the sticky grenade a child of the hero and starts its 0.3 s
		// delay. The blast is off at 0.2 s and on at 0.4 s, long before the grenade's own 5 s
		// timer.
		Hit(sticky.gameObject, Find("Hero"));
		Run(0.2f);
		Assert.Equal("Hero", sticky.transform.parent.name);
		Assert.False(sticky.explosive.gameObject.activeSelf);
		Run(0.2f);
		Assert.True(sticky.explosive.gameObject.activeSelf);
		Assert.False(timed.explosive.gameObject.activeSelf);
		// By 1.1 s the 1 s timer has run out and the delay has passed.
		Run(0.7f);
		Assert.True(timed.explosive.gameObject.activeSelf);
	}

	[Fact]
	public void ABubbleOnAMovingWallTiesItToARisingBalloon()
	{
		OpenLevel(1);
		// A bubble hanging from a rope: holder { rope, anchor { bubble } }.
		GameObject holder = Scenes.Make("holder", null, 0, 100);
		GameObject rope = Scenes.Make("rope", holder, 0, 0, "Rope");
		GameObject anchor = Body("anchor", null, 0, 0, holder);
		anchor.AddComponent<DistanceJoint2D>();
		anchor.AddComponent<CircleCollider2D>();
		// The hanging bubble is a live copy of the balloon gun's bullet prefab.
		BubbleShotBullet bubble = Object.Instantiate(Gun().GetComponent<BaloonGun>().BulletPrefab, Vector3.zero, Quaternion.identity);
		bubble.gameObject.SetActive(true);
		bubble.transform.parent = anchor.transform;
		GameObject wall = Body("wall", "MovingWall", 0, 50);
		Step();
		// The contact cuts the bubble loose at once: the rope is hidden and the anchor's joint is
		// disabled.
		Hit(bubble.gameObject, wall);
		Assert.False(rope.activeSelf);
		Assert.False(anchor.GetComponent<DistanceJoint2D>().enabled);
		Run(1.1f);
		// After 1.1 s the wall is parented to the bubble's balloon, which is rising 0.5 s later.
		Assert.Equal(bubble.baloonShot.transform, wall.transform.parent);
		Run(0.5f);
		Assert.True(bubble.baloonShot.rigidbody2D.velocity.y > 0);
	}

	[Fact]
	public void ABulletOrSpikesPopTheBalloonAndReleaseWhatItHeld()
	{
		OpenLevel(1);
		Civilian civilian = Civilian("civilian", 0);
		GameObject crate = Body("crate", null, 100, -150);
		crate.AddComponent<PhysicsBody>().enableBaloonShot = true;
		Step();
		Gun().gunType = Constant.Guns.BubbleGun;
		GameObject bubble = Fire("BaloonShot");
		Hit(bubble, civilian.gameObject);
		// The crate accepts balloon shots through enableBaloonShot, so the second bubble lifts it
		// too.
		Hit(Fire("BaloonShot"), crate);
		GameObject crateBalloon = crate.transform.parent.gameObject;
		// The level's enemy hangs from a balloon of its own.
		GameObject holder = Scenes.Make("holder");
		GameObject enemyBalloon = Body("Balloon", null, 0, 100, holder);
		enemyBalloon.AddComponent<Ballon>();
		Enemy enemy = Find("Enemy1").GetComponent<Enemy>();
		enemy.transform.parent = enemyBalloon.transform;
		// The balloons need time to form before they can be popped.
		Run(1.1f);
		Gun().gunType = Constant.Guns.Pistol;
		// A pistol bullet pops the civilian's balloon, spikes pop the crate's and a second bullet
		// pops the enemy's.
		Hit(Fire(), civilian.transform.parent.gameObject);
		Hit(Body("spikes", "Spikes"), crateBalloon);
		Hit(Fire(), enemyBalloon);
		Step();
		// Each held body is unparented and gets its physics back, and the enemy falls as an
		// enabled ragdoll. The enemy balloon's holder, the civilian's bubble and the crate's
		// balloon are all destroyed.
		Assert.Null(enemy.transform.parent);
		Assert.True(enemy.ragDol.activeSelf && enemy.ragDol.transform.GetChild(0).collider2D.enabled);
		Assert.True(holder == null);
		Assert.Null(civilian.transform.parent);
		Assert.NotNull(civilian.rigidbody2D);
		Assert.Null(crate.transform.parent);
		Assert.NotNull(crate.rigidbody2D);
		Assert.True(crate.collider2D.enabled);
		Assert.True(bubble == null && crateBalloon == null);
	}

	[Fact]
	public void ABalloonCarrierDropsItsPhysicsAndTiesTheBodyToItsParent()
	{
		OpenLevel(1);
		GameObject parent = Body("parent", null, 0, 100);
		GameObject carrier = Body("carrier", null, 50, 100);
		ABC abc = carrier.AddComponent<ABC>();
		abc.parent = parent.transform;
		abc.baloonShot = Scenes.Make("balloon", null, 0, 0, null, false);
		Rigidbody2D body = Body("body", null, 50, 0).rigidbody2D;
		Step();
		// Attaching removes the carrier's rigidbody, disables its collider, moves it to its
		// parent's position and shows the balloon. The body is tied to the parent's rigidbody by a
		// DistanceJoint2D.
		abc.attachBaloon(body);
		Step();
		Assert.Null(carrier.rigidbody2D);
		Assert.False(carrier.collider2D.enabled);
		Assert.Equal(parent.transform.position, carrier.transform.position);
		Assert.True(abc.baloonShot.activeSelf);
		Assert.Equal(parent.rigidbody2D, body.GetComponent<DistanceJoint2D>().connectedBody);
	}
}
