// The host's part of the start: builds each scene's objects, with the game's real components, as the engine
// would load them from the scene files. Only the objects that the scenes' scripts look up (by name, by tag or
// through a field) are made; art is names only.
using System.Reflection;
using UnityEngine;

/// <summary>
/// Each builder adds new objects to whatever scene is current, so one builder call lays out one
/// scene.
/// </summary>
public static class Scenes
{
	// Camera at the origin: screen pixel (400, 240) is world (0, 0), one pixel a unit.
	public static Vector3 ScreenPoint(GameObject go)
	{
		Vector3 p = go.transform.position;
		// For the 800 by 480 screen in the comment above, btnFire at world (330, -180) maps to
		// screen (730, 60); z is dropped to 0.
		return new Vector3(p.x + Screen.width / 2f, p.y + Screen.height / 2f, 0f);
	}

	public static void Load(string name)
	{
		// Names are matched exactly, and an unknown name builds nothing; "lvl1" reaches Level(1)
		// through int.Parse of the text after "lvl".
		if (name == "Splash") Splash();
		else if (name == "MainMenu") MainMenu();
		else if (name == "LevelMenu") LevelMenu();
		else if (name == "UpgradeScene") UpgradeScene();
		else if (name == "Store") Store();
		else if (name.StartsWith("lvl")) Level(int.Parse(name.Substring(3)));
	}

	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, string tag = null, bool active = true)
	{
		GameObject go = new GameObject(name);
		// Objects that are made inactive are switched off before the tag is set and before they
		// are parented.
		if (!active) go.SetActive(false);
		if (tag != null) go.tag = tag;
		// Parenting comes before the position, so x and y are local to the parent; a star at (-20,
		// -30) sits under its level button.
		if (parent != null) go.transform.parent = parent.transform;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	// A serialized private field, as the engine fills it from the scene.
	public static void Set(object target, string field, object value)
	{
		// Only fields declared on the runtime type are searched, by exact name; if no field has
		// that name, GetField returns null and SetValue throws.
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	public static T Text<T>(string name, GameObject parent) where T : Component
	{
		// The child holds only the new component; its text stays empty until a script fills it.
		return Make(name, parent).AddComponent<T>();
	}

	public static BoxCollider Button(GameObject go, float width, float height, float z = 0f)
	{
		// The 3D BoxCollider is what Physics.Raycast in PlayerControlScript hits, so a touch
		// reaches only objects built through this method.
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.size = new Vector3(width, height, 1f);
		// The z offset moves the collider toward or away from the camera; the z range decides
		// which of two overlapping buttons a ray hits first.
		box.center = new Vector3(0f, 0f, z);
		return box;
	}

	static AudioSource Audio(GameObject go, string clip)
	{
		AudioSource source = go.AddComponent<AudioSource>();
		// Clips carry a name only, with no sound data.
		source.clip = new AudioClip(clip);
		return source;
	}

	static void Sounds(string name, int count)
	{
		GameObject holder = Make(name);
		// For "BulletRicochet" with a count of 3, this makes the children BulletRicochet0 to
		// BulletRicochet2, each with a clip of the holder's name.
		for (int i = 0; i < count; i++) Audio(Make(name + i, holder), name);
	}

	static tk2dSpriteAnimationClip Clip(string name, int frames, tk2dSpriteAnimationClip.WrapMode wrap)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.wrapMode = wrap;
		clip.frames = new tk2dSpriteAnimationFrame[frames];
		// Each slot gets its own empty frame, so scripts that read the frame count or index the
		// frames find no null entries.
		for (int i = 0; i < frames; i++) clip.frames[i] = new tk2dSpriteAnimationFrame();
		return clip;
	}

	public static tk2dSpriteAnimator Animator(GameObject go, params tk2dSpriteAnimationClip[] clips)
	{
		// The library and the animator live on the same object, and the animator is pointed at
		// that library.
		tk2dSpriteAnimation library = go.AddComponent<tk2dSpriteAnimation>();
		library.clips = clips;
		tk2dSpriteAnimator animator = go.AddComponent<tk2dSpriteAnimator>();
		animator.Library = library;
		return animator;
	}

	public static Camera MainCamera()
	{
		// The MainCamera tag is what Camera.main looks up; scripts that raycast from the touch
		// point need it in the scene.
		GameObject go = Make("Main Camera", null, 0, 0, "MainCamera");
		// At z -10 the camera looks toward the z = 0 plane where everything is placed.
		go.transform.position = new Vector3(0f, 0f, -10f);
		return go.AddComponent<Camera>();
	}

	public static TopBarScript TopBar(GameObject parent = null)
	{
		// The bar sits at y 210, near the top edge of the 480-high screen, with its four text
		// meshes at its own origin.
		GameObject go = Make("TopBar", parent, 0, 210);
		TopBarScript bar = go.AddComponent<TopBarScript>();
		bar.goldText = Text<TextMesh>("gold", go);
		bar.cashText = Text<TextMesh>("cash", go);
		bar.fuelText = Text<TextMesh>("fuel", go);
		bar.timeText = Text<TextMesh>("time", go);
		return bar;
	}

	// The first scene makes the objects that stay for the whole game.
	public static void Splash()
	{
		// Splash is the only builder without a camera, and it is the only place these manager
		// objects are created.
		Make("Splash").AddComponent<SplashScript>();
		Make("FuelManager").AddComponent<FuelManager>();
		GameObject music = Make("BGMusic");
		Audio(music, "bg-music");
		music.AddComponent<BGAudio>();
		Make("InAppHandler").AddComponent<InAppHandler>();
		Make("AchievementController").AddComponent<AchievementController>();
		// Of these, only FuelServiceManager is tagged, so it can be found by tag.
		Make("FuelServiceManager", null, 0, 0, "FuelServiceManager").AddComponent<FuelPushServiceHandler>();
		Make("MopubAdController").AddComponent<MopubAdController>();
	}

	public static void MainMenu()
	{
		MainMenuScript menu = Make("MainMenu").AddComponent<MainMenuScript>();
		// The dialog starts inactive, so GameObject.Find cannot see it until a script switches it
		// on.
		menu.DialogPanel = Make("DialogPanel", null, 0, 0, null, false);
		Make("mainmenubtns", null, 0, -150);
		Make("Logo", null, 0, 120);
		Make("Play", null, 0, 0);
		Make("Main").AddComponent<Main>();
	}

	public static LevelLoad LevelMenu()
	{
		MainCamera();
		TopBar();
		LevelLoad load = Make("LevelLoad").AddComponent<LevelLoad>();
		GameObject[] pages = new GameObject[4];
		// Four pages of 15 fill all 60 slots that LEVELS_MADE sizes the array for.
		load.Levels = new GameObject[Constant.LEVELS_MADE];
		for (int page = 0; page < 4; page++)
		{
			// (page + 1) * 10 names the pages LevelUpTo10 to LevelUpTo40.
			pages[page] = Make("LevelUpTo" + (page + 1) * 10);
			for (int i = 0; i < 15; i++)
			{
				// Buttons are numbered across pages; page 2, slot 4 is level 2 * 15 + 4 + 1 = 35.
				// The button's name is that number, which is how Program finds button "1".
				int level = page * 15 + i + 1;
				// A 5 by 3 grid: columns are 150 apart from x -300 to 300, and rows are at y 100,
				// 0 and -100. Slot 7 lands at (0, 0).
				GameObject button = Make(level.ToString(), pages[page], -300 + i % 5 * 150, 100 - i / 5 * 100);
				button.AddComponent<tk2dSprite>();
				Button(button, 100, 80);
				Make("marker", button, 0, 0, null, false);
				// Stars k = 1 to 3 sit at x -20, 0 and 20, below the button center, and start
				// hidden.
				for (int k = 1; k <= 3; k++) Make("star" + k, button, -40 + k * 20, -30, null, false).AddComponent<tk2dSprite>();
				// The Levels array is zero-based, so level n is stored at index n - 1.
				load.Levels[level - 1] = button;
			}
		}
		load.LevelUpTo10 = pages[0];
		load.LevelUpTo20 = pages[1];
		load.LevelUpTo30 = pages[2];
		load.LevelUpTo40 = pages[3];
		load.nextButton = Make("next", null, 350, -200);
		Button(load.nextButton, 60, 60);
		load.backButton = Make("back", null, -350, -200);
		Button(load.backButton, 60, 60);
		return load;
	}

	public static PurchaseGunScript UpgradeScene()
	{
		MainCamera();
		TopBar();
		// The upgrade scene gets the same hero and weapon setup as a level, but without a HUD.
		Player(Make("Hero", null, -300, -150, "Hero"));
		PurchaseGunScript store = Make("UpgradePanel").AddComponent<PurchaseGunScript>();
		store.PurchaseEnergyDialog = Make("PurchaseEnergyDialog", null, 0, 0, null, false);
		store.DialogPanel = Make("DialogPanel", null, 0, 0, null, false);
		store.NextButton = Make("NextButton", null, 300, -200);
		return store;
	}

	public static InAppScreenHandler Store()
	{
		MainCamera();
		GameObject bar = TopBar().gameObject;
		InAppScreenHandler store = Make("Store").AddComponent<InAppScreenHandler>();
		// These are private fields, so they are filled through Set; MainContainer at x 850 starts
		// beyond the right edge of an 800-wide view centered on 0.
		Set(store, "MainContainer", Make("MainContainer", null, 850, 0));
		Set(store, "CashPanel", Make("CashPanel", null, 0, 0, null, false));
		Set(store, "GoldPanel", Make("GoldPanel", null, 0, 0, null, false));
		Set(store, "TopBar", bar);
		return store;
	}

	public static Bullet BulletPrefab(string name = "Bullet")
	{
		// The prefab is inactive, and FindGameObjectWithTag skips inactive objects, so Program's
		// lookup by the "Bullet" tag finds a spawned copy rather than this prefab.
		GameObject go = Make(name, null, 0, 0, "Bullet", false);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<Renderer>();
		Bullet bullet = go.AddComponent<Bullet>();
		bullet.isHitBased = true;
		return bullet;
	}

	// The hero's gun, its four weapons and the cluster turrets.
	static GameObject Player(GameObject hero)
	{
		hero.AddComponent<BoxCollider2D>();
		// The turrets are placed 30 units above and below the gun and start inactive.
		GameObject top1 = Turret("top1", hero, 30);
		// The PlayerScript tag on the gun object is how Program reaches the Pistol.
		GameObject gun = Make("topCenter", hero, 0, 0, "PlayerScript");
		GameObject top2 = Turret("top2", hero, -30);
		MainHeroScript main = hero.AddComponent<MainHeroScript>();
		Set(main, "top1", top1);
		Set(main, "topCenter", gun);
		Set(main, "top2", top2);

		// SubFireScript and setLaserePosition look this child up by the name FirePosition.
		Make("FirePosition", gun, 60, 0);
		GameObject smoke = Make("1smoke", gun, 70, 0, null, false);
		Make("Laser", gun, 0, 0);
		Make("Gun", gun, 0, 0, "FireGun").AddComponent<tk2dSprite>();
		Audio(gun, "shot");
		PlayerControlScript player = gun.AddComponent<PlayerControlScript>();
		// FindChild runs after the Laser child above is created; moving this line ahead of it
		// would leave laserSight null.
		player.laserSight = gun.transform.FindChild("Laser");
		// A single bullet prefab is shared by the pistol, the grenade gun and both turrets.
		Bullet bullet = BulletPrefab();

		Pistol pistol = gun.AddComponent<Pistol>();
		pistol.maxBullets = 5;
		pistol.BulletPrefab = bullet;
		// The smoke object is inactive and has a 3-frame clip that plays once.
		Set(pistol, "SmokeAnimator", Animator(smoke, Clip("smoke", 3, tk2dSpriteAnimationClip.WrapMode.Once)));
		KnifeGun knives = gun.AddComponent<KnifeGun>();
		knives.maxShots = 5;
		knives.knifeSpeed = 30f;
		knives.knifePrefab = KnifePrefab();
		GrenadeGun grenades = gun.AddComponent<GrenadeGun>();
		grenades.maxBullets = 3;
		grenades.bulletSpeed = 20f;
		grenades.BulletPrefab = bullet;
		BaloonGun bubbles = gun.AddComponent<BaloonGun>();
		bubbles.maxBullets = 3;
		bubbles.bulletSpeed = 20f;
		bubbles.BulletPrefab = BubblePrefab();
		// Each of the four weapon types must declare fields named top1 and top2, or Set throws.
		foreach (MonoBehaviour weapon in new MonoBehaviour[] { pistol, knives, grenades, bubbles })
		{
			Set(weapon, "top1", top1);
			Set(weapon, "top2", top2);
		}
		// GetComponent still works on the inactive turrets, which got their SubFireScript in
		// Turret.
		foreach (SubFireScript turret in new SubFireScript[] { top1.GetComponent<SubFireScript>(), top2.GetComponent<SubFireScript>() })
		{
			turret.BulletPrefab = bullet;
		}
		return gun;
	}

	static GameObject Turret(string name, GameObject hero, float y)
	{
		GameObject turret = Make(name, hero, 0, y, null, false);
		Make("FirePosition", turret, 60, 0);
		turret.AddComponent<SubFireScript>();
		return turret;
	}

	static Knife KnifePrefab()
	{
		GameObject go = Make("Knife", null, 0, 0, "Bullet", false);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		return go.AddComponent<Knife>();
	}

	// A bubble carries its balloon; the balloon pops into releasing what it lifts.
	static BubbleShotBullet BubblePrefab()
	{
		// This prefab is tagged BaloonShot, not Bullet, so tag lookups for bullets skip it.
		GameObject go = Make("BubbleShot", null, 0, 0, "BaloonShot", false);
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<CircleCollider2D>();
		go.AddComponent<SpriteRenderer>();
		GameObject balloon = Make("Balloon", go, 0, 0, null, false);
		balloon.AddComponent<Rigidbody2D>();
		// The balloon's collider starts disabled and its object inactive, so it cannot collide
		// until both are switched on.
		balloon.AddComponent<CircleCollider2D>().enabled = false;
		balloon.AddComponent<Ballon>().force = 10f;
		BubbleShotBullet bubble = go.AddComponent<BubbleShotBullet>();
		bubble.baloonShot = balloon;
		return bubble;
	}

	// A standing enemy: the body that bullets hit, its puppet (t1) and the ragdoll shown when it dies.
	public static Enemy Enemy(GameObject container, string name, float x, float y)
	{
		// The body and the ragdoll's body share the "enemy" tag, while the head is tagged "Head",
		// so hits can be told apart by tag.
		GameObject go = Make(name, container, x, y, "enemy");
		go.AddComponent<Rigidbody2D>();
		go.AddComponent<BoxCollider2D>();
		GameObject puppet = Make("t1", go);
		puppet.AddComponent<Puppet2D_GlobalControl>();
		Make("enemy", puppet);
		Make("standing_enemy", puppet, 0, 0, null, false);
		Make("exclamination_marks", puppet, 0, 0, null, false);
		// The ragdoll is inactive and lives under the enemy object, so it stays hidden while the
		// puppet is shown.
		GameObject ragdoll = Make("ragdoll", go, 0, 0, null, false);
		Enemy enemy = go.AddComponent<Enemy>();
		enemy.isAlive = true;
		enemy.ragDol = ragdoll;
		enemy.animatedEnemy = puppet;
		enemy.blast = Make("blast", go, 0, 0, null, false);
		GameObject body = Make("body", ragdoll, 0, 0, "enemy");
		body.AddComponent<Rigidbody2D>();
		body.AddComponent<BoxCollider2D>();
		// Both ragdoll parts point back to the same Enemy.
		body.AddComponent<RagDollBodyPart>().enemyObj = enemy;
		// The head is 40 units above the body; its DistanceJoint2D is added with no connected body
		// set here.
		GameObject head = Make("head", ragdoll, 0, 40, "Head");
		head.AddComponent<Rigidbody2D>();
		head.AddComponent<CircleCollider2D>();
		head.AddComponent<DistanceJoint2D>();
		Make("HeadShotText", head).AddComponent<TextMesh>().text = "HEAD SHOT";
		head.AddComponent<RagdollHead>().enemyObj = enemy;
		return enemy;
	}

	// "lvl" + n: the hero on the left, one enemy on the right, the HUD with its panels and the in-level gun store.
	public static GameplayScript Level(int n)
	{
		MainCamera();
		Make("Particles", null, 0, 0, "Particles").AddComponent<ParticleSystem>();
		Sounds("BulletRicochet", 3);
		Sounds("EnemyDieSound", 3);
		Audio(Make("enemydieaudio"), "enemy-die");

		GameObject enemies = Make("Enemies");
		// Program finds this enemy by the name Enemy1, at (250, -150), facing the hero at (-300,
		// -150).
		Enemy(enemies, "Enemy1", 250, -150);
		GameObject gun = Player(Make("Hero", null, -300, -150, "Hero"));

		GameObject hudObject = Make("HUD");
		Audio(hudObject, "level-music");
		HUDScript hud = hudObject.AddComponent<HUDScript>();
		// All four weapons report to the same HUD.
		gun.GetComponent<Pistol>().mHud = hud;
		gun.GetComponent<KnifeGun>().mHud = hud;
		gun.GetComponent<GrenadeGun>().mHud = hud;
		gun.GetComponent<BaloonGun>().mHud = hud;
		hud.audio1 = Audio(Make("music1", hudObject), "track1");
		hud.audio2 = Audio(Make("music2", hudObject), "track2");
		// The blocker spans the whole 800 by 480 view. Its center at z -5 is nearer the camera at
		// z -10 than the buttons at z 0, so while it is enabled a ray hits it before any button.
		hud.buttonsCollider = Button(Make("ButtonsBlocker", hudObject), 800, 480, -5);
		hud.PurchaseEnergyDialog = Make("PurchaseEnergyDialog", hudObject, 0, 0, null, false);
		hud.StorePanel = Make("StorePanel", hudObject, 0, 0, null, false);
		hud.GamePlayBottomBar = Make("BottomBar", hudObject, 0, -220);
		// PlayerControlScript fires only when the ray hits an object tagged FireButton; Program
		// taps this one at (330, -180).
		GameObject fire = Make("btnFire", hudObject, 330, -180, "FireButton");
		fire.AddComponent<tk2dSprite>();
		Button(fire, 100, 100);
		GameObject selected = Make("SelectedGun", hudObject, 250, -200);
		selected.AddComponent<tk2dSprite>();
		Button(selected, 60, 60);
		Set(hud, "SelectedGun", selected);
		// The GameObject is kept so the same text can also be handed to the gun store.
		GameObject bullets = Make("txtBullets", hudObject, 300, 210);
		Set(hud, "txtBullets", bullets.AddComponent<TextMesh>());
		Set(hud, "textLevel", Text<TextMesh>("textLevel", hudObject));
		Set(hud, "txtZombieCount", Text<TextMesh>("txtZombieCount", hudObject));
		Set(hud, "purchaseText", Text<tk2dTextMesh>("purchaseText", hudObject));
		Set(hud, "TextSprite", Make("RefillText", hudObject));
		Set(hud, "Overlay", Make("Overlay", hudObject, 0, 0, null, false));
		GameObject refill = Make("bulletsRefillButton", hudObject, -300, 210, null, false);
		Audio(refill, "refill");
		// Five hidden bullet icons, 20 units apart, make up the refill button.
		for (int i = 0; i < 5; i++) Make("bullet" + i, refill, i * 20, 0, null, false).AddComponent<tk2dSprite>();
		Set(hud, "bulletsRefillButton", refill);
		Set(hud, "DialogPanel", Make("DialogPanel", hudObject, 0, 0, null, false));
		Set(hud, "LevelFailPanel", Make("LevelFailPanel", hudObject, 0, 0, null, false));
		// Program waits on GameObject.Find for this panel, which finds nothing while the panel is
		// inactive, so the wait ends only when something switches it on.
		GameObject complete = Make("LevelCompletePanel", hudObject, 0, 0, null, false);
		LevelCompleteScript stars = complete.AddComponent<LevelCompleteScript>();
		stars.stars = new GameObject[3];
		// The stars sit at x -100, 0 and 100, and LevelCompleteScript shows the first as many as
		// were earned.
		for (int i = 0; i < 3; i++) stars.stars[i] = Make("star" + (i + 1), complete, -100 + i * 100, 0, null, false);
		Set(hud, "LevelCompletePanel", complete);
		Set(hud, "GameTopbarPanel", Make("GameTopbar", hudObject, 0, 210));
		GameObject pause = Make("PausePanel", hudObject, 0, 0, null, false);
		// The airstrike object sits outside the HUD, and the pause panel reaches it only through
		// PauseScript.airstrike.
		GameObject strike = Make("Airstrike");
		pause.AddComponent<PauseScript>().airstrike = strike.AddComponent<AirstrikeScript>();
		Set(strike.GetComponent<AirstrikeScript>(), "MissilePrefab", MissilePrefab());
		Set(hud, "PausePanel", pause);

		GameObject storePanel = Make("StoreScenePanel", hudObject, 0, 0, null, false);
		TopBar(storePanel);
		// The in-level store gets its own top bar inside the inactive store panel.
		PurchaseGunScript store = GunStore(storePanel, bullets, selected);
		Set(hud, "StoreScenePanel", storePanel);
		Set(hud, "PurchasePanel", store.gameObject);

		// GameplayScript is found through the GameRoot tag and gets the HUD and the enemy
		// container directly.
		GameplayScript game = Make("GameRoot", null, 0, 0, "GameRoot").AddComponent<GameplayScript>();
		game.hud = hud;
		game.enemyContainer = enemies;
		return game;
	}

	static AirstrikeMissileScript MissilePrefab()
	{
		GameObject go = Make("Missile", null, 0, 0, null, false);
		go.AddComponent<Rigidbody2D>();
		Audio(go, "missile");
		AirstrikeMissileScript missile = go.AddComponent<AirstrikeMissileScript>();
		// The blast is a hidden child of the missile, with a 2-frame clip that plays once.
		missile.BlastAnim = Animator(Make("Blast", go, 0, 0, null, false), Clip("blast", 2, tk2dSpriteAnimationClip.WrapMode.Once));
		return missile;
	}

	// The in-level gun store: a button per gun; the pistol and the shotgun show a label once owned.
	static PurchaseGunScript GunStore(GameObject parent, GameObject bullets, GameObject selected)
	{
		GameObject panel = Make("PurchasePanel", parent);
		PurchaseGunScript store = panel.AddComponent<PurchaseGunScript>();
		store.Panel = panel;
		store.txtBullets = bullets;
		store.PurchaseEnergyDialog = Make("PurchaseEnergyDialog", panel, 0, 0, null, false);
		store.DialogPanel = Make("DialogPanel", panel, 0, 0, null, false);
		// The in-level store needs a NextButton and dialogs of its own, separate from the HUD's.
		store.NextButton = Make("NextButton", panel, 300, -200);
		store.SelectedGun = selected;
		store.totalCashText = Text<TextMesh>("totalCash", panel);
		store.knifeGunPrice = Text<tk2dTextMesh>("knifePrice", panel);
		store.bubbleGunPrice = Text<tk2dTextMesh>("bubblePrice", panel);
		store.gernadeGunPrice = Text<tk2dTextMesh>("gernadePrice", panel);
		store.pistolGunPrice = Text<TextMesh>("pistolPrice", panel);
		store.shotGunPrice = Text<TextMesh>("shotPrice", panel);
		store.knifeGunCount = Text<TextMesh>("knifeCount", panel);
		store.bubbleGunCount = Text<TextMesh>("bubbleCount", panel);
		store.pistolGunCount = Text<TextMesh>("pistolCount", panel);
		store.gernadeGunCount = Text<TextMesh>("gernadeCount", panel);
		store.shotGunCount = Text<TextMesh>("shotCount", panel);
		store.knifeGunButton = GunButton("knifeGun", panel, false);
		store.bubbleGunButton = GunButton("bubbleGun", panel, false);
		store.pistolGunButton = GunButton("pistolGun", panel, true);
		store.gernadeGunButton = GunButton("gernadeGun", panel, false);
		store.shotGunButton = GunButton("shotGun", panel, true);
		return store;
	}

	static GameObject GunButton(string name, GameObject panel, bool labelled)
	{
		GameObject button = Make(name, panel);
		button.AddComponent<tk2dSprite>();
		// Only labelled buttons get the hidden label child, and in this store those are the pistol
		// and the shotgun.
		if (labelled) Make("label", button, 0, 0, null, false).AddComponent<TextMesh>();
		return button;
	}
}
