/*
 * Checks the movement scripts: patrols that react to a shot, a boss that runs a wider path once a
 * door opens or rides a lift, and the move, tank and scale handlers with their timing and end
 * callbacks. It also covers a zombie's random moves, a point-to-point walker, a spider, a fish and
 * a bobber. MotionKit builds the first level with extra objects and holds the helpers the other
 * tests share, and positions are checked after set runs of time.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Helpers shared by MotionTests, MechanicsTests and DecorTests.
public static class MotionKit
{
	// "lvl1" with extra objects built into it, as the scene file would hold them.
	public static void Level(Action<GameObject> extra)
	{
		// The loader adds the extra objects right after any level scene loads, before its first
		// frame, so their scripts start together with the rest of the scene.
		Host.sceneLoader = name => { Scenes.Load(name); if (name.StartsWith("lvl")) extra(GameObject.Find("Enemies")); };
		Host.LoadScene("Splash");
		Host.Step(1f / 30f);
		Host.LoadScene("lvl1");
		Host.Step(1f / 30f);
	}

	public static tk2dSpriteAnimator Anim(GameObject go, params string[] names)
	{
		List<tk2dSpriteAnimationClip> clips = new List<tk2dSpriteAnimationClip>();
		foreach (string name in names)
		{
			tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
			clip.name = name;
			// Each clip gets two empty frames, so it can play and report its name.
			clip.frames = new[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() };
			clips.Add(clip);
		}
		return Scenes.Animator(go, clips.ToArray());
	}

	// A plain object of the given tag that a contact can report, e.g. a bullet.
	public static GameObject Body(string tag, float x = 0, float y = 0)
	{
		GameObject go = Scenes.Make(tag + "Body", null, x, y, tag);
		go.AddComponent<BoxCollider2D>();
		return go;
	}

	public static MoveAnimationHandler Mover(MoveAnimationHandler.AnimationType type, Vector3 movVector, float totalTime)
	{
		MoveAnimationHandler mover = Scenes.Make("mover").AddComponent<MoveAnimationHandler>();
		// The object list starts empty; the ScaleTo test shows the handler's own transform is then
		// what changes.
		mover.gameObjsToMov = new GameObject[0];
		mover.animType = type;
		mover.movVector = movVector;
		mover.totalTime = totalTime;
		return mover;
	}

	public static float X(string name) { return GameObject.Find(name).transform.position.x; }
}

public class MoveEndReceiver : MonoBehaviour
{
	/// <summary>
	/// Counts the Arrived messages a move handler sends when it finishes.
	/// </summary>
	public int calls;
	void Arrived() { calls++; }
}

public class MotionTests : GameTest
{
	/// <summary>
	/// Adds a patrol with a 1 s time, a 100-unit moving offset and the timer animation on.
	/// </summary>
	static AnimationController Patrol(Enemy enemy)
	{
		AnimationController patrol = enemy.gameObject.AddComponent<AnimationController>();
		patrol.enemy = enemy.gameObject;
		patrol.time = 1;
		patrol.movingOffset = 100;
		patrol.isShowingTimerAnimation = true;
		return patrol;
	}

	[Fact]
	public void FirstShotAlertsThePatrolAndALivingEnemyWalksOffToFail()
	{
		MotionKit.Level(enemies => { Patrol(Find("Enemy1").GetComponent<Enemy>()); Patrol(Scenes.Enemy(enemies, "Enemy2", 100, -150)); });
		// Building a patrol with the timer animation sets the static flag.
		Assert.True(Constant.isShowingTimerAnim);
		Run(1.3f);
		Transform puppet = Find("Enemy1").transform.FindChild("t1");
		// By 1.3 s the first enemy has turned, with its puppet flipped and mirrored.
		Assert.True(puppet.localScale.x < 0 && puppet.GetComponent<Puppet2D_GlobalControl>().flip);
		Assert.InRange(MotionKit.X("Enemy1"), 330, 350);

		Tap(Find("btnFire"));
		float x1 = MotionKit.X("Enemy1"), x2 = MotionKit.X("Enemy2");
		Run(1);
		// After the fire tap the patrol stops where it is and shows its standing pose with
		// exclamation marks.
		Assert.Equal(x1, MotionKit.X("Enemy1"));
		Assert.True(puppet.FindChild("standing_enemy").gameObject.activeSelf && puppet.FindChild("exclamination_marks").gameObject.activeSelf);
		Host.Contact(Find("Enemy2"), MotionKit.Body("Bullet"), Vector2.zero);
		Run(4.5f);
		// With the second enemy shot, the living first enemy walks off 110 further and the level
		// fails, while the dead one stays put.
		Assert.Equal(x1 + 110, MotionKit.X("Enemy1"), 1f);
		Assert.Equal(x2, MotionKit.X("Enemy2"));
		Assert.True(Find("HUD").transform.FindChild("LevelFailPanel").gameObject.activeSelf);
	}

	[Fact]
	public void ShotWithoutTheTimerAnimationLeavesThePatrolWalking()
	{
		MotionKit.Level(enemies => Patrol(Find("Enemy1").GetComponent<Enemy>()).isShowingTimerAnimation = false);
		Tap(Find("btnFire"));
		float x = MotionKit.X("Enemy1");
		Run(0.3f);
		// Without the timer animation the fire tap does not stop the patrol: 0.3 s at 100 per
		// second adds 30.
		Assert.Equal(x + 30, MotionKit.X("Enemy1"), 1f);
		Assert.False(Constant.isGreenStickManDead || Find("t1").transform.FindChild("standing_enemy").gameObject.activeSelf);
	}

	[Fact]
	public void BossRunsWiderOnceTheDoorIsOpen()
	{
		GameObject door = null;
		MotionKit.Level(enemies =>
		{
			RunAnimController run = Find("Enemy1").AddComponent<RunAnimController>();
			run.enemy = Find("Enemy1");
			run.anim = MotionKit.Anim(run.enemy, "BossWalking");
			run.ButtonAndDoor = Scenes.Make("ButtonAndDoor");
			door = Scenes.Make("door", run.ButtonAndDoor);
			door.AddComponent<MoveAbleSlide>().position = new Vector3(100, 0, 0);
		});
		// It turns at each end of its run.
		Puppet2D_GlobalControl facing = Find("t1").GetComponent<Puppet2D_GlobalControl>();
		// The first turn comes at x 650, with the BossWalking clip playing.
		RunUntil(() => facing.flip, 4.1f);
		Assert.Equal(650, MotionKit.X("Enemy1"), 1f);
		Assert.Equal("BossWalking", Find("Enemy1").GetComponent<tk2dSpriteAnimator>().CurrentClip.name);
		Run(2);
		// Putting the door at its slide position counts as open, which widens the run.
		door.transform.localPosition = new Vector3(100, 0, 0);
		// Back to 250, then 600 further left; the next run to the right is 1000 long.
		RunUntil(() => !facing.flip, 6.1f);
		Assert.Equal(-350, MotionKit.X("Enemy1"), 1f);
		RunUntil(() => facing.flip, 8.1f);
		Assert.Equal(650, MotionKit.X("Enemy1"), 1f);
	}

	static BossLiftAnimController BossOnLift(BossLiftAnimController.AnimationType type, float moveY)
	{
		BossLiftAnimController lift = null;
		MotionKit.Level(enemies =>
		{
			GameObject boss = Find("Enemy1");
			Scenes.Make("dummy", boss, 0, 0, null, false);
			Scenes.Make("Global_CTRL", boss);
			Scenes.Make("Lift", boss, 0, -20).AddComponent<BoxCollider2D>();
			// The boss's own collider is off while it rides the lift.
			boss.GetComponent<BoxCollider2D>().enabled = false;
			lift = boss.AddComponent<BossLiftAnimController>();
			lift.enemy = boss;
			lift.gameObjsToMov = new[] { boss };
			lift.animType = type;
			lift.considerY = BossLiftAnimController.ConsiderY.Yes;
			lift.movVector = new Vector3(0, moveY, 0);
			lift.timeToMove = 1;
			lift.time = 1;
		});
		return lift;
	}

	[Fact]
	public void BossRidesTheLiftThenWalksOffAndFailsTheLevel()
	{
		Transform boss = BossOnLift(BossLiftAnimController.AnimationType.MoveTo, 0.25f).transform;
		Assert.True(boss.FindChild("dummy").gameObject.activeSelf && !boss.FindChild("Global_CTRL").gameObject.activeSelf);
		Run(1.2f);
		// The lift raises the boss to y 120 within 1.2 s. The lift is then unparented with its
		// collider off, and the boss's collider is back on.
		Assert.Equal(120, boss.position.y, 1f);
		Assert.Null(Find("Lift").transform.parent);
		Assert.True(boss.GetComponent<BoxCollider2D>().enabled && !Find("Lift").GetComponent<BoxCollider2D>().enabled);
		Run(0.5f);
		// Half a second later the real rig replaces the dummy.
		Assert.True(Find("Global_CTRL").activeSelf && !boss.FindChild("dummy").gameObject.activeSelf);
		Run(2.2f);
		// The boss then walks to x 650 and the level fails.
		Assert.Equal(650, boss.position.x, 1f);
		Assert.True(Find("HUD").transform.FindChild("LevelFailPanel").gameObject.activeSelf);
	}

	// The end callback follows every StartMoveAnimation once all of its objects have arrived.
	[Fact]
	public void MoveEndCallbackFiresOncePerStartAfterAllObjectsArrive()
	{
		GameObject a = Scenes.Make("a"), b = Scenes.Make("b", null, 0, 50);
		MoveEndReceiver receiver = Scenes.Make("receiver").AddComponent<MoveEndReceiver>();
		MoveAnimationHandler mover = MotionKit.Mover(MoveAnimationHandler.AnimationType.MoveBy, new Vector3(0.1f, 0, 0), 3);
		mover.gameObjsToMov = new[] { a, b };
		mover.considerX = MoveAnimationHandler.ConsiderX.Yes;
		mover.movEndGameObj = receiver.gameObject;
		mover.movEndFunction = "Arrived";
		Run(0.9f);
		// Neither object has arrived at 0.9 s. By 1.2 s both have, the callback has run once, and
		// b has moved 80 along x.
		Assert.Equal(0, receiver.calls);
		Run(0.3f);
		Assert.Equal(1, receiver.calls);
		Assert.Equal(80, b.transform.position.x, 1f);
		// A second start moves a on to 160 and calls back once more.
		mover.StartMoveAnimation();
		Run(1.2f);
		Assert.Equal(2, receiver.calls);
		Assert.Equal(160, a.transform.position.x, 1f);
	}

	static HeroTankAnimHandler Tank(HeroTankAnimHandler.AnimationType type, params GameObject[] objects)
	{
		HeroTankAnimHandler tank = Scenes.Make("tank").AddComponent<HeroTankAnimHandler>();
		tank.gameObjsToMov = objects;
		tank.animType = type;
		tank.considerY = HeroTankAnimHandler.ConsiderY.Yes;
		tank.movVector = new Vector3(0, 0.25f, 0);
		tank.totalTime = 5;
		tank.timeToWait = 1;
		return tank;
	}

	[Fact]
	public void TankRisesComesDownAndRisesAgain()
	{
		HeroTankAnimHandler tank = Tank(HeroTankAnimHandler.AnimationType.MoveTo);
		Run(3.2f);
		// MoveTo 0.25 up takes the tank to y 120 within 3.2 s, down to -120 two seconds later, and
		// up again by 11.2 s.
		Assert.Equal(120, tank.transform.position.y, 1f);
		Run(2);
		Assert.Equal(-120, tank.transform.position.y, 1f);
		Run(6);
		Assert.Equal(120, tank.transform.position.y, 1f);
	}

	[Fact]
	public void TankHandlerTakesEveryListedObjectUpAndBackRoundAfterRound()
	{
		GameObject a = Scenes.Make("a"), b = Scenes.Make("b", null, 50, 0);
		HeroTankAnimHandler tank = Tank(HeroTankAnimHandler.AnimationType.MoveTo, a, b);
		Run(3.2f);
		Assert.True(a.transform.position.y > 119 && b.transform.position.y > 119);
		Run(2);
		Assert.True(a.transform.position.y < -119 && b.transform.position.y < -119);
		// With objects listed, the handler moves them and leaves its own transform at 0.
		Assert.Equal(0, tank.transform.position.y);
		// Rounds start every 8 s; the fifth still rises.
		Run(30);
		Assert.True(a.transform.position.y > 119 && b.transform.position.y > 119);
	}

	[Fact]
	public void ScaleToAnimationsEndAtTheGivenScale()
	{
		Transform boss = BossOnLift(BossLiftAnimController.AnimationType.ScaleTo, 0.005f).transform;
		GameObject grown = Scenes.Make("grown");
		Tank(HeroTankAnimHandler.AnimationType.ScaleTo, grown).movVector = new Vector3(0, 0.005f, 0);
		MoveAnimationHandler mover = MotionKit.Mover(MoveAnimationHandler.AnimationType.ScaleTo, new Vector3(0, 0.005f, 0), 3);
		mover.considerY = MoveAnimationHandler.ConsiderY.Yes;
		Run(3.5f);
		// Each of the three ScaleTo handlers ends at a y scale of 2.4 for a movVector of 0.005.
		Assert.Equal(2.4f, grown.transform.localScale.y, 0.01f);
		Assert.Equal(2.4f, mover.transform.localScale.y, 0.01f);
		Assert.Equal(2.4f, boss.localScale.y, 0.01f);
	}

	[Fact]
	public void ZombiePicksARandomMoveEveryTwoSecondsUntilDead()
	{
		tk2dSpriteAnimator anim = null;
		MotionKit.Level(enemies =>
		{
			ZombieAnimController zombie = Find("Enemy1").AddComponent<ZombieAnimController>();
			zombie.enemyObj = zombie.GetComponent<Enemy>();
			zombie.zombieId = 2;
			anim = zombie.spriteAnims = MotionKit.Anim(zombie.gameObject, "z2Move1", "z2Move2", "z2Move3", "z2Move4", "dead");
		});
		HashSet<string> seen = new HashSet<string>();
		// Twelve samples taken 2 s apart must include at least three of the four moves and nothing
		// else.
		for (int i = 0; i < 12; i++) { seen.Add(anim.CurrentClip.name); Run(2); }
		Assert.Subset(new HashSet<string> { "z2Move1", "z2Move2", "z2Move3", "z2Move4" }, seen);
		Assert.True(seen.Count >= 3);
		Host.Contact(Find("Enemy1"), MotionKit.Body("Bullet"), Vector2.zero);
		anim.Play("dead");
		// Once dead, the zombie keeps its dead clip.
		Run(4.5f);
		Assert.Equal("dead", anim.CurrentClip.name);
	}

	[Fact]
	public void WalkerGoesFromPointToPointAndLoops()
	{
		GameObject route = Scenes.Make("route");
		Scenes.Make("p0", route);
		Scenes.Make("p1", route, 100, 0);
		Scenes.Make("p2", route, 100, 100);
		RandomMovement walker = Scenes.Make("walker").AddComponent<RandomMovement>();
		walker.source = route;
		walker.time = 1;
		walker.delay = 0.5f;
		walker.loop = true;
		// Each leg takes 1.5 s including the delay: p1 by 1.75 s, p2 by 3.25 s, and back at p0 by
		// 4.75 s because loop is set.
		Run(1.75f);
		Assert.Equal(new Vector3(100, 0, 0), walker.transform.position);
		Run(1.5f);
		Assert.Equal(new Vector3(100, 100, 0), walker.transform.position);
		Run(1.5f);
		Assert.Equal(Vector3.zero, walker.transform.position);
	}

	[Fact]
	public void SpiderRespawnsAndFishSwimAndBob()
	{
		GameObject start = Scenes.Make("start"), end = Scenes.Make("end", null, 50, 0);
		SpiderMovementScript spider = Scenes.Make("spider", null, 10, 10).AddComponent<SpiderMovementScript>();
		spider.startPos = start.transform;
		spider.endPos = end.transform;
		spider.movingTimeIntial = 1;
		Fish fish = Scenes.Make("fish").AddComponent<Fish>();
		fish.target = Scenes.Make("target", null, 100, 50);
		Transform bobber = Scenes.Make("bobber", null, 0, 10).AddComponent<FishMovement>().transform;

		Run(0.5f);
		// Halfway through its 1 s, the spider is about halfway from x 10 to the end at 50.
		Assert.Equal(30, spider.transform.position.x, 2f);
		// After reaching the end it reappears just below and to the left of the start.
		RunUntil(() => spider.transform.position.x < 0, 1);
		Assert.InRange(spider.transform.position.y, -5, -0.1f);
		Assert.InRange(spider.transform.position.x, -5, -0.1f);
		float low = 10, high = 10;
		for (int i = 0; i < 300; i++)
		{
			Step();
			low = Math.Min(low, bobber.position.y);
			high = Math.Max(high, bobber.position.y);
		}
		// After 300 frames the fish sits at about its target (100, 50), and the bobber has swung
		// 0.5 to 0.8 below and above its start at 10.
		Assert.Equal(101, fish.transform.position.x, 1f);
		Assert.InRange(fish.transform.position.y, 49, 51);
		Assert.InRange(low, 9.2f, 9.5f);
		Assert.InRange(high, 10.5f, 10.8f);
	}
}
