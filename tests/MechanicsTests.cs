/*
 * Checks scripted level mechanics one at a time. These are a gangster's countdown ending in a
 * missile steered at a target, a tank turret that aims at touches and fires from a small pool, and
 * a tutorial trigger that slides a platform. The rest are rope cutting, a lever that moves a
 * platform and a mirror that breaks once. Most objects are built by hand, and contacts come from
 * MotionKit.Body objects carrying the needed tag.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MechanicsTests : GameTest
{
	/// <summary>
	/// Builds a gangster enemy at (-100, 100) with a fire position 30 above it and a "fire" clip on
	/// its puppet. It gets a countdown of timeLeft seconds shown in its own text and the level's
	/// first enemy as its target. Returns the countdown text.
	/// </summary>
	static TextMesh Gangster(GameObject enemies, string name, float timeLeft)
	{
		Enemy gangster = Scenes.Enemy(enemies, name, -100, 100);
		Scenes.Make("FirePosition", gangster.gameObject, 0, 30);
		MotionKit.Anim(gangster.transform.FindChild("t1").gameObject, "fire");
		FireGangsterScript fire = gangster.gameObject.AddComponent<FireGangsterScript>();
		fire.timeLeft = timeLeft;
		fire.timeLeftText = Scenes.Text<TextMesh>(name + "Time", gangster.gameObject);
		fire.pausePanel = GameObject.Find("HUD").transform.FindChild("PausePanel").gameObject;
		fire.TargetEnemy = GameObject.Find("Enemy1");
		return fire.timeLeftText;
	}

	[Fact]
	public void GangsterCountsDownThenAPooledMissileSteersAtTheTarget()
	{
		TextMesh text = null;
		MotionKit.Level(enemies => { text = Gangster(enemies, "Gangster", 3); Gangster(enemies, "Quick", 1); });
		Run(1.05f);
		// 3 s less the 1.05 s run leaves 2 shown.
		Assert.Equal("2", text.text);
		// Shot while it takes aim: its strike never comes.
		Host.Contact(Find("Quick"), MotionKit.Body("Bullet"), Vector2.zero);
		Run(2);
		Assert.Equal("0", text.text);
		// At zero the fire clip plays, but the missile is not out yet.
		Assert.True(Find("Gangster").transform.FindChild("t1").GetComponent<tk2dSpriteAnimator>().Playing);
		Assert.Null(Find("Missile(Clone)"));
		Run(1.6f);
		GameObject missile = Find("Missile(Clone)");
		Assert.True(missile.audio.isPlaying);
		// The missile starts at the fire position, (-100, 100) plus 30 in y.
		Assert.Equal(new Vector3(-100, 130, 0), missile.transform.position);
		// Pushed toward the target's puppet at (250, -150).
		Vector2 v = missile.rigidbody2D.velocity;
		Assert.True(v.x > 100);
		// From (-100, 130) to (250, -150) is 350 across and 280 down, a slope of -0.8.
		Assert.Equal(-0.8f, v.y / v.x, 0.01f);
		Object.Destroy(Find("Enemy1"));
		// Losing the target takes the missile out of play within two frames.
		Step(2);
		Assert.False(missile.activeSelf);
	}

	[Fact]
	public void EndedLevelStopsTheCountdownAndADeadGangsterHidesIt()
	{
		TextMesh alive = null, dead = null;
		MotionKit.Level(enemies => { alive = Gangster(enemies, "G1", 3); dead = Gangster(enemies, "G2", 3); });
		Host.Contact(Find("G2"), MotionKit.Body("Bullet"), Vector2.zero);
		Run(1.05f);
		Assert.Equal("2", alive.text);
		// The dead gangster's countdown text is hidden at once.
		Assert.False(dead.gameObject.activeSelf);
		Find("HUD").GetComponent<HUDScript>().showLevelFailPanel();
		Run(5);
		// After the fail panel the live countdown stays at 2 and no missile comes.
		Assert.Equal("2", alive.text);
		Assert.Null(Find("Missile(Clone)"));
	}

	[Fact]
	public void TankTurnsToATouchAndFiresPooledBulletsUpToItsMax()
	{
		HeroTankScript tank = null;
		MotionKit.Level(enemies =>
		{
			tank = Scenes.Make("tank").AddComponent<HeroTankScript>();
			Scenes.Make("muzzle", tank.gameObject, 50, 0);
			tank.cam = Find("Main Camera").GetComponent<Camera>();
			tank.maxBullets = 2;
			tank.BULLETSPEED = 10;
			tank.BulletPrefab = Scenes.BulletPrefab("TankShot");
		});
		Host.Touch(new Vector3(500, 340, 0), true);
		Step();
		// The touch at (500, 340) turns the turret to 45°.
		Assert.Equal(45, tank.transform.eulerAngles.z, 0.1f);
		// A held press fires once; a third press finds no bullets left.
		System.Func<Bullet[]> shots = () => Object.FindObjectsOfType<Bullet>().Where(b => b.name == "TankShot(Clone)").ToArray();
		Host.Touch(Scenes.ScreenPoint(Find("btnFire")), true);
		// Holding the press over three frames still fires only once.
		Step(3);
		Assert.Single(shots());
		Host.Touch(Vector3.zero, false);
		Step();
		Tap(Find("btnFire"));
		// The first tap fires the second bullet. The second tap finds the maximum of 2 reached and
		// fires nothing.
		Tap(Find("btnFire"));
		Assert.Equal(2, shots().Length);
		// BULLETSPEED 10 along 45° gives 10 × cos 45° ≈ 7.07 on each axis.
		Assert.Equal(new Vector3(7.07f, 7.07f, 0), (Vector3)shots()[0].rigidbody2D.velocity, new VectorClose());
	}

	[Fact]
	public void ButtonHitOpensTheSlideAndAdvancesTheTutorialOnce()
	{
		GameObject tutorial = Scenes.Make("Tutorial", null, 0, 0, "TutorialHandler");
		GameObject step2 = Scenes.Make("step2", tutorial, 0, 0, null, false);
		step2.AddComponent<TutorialStep>();
		GameObject step1 = Scenes.Make("step1", tutorial);
		step1.AddComponent<TutorialStep>().nextStep = step2;
		TutorialHandler handler = tutorial.AddComponent<TutorialHandler>();
		handler.level = 1;
		handler.tutorialPanel = Scenes.Make("panel", null, 0, 0, null, false);
		GameObject slide = Scenes.Make("slide", null, 0, 100);
		slide.AddComponent<MoveAbleSlide>().position = new Vector3(200, 100, 0);
		GameObject button = Scenes.Make("button", null, 50, 0);
		button.AddComponent<BoxCollider2D>();
		SlidesTrigger trigger = button.AddComponent<SlidesTrigger>();
		trigger.moveAbleSlidesList = new[] { slide.GetComponent<MoveAbleSlide>() };
		trigger.tutorialStep = 1;
		Step();
		// Tutorial 1 has not been played, so its panel opens on the first frame.
		Assert.True(handler.tutorialPanel.activeSelf);

		Host.Contact(button, MotionKit.Body("Bullet"), Vector2.zero);
		// The bullet on the trigger moves the tutorial from step 1 to step 2 and marks only
		// tutorial 1 as played.
		Assert.True(!step1.activeSelf && step2.activeSelf);
		Assert.True(PreferenceManager.getHasTutorialPlayed(1) && !PreferenceManager.getHasTutorialPlayed(2));
		// The collider is turned off so the trigger fires only once.
		Assert.False(button.collider2D.enabled);
		Run(0.9f);
		// 0.9 s later the button has moved 1 unit left and the slide has not started. By 3.1 s the
		// slide is at its set position.
		Assert.Equal(49, button.transform.position.x, 0.01f);
		Assert.Equal(0, slide.transform.position.x);
		Run(2.2f);
		Assert.Equal(new Vector3(200, 100, 0), slide.transform.position);
		// The last step closes the tutorial.
		handler.moveNext(2);
		Assert.False(tutorial.activeSelf);

		// A played tutorial stays closed; another level's opens.
		TutorialHandler again = Scenes.Make("again").AddComponent<TutorialHandler>();
		again.level = 1;
		again.tutorialPanel = Scenes.Make("panel1", null, 0, 0, null, false);
		TutorialHandler other = Scenes.Make("other").AddComponent<TutorialHandler>();
		other.level = 2;
		other.tutorialPanel = Scenes.Make("panel2", null, 0, 0, null, false);
		Step();
		// Level 1 is now recorded as played, so a new handler for it stays closed while the
		// handler for level 2 opens.
		Assert.False(again.tutorialPanel.activeSelf);
		Assert.True(other.tutorialPanel.activeSelf);
	}

	[Fact]
	public void BulletCutsTheRope()
	{
		GameObject rope = Scenes.Make("rope");
		GameObject[] nodes = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			nodes[i] = Scenes.Make("node" + i, rope, 0, -10 * i, "Rope");
			nodes[i].AddComponent<BoxCollider2D>();
			nodes[i].AddComponent<RopeNode>();
		}
		GameObject crate = Scenes.Make("crate", rope, 0, -40);
		crate.AddComponent<BoxCollider2D>();
		// A contact from an untagged body leaves the rope whole.
		Host.Contact(nodes[1], MotionKit.Body("Untagged"), Vector2.zero);
		Assert.True(nodes[1].activeSelf && nodes[0].collider2D.enabled);
		// A bullet hides the hit node and turns off the colliders of the other nodes tagged
		// "Rope". The crate has no tag and keeps its collider.
		Host.Contact(nodes[1], MotionKit.Body("Bullet"), Vector2.zero);
		Assert.False(nodes[1].activeSelf);
		Assert.False(nodes[0].collider2D.enabled || nodes[2].collider2D.enabled);
		Assert.True(crate.collider2D.enabled);
	}

	[Fact]
	public void LeverHitSwapsItsSpriteAndThePlatformBobs()
	{
		GameObject lever = Scenes.Make("lever");
		tk2dSprite sprite = lever.AddComponent<tk2dSprite>();
		lever.AddComponent<BoxCollider2D>();
		lever.AddComponent<OnCollisionWithLever>();
		LevelObjectRotation platform = Scenes.Make("platform", null, 0, 10).AddComponent<LevelObjectRotation>();
		platform.intensity = 10;
		// Before the lever is hit the platform stays at y 10 and the sprite name is unset.
		Run(1);
		Assert.Equal(10, platform.transform.position.y);
		Assert.Null(sprite.spriteName);

		Host.Contact(lever, MotionKit.Body("Bullet"), Vector2.zero);
		Run(1);
		Assert.Equal("prop_13", sprite.spriteName);
		// One second after the hit the sprite is "prop_13" and the platform is about 50 higher.
		Assert.Equal(60, platform.transform.position.y, 2f);
		float top = 0;
		for (int i = 0; i < 30; i++) { Step(); top = System.Math.Max(top, platform.transform.position.y); }
		// Up to 67 above where it started, then down again.
		Assert.InRange(top, 77, 79);
		Assert.InRange(platform.transform.position.y, 40, 60);
	}

	[Fact]
	public void MirrorBreaksOnTheFirstHitOnly()
	{
		GameObject mirror = Scenes.Make("mirror");
		mirror.AddComponent<BoxCollider2D>();
		AudioSource sound = mirror.AddComponent<AudioSource>();
		MirrorScript script = mirror.AddComponent<MirrorScript>();
		script.Glass = Scenes.Make("glass", mirror);
		GameObject particles = script.particles = Scenes.Make("particles", null, 0, 0, null, false);
		ParticleEmitter emitter = particles.AddComponent<ParticleEmitter>();
		emitter.emit = true;
		GameObject shot = MotionKit.Body("Bullet");

		// The particles move to the contact point, and the sound plays.
		Host.Contact(mirror, shot, new Vector2(5, 7));
		Assert.True(sound.isPlaying);
		Assert.Equal(new Vector3(5, 7, 0), particles.transform.position);
		Run(0.35f);
		Assert.True(particles.activeSelf && !script.Glass.activeSelf);
		Assert.Equal(1, emitter.emitted);
		sound.Stop();
		Host.Contact(mirror, shot, Vector2.zero);
		Assert.False(sound.isPlaying);
		Run(1.7f);
		// The second contact played nothing. After 1.7 s more the particles are hidden and
		// emission is off, still with a single burst.
		Assert.False(particles.activeSelf || emitter.emit);
		Assert.Equal(1, emitter.emitted);
	}
}

/// <summary>
/// Treats vectors as equal when they are within 0.01 of each other.
/// </summary>
public class VectorClose : System.Collections.Generic.IEqualityComparer<Vector3>
{
	public bool Equals(Vector3 a, Vector3 b) { return Vector3.Distance(a, b) < 0.01f; }
	/// <summary>
	/// Every vector hashes alike so that Equals alone decides; near-equal vectors could otherwise
	/// hash differently.
	/// </summary>
	public int GetHashCode(Vector3 v) { return 0; }
}
