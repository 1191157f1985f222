/*
 * Checks menu music, level tracks, jingles and the decorative motion scripts. Two styles are
 * mixed: some tests open a scene with Open and send its objects button messages by name, while the
 * rest build bare objects with Scenes.Make or MotionKit, attach the script under test, then
 * advance time with Step or Run and compare transforms, audio and texture offsets with expected
 * numbers. Sources builds the fourteen-source banks given to the jingle scripts as pianoSounds.
 */
using System;
using UnityEngine;
using Xunit;

public class DecorTests : GameTest
{
	static AudioSource[] Sources(string name)
	{
		GameObject holder = Scenes.Make(name);
		// Fourteen sources, children named by index; index 13 is the highest the jingle test
		// reads.
		AudioSource[] sources = new AudioSource[14];
		for (int i = 0; i < 14; i++) sources[i] = Scenes.Make(name + i, holder).AddComponent<AudioSource>();
		return sources;
	}

	[Fact]
	public void SoundButtonStopsAndRestartsTheBackgroundMusic()
	{
		Open("MainMenu");
		AudioSource music = Find("BGMusic").audio;
		Assert.True(music.isPlaying);
		Send("MainMenu", "ButtonSoundPresssed");
		// One press stops the music and clears the enabled flag; a second press restarts it; a
		// third leaves it off.
		Assert.False(music.isPlaying || Constant.isMusicEnabled);
		Send("MainMenu", "ButtonSoundPresssed");
		Assert.True(music.isPlaying);
		Send("MainMenu", "ButtonSoundPresssed");
		// The level select starts the music only while it is enabled.
		Send("MainMenu", "ButtonPlayPresssed");
		// The level menu's name and the music are checked after two frames.
		Step(2);
		Assert.Equal("LevelMenu", Application.loadedLevelName);
		Assert.False(music.isPlaying);
	}

	[Fact]
	public void LevelPlaysOneOfItsTracksAndARetryKeepsIt()
	{
		PreferenceManager.setFuelValue(1);
		Open("lvl1");
		// In a level the menu music is silent and one of the two level tracks plays.
		Assert.False(Find("BGMusic").audio.isPlaying);
		string track = Find("music1").audio.isPlaying ? "music1" : "music2";
		// Seeds 1 to 4 give four retries; each pass checks the track chosen when the level first
		// opened, the later passes after a retry.
		for (int seed = 1; seed < 5; seed++)
		{
			Assert.True(Find(track).audio.isPlaying);
			Assert.False(Find(track == "music1" ? "music2" : "music1").audio.isPlaying);
			// Fresh draws that a new start would follow.
			UnityEngine.Random.seed = seed;
			Send("HUD", "onRetryPressed");
			Step(2);
		}
	}

	[Fact]
	public void JinglesPlayInOrder()
	{
		SoundManager sounds = Scenes.Make("sounds").AddComponent<SoundManager>();
		AudioSource[] a = sounds.pianoSounds = Sources("a");
		GamePlaySoundManager game = Scenes.Make("game").AddComponent<GamePlaySoundManager>();
		AudioSource[] b = game.pianoSounds = Sources("b");
		sounds.playSound();
		sounds.playSoundOnFailour();
		game.playSound();
		game.playSoundOnHighScore();
		// At once a[0], a[13] and b[0] sound, while a[1] and b[1] wait.
		Assert.True(a[0].isPlaying && !a[1].isPlaying && a[13].isPlaying && b[0].isPlaying && !b[1].isPlaying);
		// The Run calls add up, so the checks fall at 0.15, 0.45, 1.05 and 2.05 seconds after the
		// jingles start.
		Run(0.15f);
		Assert.True(a[1].isPlaying && !a[2].isPlaying);
		Run(0.3f);
		Assert.True(a[2].isPlaying && !b[1].isPlaying);
		Run(0.6f);
		Assert.True(b[1].isPlaying && !b[12].isPlaying);
		Run(1);
		Assert.True(b[12].isPlaying);
	}

	[Fact]
	public void BackgroundsScrollSpinBobAndPulse()
	{
		GameObject sky = Scenes.Make("sky");
		Material material = sky.AddComponent<Renderer>().material;
		ParallaxHandler parallax = sky.AddComponent<ParallaxHandler>();
		MainSceenObjectRotation wheel = Scenes.Make("wheel").AddComponent<MainSceenObjectRotation>();
		wheel.intensity = 2;
		MainSceenObjectRotation tilted = Scenes.Make("tilted").AddComponent<MainSceenObjectRotation>();
		tilted.transform.localRotation = Quaternion.Euler(20, 0, 30);
		Transform pulse = Scenes.Make("pulse").AddComponent<ScaleUpDownAnimationDone>().transform;
		SineWave boat = Scenes.Make("boat").AddComponent<SineWave>();
		boat.destination = Scenes.Make("dock", null, 0, -10);
		Transform climber = Scenes.Make("climber").AddComponent<Movement>().transform;

		float low = 1, high = 1, bobLow = 0, bobHigh = 0;
		// Seventy-five frames, tracking the pulse's smallest y scale, its largest x scale and the
		// boat's lowest and highest y.
		for (int i = 0; i < 75; i++)
		{
			Step();
			low = Math.Min(low, pulse.localScale.y);
			high = Math.Max(high, pulse.localScale.x);
			bobLow = Math.Min(bobLow, boat.transform.position.y);
			bobHigh = Math.Max(bobHigh, boat.transform.position.y);
			// The boat's z angle stays within 5 degrees of 90 throughout.
			Assert.InRange(boat.transform.eulerAngles.z, 85, 95);
		}
		Assert.Equal(0.25f, material.textureOffset.x, 0.05f);
		Assert.Equal(25, wheel.transform.eulerAngles.z, 0.5f);
		// The tilted object turns 6.25 degrees about z, from 30 to 36.25, while its x tilt of 20
		// stays.
		Assert.True(Vector3.Distance(new Vector3(20, 0, 36.25f), tilted.transform.eulerAngles) < 0.5f);
		// The pulse must reach exactly 0.9 and 1.1, so it hits both ends of its range.
		Assert.True(low == 0.9f && high == 1.1f);
		Assert.True(bobLow < -0.25f && bobHigh > 0.25f);
		Assert.Equal(125, climber.position.y, 0.1f);
		// Frames faster than 64 a second move it down.
		Host.Run(0.5f, 0.01f);
		// 0.5 s at 0.01 s a frame is 50 frames at 100 a second, which brings the climber down from
		// 125 to 100.
		Assert.Equal(100, climber.position.y, 0.1f);

		parallax.stopParallax();
		Run(4.1f);
		float stopped = material.textureOffset.x;
		Run(1);
		// The offset is sampled only after 4.1 s, then must not change over one more second.
		Assert.Equal(stopped, material.textureOffset.x);
	}

	[Fact]
	public void ButtonsPulseLightsFlashAndTimedObjectsGo()
	{
		Transform fire = Scenes.Make("fire").AddComponent<firebutton>().transform;
		TweenObj sign = Scenes.Make("sign").AddComponent<TweenObj>();
		sign.position = new Vector3(100, 0, 0);
		sign.time = 1;
		sign.isloop = true;
		LightAnim light = Scenes.Make("window").AddComponent<LightAnim>();
		light.time1 = 1;
		light.time2 = 2;
		tk2dSpriteAnimator flash = MotionKit.Anim(light.gameObject, "WindowLightAnim");
		GameObject spark = Scenes.Make("spark", null, 0, 0, null, false);
		spark.AddComponent<Destroy>().lifetime = 1.5f;
		spark.SetActive(true);
		Step();
		// The sign's tween starts after the first frame has run.
		sign.Tween();

		// The Run calls add up to 0.5, 1.0, 1.4 and 2.0 seconds, so the spark's 1.5 s lifetime
		// falls between the last two checks.
		Run(0.5f);
		Assert.Equal(0.7f, sign.transform.localScale.x, 0.03f);
		Run(0.5f);
		Assert.Equal(1.3f, fire.localScale.x, 0.03f);
		// After one second the looping sign has reached x 100, with a tolerance of 4.
		Assert.Equal(100, sign.transform.position.x, 4f);
		Assert.Null(flash.CurrentClip);
		Run(0.4f);
		Assert.NotNull(Find("spark"));
		Run(0.6f);
		Assert.Equal(1, fire.localScale.x, 0.03f);
		// At two seconds the fire button is back at scale 1, the sign is back at x 0 and the
		// window light plays its clip.
		Assert.Equal(0, sign.transform.position.x, 4f);
		Assert.Equal("WindowLightAnim", flash.CurrentClip.name);
		Assert.Null(Find("spark"));
	}

	[Fact]
	public void WallsSetTheWorldSizeThatScriptedMovesUse()
	{
		Host.SetScreen(960, 480);
		ScreenResolutionHandler screen = Scenes.Make("background").AddComponent<ScreenResolutionHandler>();
		screen.up = Scenes.Make("up", null, 0, 300).transform;
		screen.down = Scenes.Make("down", null, 0, -300).transform;
		screen.left = Scenes.Make("left", null, -500, 0).transform;
		screen.right = Scenes.Make("right", null, 500, 0).transform;
		MoveAnimationHandler mover = MotionKit.Mover(MoveAnimationHandler.AnimationType.MoveTo, new Vector3(0.1f, 0.5f, 0), 3);
		mover.considerX = MoveAnimationHandler.ConsiderX.Yes;
		mover.considerY = MoveAnimationHandler.ConsiderY.Yes;
		Run(1.2f);
		Assert.Equal(1.2f, screen.transform.localScale.x, 0.001f);
		// The expected point is 0.1 of the 1000-unit span between the left and right walls and 0.5
		// of the 600-unit span between the up and down walls.
		Assert.Equal(new Vector3(100, 300, 0), mover.transform.position);
	}
}
