/*
 * Drives the gameplay HUD. Start resets level state held in the static Constant class, hides or
 * shows ad banners, picks background music, starts the play timer and fills in the bullet and
 * level text. Button handlers then move the game between the Gameplay, GamePause, StoreGunScene,
 * LevelFail and LevelComplete states by writing Constant.Current_Scene and Constant.isGamePaused,
 * switching the fire-button and selected-gun colliders and showing panels. Bullet state lives in
 * maxBullets and counterBullet, which updateRefillBulletsData copies from the player's gun
 * components and startFading shows as refill icons. Retry and energy purchases check
 * PreferenceManager fuel and gold before the level scene reloads.
 */
using UnityEngine;
using System.Collections;

public class HUDScript : MonoBehaviour
{
	/// <summary>
	/// Seconds since BeginTimer. Update advances it only while isTiming is true and copies it into
	/// Constant.secplayed.
	/// </summary>
	private float timer;
	private bool isTiming;
	/// <summary>
	/// enableHudButtons turns this collider off. disableHudButtons, pause, the gun store and level
	/// complete turn it on.
	/// </summary>
	public BoxCollider buttonsCollider;
	/// <summary>
	/// updateRefillBulletsData overwrites this from the Pistol or GrenadeGun component. It is also
	/// the upper child index that startFading uses on the refill icons.
	/// </summary>
	public int maxBullets = 10;
	private bool isFireActive = true;
	public GameObject PurchaseEnergyDialog;
	public GameObject StorePanel;
	public GameObject GamePlayBottomBar;
	/// <summary>
	/// Alternative background tracks. playSound plays one of them when the attached AudioSource
	/// holds a clip other than the parking-lot track.
	/// </summary>
	public AudioSource audio1;
	public AudioSource audio2;

	//normal variables
	[SerializeField]	private GameObject PausePanel;
	[SerializeField]	private GameObject SelectedGun;

	[SerializeField]	private GameObject LevelFailPanel;
	[SerializeField]	private GameObject LevelCompletePanel;
	[SerializeField]	private GameObject DialogPanel;
	[SerializeField]	private GameObject GameTopbarPanel;
	[SerializeField]	private GameObject StoreScenePanel;
	[SerializeField]	private GameObject TopCenterObj;
	[SerializeField]	private GameObject PurchasePanel;
	
	[SerializeField]	private TextMesh txtBullets;
	[SerializeField]	private TextMesh textLevel;
	[SerializeField]	private TextMesh txtZombieCount;
	
	[SerializeField]	private tk2dTextMesh purchaseText;
	
	//store gun scene variables
	bool isKnifeGunSelected;
	bool isBubbleGunSelected;
	bool isPistolGunSelected;
	bool isGernadeGunSelected;
	bool isShotGunSelected;
	
	//gameplay HUD variables

	PlayerControlScript PlayerScript;
	/// <summary>
	/// True while fadeEffect is scheduled, so startFading does not schedule a second repeat.
	/// </summary>
	bool isFading;
	[SerializeField]	GameObject TextSprite;
	
	/// <summary>
	/// Counts fadeEffect ticks in the current blink run and is reset to 0 after 10.
	/// </summary>
	int fadeCount;
	
	[SerializeField]	GameObject Overlay;

	private GameplayScript GPScript;
	
	//bullets animation
	[SerializeField]	private GameObject bulletsRefillButton;
 
	public Bullet BulletPrefab;
	/// <summary>
	/// Shots already used from the current gun, copied from that gun's component. maxBullets -
	/// counterBullet is the count shown.
	/// </summary>
	public int counterBullet;
    public float BULLETSPEED;
	private GameObject btnFire;

	private InAppHandler inapp;
	
	//start method
	void Start ()
	{
		// Marks gameplay as the current and last scene and clears the per-level flags before
		// anything else in Start reads them.
		Constant.Last_Scene = Constant.Scenes.Gameplay;
		Constant.isGreenStickManDead = false;

        // The top banner is hidden during play, and the bottom banner is shown only if it is not
        // already loaded.
        if (AdManager.isTopBannerLoaded && AdManager.bannerView != null)
        {
            AdManager.HideAdmobBanner (AdManager.bannerView);
        }
		if (!AdManager.isBottomBannerLoaded)
		{
			AdManager.ShowAdmobBanner (AdManager.bannerViewAtBottom);
		}
		
		inapp = GameObject.Find("InAppHandler").GetComponent<InAppHandler>();    

		
		// Any clip other than the parking-lot track is stopped and playSound picks one of the two
		// alternatives. The parking-lot clip itself just plays.
		if (!transform.GetComponent<AudioSource>().audio.clip.name.Equals("parking-lot-bg-music"))
		{
			transform.GetComponent<AudioSource>().audio.Stop();
			playSound();
		}
		else
		{
			transform.GetComponent<AudioSource>().audio.Play();
		}

		Constant.isLevelCompletedShown=false;
		Constant.isLevelFailedShown=false;
		
		Constant.isLevelCompleted =false;
		setZeroHeadShotsCount();
		Constant.multiKillsCount=0;
		
		BeginTimer ();
		//enable fire button
		GameObject.Find("btnFire").transform.collider.enabled = true;
		
		// getTimeToCompleteLevel ignores the level and returns 200 seconds.
		Constant.timeToCompleteLevel=getTimeToCompleteLevel(Constant.CURRENT_LEVEL);
		

		// TopCenterObj is found by the same tag as PlayerScript, so GetBulletsForGunType reads the
		// gun components from the player's object.
		TopCenterObj = GameObject.FindWithTag("PlayerScript");
		
		GPScript  = GameObject.FindGameObjectWithTag("GameRoot").GetComponent<GameplayScript>();
		PlayerScript = GameObject.FindGameObjectWithTag("PlayerScript").GetComponent<PlayerControlScript>();
		// Needs PlayerScript and TopCenterObj found above. For example, a pistol with maxBullets
		// 10 shows x10.
		txtBullets.text = "x" + GetBulletsForGunType(PlayerScript.gunType);
		updateHudText();
		
		textLevel.text = "Level : " + Constant.CURRENT_LEVEL;

		Constant.totalScore=0;
		
  		// The overlay covers the screen for the first two seconds, then disableOverlay hides it.
  		Overlay.SetActive(true);
		Invoke("disableOverlay",2.0f);

       // Invoked 0.01 seconds later rather than called directly, so it runs after Start has
       // finished.
       if (Constant.comingFromGameplay)
        {
            Invoke ("applyOldSettings", 0.01f);
        }

        // setGunSprite writes the gun's raw maximum into txtBullets, without the x prefix set
        // above.
        setGunSprite ();		
		
		AdManager.RequestAdMobInterstitial();
		
		if (GameObject.Find("BGMusic") != null)
		{
			GameObject.Find("BGMusic").GetComponent<BGAudio>().StopGameMusic();
		}

		// btnFire must be cached before updateRefillBulletsData, which sets its sprite.
		btnFire = GameObject.Find ("btnFire");
		
		// Level start always loads the pistol refill data, whatever gun the player holds.
		updateRefillBulletsData (Constant.Guns.Pistol);
		Constant.isLeverAnimationStarted = false;
	}

	private void setZeroHeadShotsCount()
	{
		Constant.totalHeadShotsCount=0;
	}

	public void skipLevel()
	{
		// Marks the next level index complete for the current episode, then increments the level
		// and loads the scene named lvl plus that number. For example, from level 4 it marks 5 and
		// loads lvl5.
		PreferenceManager.SetIsLevelComplete(Constant.CURRENT_EPISODE, Constant.CURRENT_LEVEL+1, true);
		Constant.CURRENT_LEVEL ++;
		Application.LoadLevel ("lvl" + Constant.CURRENT_LEVEL);
	}

	private void playSound()
	{
		
		// Random.Range with int arguments excludes the maximum, so random is 0 or 1. On a retry
		// the stored choice is reused so the same track plays again, and the retry flag is then
		// cleared.
		int random = Random.Range (0, 2);
		
		if (Constant.isRetryPressed)
			random = Constant.selectedSound;
		else
			Constant.selectedSound = random;
		
		if(random == 0)
			audio1.Play ();
		else
			audio2.Play ();
		
		Constant.isRetryPressed = false;
		
	}
	
	public IEnumerator animateTopBar()
	{
		// The bottom bar drops 100 units and is tweened back to its original y over 0.2 seconds.
		// The coroutine waits out that tween.
		GamePlayBottomBar.transform.localPosition = new Vector3(GamePlayBottomBar.transform.localPosition.x,
		                                                        GamePlayBottomBar.transform.localPosition.y-100,
		                                                        GamePlayBottomBar.transform.localPosition.z);
		
		LeanTween.moveLocalY (GamePlayBottomBar,
		                      GamePlayBottomBar.transform.localPosition.y + 100,
		                      0.2f);
		
		yield return new WaitForSeconds(0.2f);
	}
	
	private float getTimeToCompleteLevel(int level)
	{
		return 200.0f;
	}
	

	private void setGunSprite()
	{
		// The sprite id and bullet text depend on the gun type. The shotgun shows 0, and a type
		// with no case leaves both unchanged.
		var currentGun =GameObject.Find("SelectedGun");
		
		switch(PlayerScript.gunType)
		{
		case Constant.Guns.KnifeGun:
			currentGun.GetComponent<tk2dSprite>().SetSprite(15); //15
			txtBullets.GetComponent<TextMesh>().text = PlayerScript.GetComponent<KnifeGun>().maxShots.ToString();
			break;
	
		case Constant.Guns.Pistol:
			currentGun.GetComponent<tk2dSprite>().SetSprite(3); //3
			txtBullets.GetComponent<TextMesh>().text = PlayerScript.GetComponent<Pistol>().maxBullets.ToString();
			break;
		
		case Constant.Guns.Gernade:
			currentGun.GetComponent<tk2dSprite>().SetSprite(7); //7
			txtBullets.GetComponent<TextMesh>().text = PlayerScript.GetComponent<GrenadeGun>().maxBullets.ToString();
			break;
		
		case Constant.Guns.BubbleGun:
			currentGun.GetComponent<tk2dSprite>().SetSprite(8); //8
			txtBullets.GetComponent<TextMesh>().text = PlayerScript.GetComponent<BaloonGun>().maxBullets.ToString();
			break;
		case Constant.Guns.ShotGun:
			currentGun.GetComponent<tk2dSprite>().SetSprite(10);
			txtBullets.GetComponent<TextMesh>().text = "0";
			break;
		}
		
	}

	private void ChangeGamePlayBG()
	{
		// Random.Range(1, 5) returns 1 to 4, and each value picks a background sprite id.
		var random = Random.Range(1, 5);
		
		if (random == 1)
		{
			GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(23);
		}
		if (random == 2)
		{
			GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(25);
		}
		if (random == 3)
		{
			GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(28);
		}
		if (random == 4)
		{
			GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(32);
		}
		if (random == 5)
		{
			GameObject.FindGameObjectWithTag("BackGround").GetComponent<tk2dSprite>().SetSprite(34);
		}
	}
	private int getBulletCount(Constant.Guns gun)
	{
		return 3;
	}

	private int getEnemyCount(int level)
	{
		return 5;
	}
		
	/// <summary>
	/// Restores a resumed level: it removes the enemies already killed and applies the saved
	/// bullets and score to the player. It then clears Constant.GameplayData so the snapshot is not
	/// applied a second time.
	/// </summary>
	public void applyOldSettings()
	{ 
       GPScript.reduceTotalEnemies(Constant.GameplayData.EnemiesKilled);
       GPScript.deactivateEnemies();

       PlayerScript.setBulletsAndScore(Constant.GameplayData.BulletsLeft,Constant.GameplayData.Score); 
       Constant.resetGameplayData();       
       updateHudText();
	}
	
	
	//method to hide the overlay
	private void disableOverlay()
	{
		Overlay.SetActive(false);
	}	
	
	
//gameplayHUD methods
	public void setZombieCount()
	{
		// Shows Constant.AliveEnemyCount as it stands, and callers decide when to refresh it.
		txtZombieCount.text  = Constant.AliveEnemyCount.ToString();
	}
	
	void BeginTimer ()
	{
		timer=0.0f;
		isTiming=true;
	}
	
	void  Update ()
	{
		// Pause, fail and complete clear isTiming, and Constant.secplayed then keeps its last
		// value.
		if (isTiming == true) {
			timer+= Time.deltaTime;
			Constant.secplayed=timer;
		}
	}
	
	public void onRetryPressed()
	{
		// Makes playSound reuse the same track when the level reloads.
		Constant.isRetryPressed = true;
		Constant.enemyKilledCountInOneBullet = 0;
		GameObject.Find("SelectedGun").transform.collider.enabled = true;
		
		// The level reloads only when there is enough fuel. One unit of fuel is used and the top
		// bar is refreshed first; otherwise the energy purchase dialog opens and the scene stays.
		if(checkIfEnergyEnough())
		{
			FuelManager.UseFuel();
			Constant.fromStoreToGamePlay=true;
			
			if(GameObject.Find("TopBar")!=null)
				GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();

			Constant.Current_Scene = Constant.Scenes.Gameplay;
						
			Application.LoadLevel("lvl" + Constant.CURRENT_LEVEL);
		}
		else
		{
			PurchaseEnergyDialog.SetActive(true);
		}
	}
	
	
public bool checkIfEnergyEnough()
{
	// Fuel at or below 0.1 counts as empty: 0.1 returns false, 0.15 returns true.
	if(PreferenceManager.getFuelValue()<=0.1)
	{ 
		return false;
	}
	return true;
}

public void PurchaseEnergyDialogYesBtnAction()
{
		// Costs 10 gold and sets fuel to 1. With fewer than 10 gold the store panel opens instead
		// and nothing is spent.
		if (PreferenceManager.GetGameGold()>=10)
		{
			PreferenceManager.addGameGold(-10);
			PreferenceManager. setFuelValue(1);
			PurchaseEnergyDialog.SetActive(false);			
		}
		else
		{
			StorePanel.SetActive(true);
		}
}

	/// <summary>
	/// Refreshes the top bar, waits one second, then retries through the same fuel check as the
	/// retry button.
	/// </summary>
	IEnumerator refillEnergyandReplyLevel()
	{
		if(GameObject.Find("TopBar")!=null)
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
		
		yield return new WaitForSeconds(1.0f);
		
		onRetryPressed();
	
	}

public void PurchaseEnergyDialogNoBtnAction()
{
	PurchaseEnergyDialog.SetActive(false);
}

	public void DialogNoBtnAction ()
	{
		DialogPanel.SetActive(false);
	}

public void DialogPurchaseYesBtnAction()
{
		Constant.isGamePaused = false;
		// Clears the paused flag before loading the store scene, because static Constant fields
		// keep their values across scene loads.
		Application.LoadLevel(Constant.SceneNames.Store);
}

public void DialogPurchaseNoBtnAction()
{
		StorePanel.SetActive(false);
}
	
	public void SwtichGunButtonPressed()
	{
		// Pauses gameplay and opens the in-level gun store. It clears every local gun selection
		// and loads the gun data into the purchase panel.
		buttonsCollider.enabled=true;
		Constant.fromStoreToGamePlay = false;

		isPistolGunSelected = false;
		isGernadeGunSelected = false;
		isKnifeGunSelected = false;
		Constant.isGamePaused = true;
		isShotGunSelected = false;
		isBubbleGunSelected = false;
		
		Constant.Current_Scene = Constant.Scenes.StoreGunScene;
		
		StoreScenePanel.SetActive(true);
		
		PurchasePanel.GetComponent<PurchaseGunScript>().setGunData();
		
		// Advances the tutorial one step when a tutorial handler exists on level 2 or 5 and that
		// tutorial has not been played yet.
		if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null
		   &&
		   !PreferenceManager.getHasTutorialPlayed(2)
		   &&
		   GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 2
		   )
		{
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}
		
		if(GameObject.FindGameObjectWithTag("TutorialHandler")!=null
		   && !
		   PreferenceManager.getHasTutorialPlayed(5)
		   && 
		   GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().level == 5
		   )
		{
			GameObject.FindGameObjectWithTag("TutorialHandler").GetComponent<TutorialHandler>().moveNext(1);
		}
	}
	
	public void BackPressedInLevelPlay()
	{
		// Closing the in-level store turns the HUD collider off, unpauses, and returns the scene
		// state to Gameplay.
		enableHudButtons();
		Constant.isGamePaused = false;
		StoreScenePanel.SetActive(false);
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		GameTopbarPanel.SetActive(true);
	}
	
	/// <summary>
	/// Setting isLevelCompleted as well stops further level-end handling. The fail panel shows once,
	/// and only if the complete panel has not already been shown.
	/// </summary>
	public void showLevelFailPanel()
	{
		// The old value is read before the flag is overwritten, which lets the check below detect
		// a repeat call.
		bool wasFailedShown = Constant.isLevelFailedShown;
		Constant.isLevelFailedShown=true;
		Constant.isLevelCompleted=true;
		Constant.enemyKilledCountInOneBullet = 0;

		
		if(!Constant.isLevelCompletedShown && !wasFailedShown)
		{
			// Stops the timer and turns off the fire and selected-gun colliders before the panel
			// appears.
			isTiming=false;
			GameObject.Find("btnFire").transform.collider.enabled = false;
			SelectedGun.transform.collider.enabled = false;
			Constant.Current_Scene = Constant.Scenes.LevelFail;
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":Failure");
			GPScript.hasLevelFaild =true;
			StartCoroutine(showLevelFailScreen());
		}
	}
	
	private IEnumerator showLevelFailScreen()
	{
		disableHudButtons();
		
		// The panel is raised 20 units, shown after one second, then moved to y = -2 over half a
		// second.
		LevelFailPanel.transform.position = new Vector3(LevelFailPanel.transform.position.x,LevelFailPanel.transform.position.y+20,
		                                                LevelFailPanel.transform.position.z);
		yield return new WaitForSeconds(1.0f);
		LevelFailPanel.SetActive(true);
		iTween.MoveTo(LevelFailPanel, new Vector3(LevelFailPanel.transform.position.x,-2,

		                                          LevelFailPanel.transform.position.z), 0.5f);
		
		yield return new WaitForSeconds(0.5f);
	}
	
	public void showLevelCompletePanel()
	{
		// Setting this first also makes any later showLevelFailPanel call skip its panel.
		Constant.isLevelCompletedShown=true;
		
		if(!Constant.isLevelFailedShown)
		{
			// A final shot that killed more than one enemy counts as a multi-kill before the
			// counter is cleared.
			if(Constant.enemyKilledCountInOneBullet>1)
			{
				Constant.enemyKilledCountInOneBullet = 0;
				Constant.multiKillsCount++;				
			}
			Constant.enemyKilledCountInOneBullet = 0;
			isTiming=false;
			GameObject.Find("btnFire").transform.collider.enabled = false;
			SelectedGun.transform.collider.enabled = false;
			Constant.Current_Scene = Constant.Scenes.LevelComplete;
			EventLogManager.logGAEvents("Level"+Constant.CURRENT_LEVEL+":Success");
			StartCoroutine(levelCompletePanelAnim());
		}
	}
	
	private IEnumerator levelCompletePanelAnim()
	{
		buttonsCollider.enabled=true;
		yield return new WaitForSeconds(0.5f);
		// The panel is placed 1000 units higher and tweened back down to where it started. After
		// the tween time has passed, the panel's own animations start.
		LevelCompletePanel.transform.position = new Vector3(LevelCompletePanel.transform.position.x,
		                                                    LevelCompletePanel.transform.position.y+1000,
		                                                    LevelCompletePanel.transform.position.z);
		LevelCompletePanel.SetActive(true);
		iTween.MoveTo(LevelCompletePanel, new Vector3(LevelCompletePanel.transform.position.x,
		                                              LevelCompletePanel.transform.position.y-1000,
		                                              LevelCompletePanel.transform.position.z), 0.5f);
		
		yield return new WaitForSeconds(0.5f);
		
		LevelCompletePanel.GetComponent<LevelCompleteScript>().animateGameObjects();
	}
	
	public void onPausePressed()
	{
		// Pause stops the timer, turns off the fire and selected-gun colliders, and shows the
		// pause panel if one is assigned.
		buttonsCollider.enabled=true;
		isTiming=false;
		GameObject.Find("btnFire").transform.collider.enabled = false;
		SelectedGun.transform.collider.enabled = false;
		Constant.Current_Scene = Constant.Scenes.GamePause;
		Constant.isGamePaused = true;
		
		if(PausePanel!=null)
			PausePanel.SetActive(true);
	}
	
	public void updateHudText()
	{
	}	
	
	public void consumeAndUpdateHunterDetails()
	{ 
		PreferenceManager.consumeHunterWeapon();		
		updateHudText();
	}
	
	public void startFading()
	{
		// Keeps the first maxBullets - counterBullet icons active and hides the rest. For example,
		// maxBullets 5 and counterBullet 2 show children 0 to 2 and hide 3 and 4. The icon holder
		// needs at least maxBullets children.
		bulletsRefillButton.SetActive(true);
		
		for (int i = maxBullets - counterBullet; i<maxBullets; i++)
		{
			bulletsRefillButton.transform.GetChild(i).gameObject.SetActive(false);
		}
		
		for (int i = 0; i<maxBullets-counterBullet; i++)
		{
			bulletsRefillButton.transform.GetChild(i).gameObject.SetActive(true);
		}
		
		// Blinks TextSprite every 0.25 seconds, unless a blink run is already going.
		if(!isFading)
		{
			isFading=true;
			InvokeRepeating ("fadeEffect", 0.0f, 0.25f);
		}
	}
	
	public void fadeEffect()
	{
		fadeCount++;
		// Each tick toggles visibility. After 10 ticks, about 2.5 seconds, the repeat is cancelled
		// and the sprite is back in its starting state.
		TextSprite.SetActive(!TextSprite.activeSelf);
		if(fadeCount>=10)
		{
			fadeCount=0;
			isFading=false;
			CancelInvoke("fadeEffect");
		}
	}
	
	public void animateBullet()
	{
	}

	public void refillBullets () {
				
		// Plays the refill sound and hides the icon row. It then sets the static total to 5,
		// writes it to the txtBullets object found by name, and returns to unpaused gameplay.
		if(bulletsRefillButton!=null)
		{
			bulletsRefillButton.audio.Play();
			bulletsRefillButton.SetActive(false);
		}
		Constant.enableBulletAnimation =false;
		Constant.isBulletsRefilled = true;
		
		Constant.totalBullets = 5;
		
		if(GameObject.Find("txtBullets")!=null)
		{
			var txtBullets = GameObject.Find("txtBullets").GetComponent<TextMesh>();
			txtBullets.text = "x "+Constant.totalBullets;
		}
		
		if(GameObject.Find("topCenter")!=null)
		{
		}
		
		Constant.Current_Scene = Constant.Scenes.Gameplay;
		Constant.isGamePaused = false;
	}

	public void FireBulletButtonPressed()
	{

		// While the timer animation runs, the first fire press ends it, flags the green stick man
		// dead, and stops the tween on each living enemy that has an AnimationController.
		if(Constant.isShowingTimerAnim)
		{
			Constant.isShowingTimerAnim = false;
			Constant.isGreenStickManDead = true;
			GameObject[] enemies = GameObject.FindGameObjectsWithTag("enemy");
			foreach (GameObject enemy in enemies)
			{
				if(enemy.GetComponent<Enemy>()!=null)
				if(enemy.GetComponent<Enemy>().isAlive && enemy.GetComponent<AnimationController>() != null)
				{
					enemy.GetComponent<AnimationController>().stopTweenOnEnemy();
				}
			}
		}
		
		// Records a multi-kill from the previous shot, clears the per-shot kill counter, then
		// shows the remaining shots. For example, maxBullets 10 and counterBullet 3 show x7.
		// counterBullet itself is not changed here.
		if(maxBullets>=counterBullet)
		{
			if(Constant.enemyKilledCountInOneBullet>1)
			{
				Constant.enemyKilledCountInOneBullet = 0;
				Constant.multiKillsCount++;
			}
			else
			Constant.enemyKilledCountInOneBullet = 0;
			
			txtBullets.text="x"+ (maxBullets - counterBullet).ToString();
			startFading();
		}	
	}

	public void updateRefillBulletsData(Constant.Guns guntype)
	{
		// Also turns buttonsCollider off, through enableHudButtons.
		enableHudButtons();
		// Any gun but the pistol reads its counts from the GrenadeGun component and uses the
		// pistol icon, while the pistol uses its own component and the bullet icon. Only the first
		// five refill icons get the sprite.
		if(!guntype.Equals(Constant.Guns.Pistol))
		{
			maxBullets = PlayerScript.GetComponent<GrenadeGun>().maxBullets;
			counterBullet = PlayerScript.GetComponent<GrenadeGun>().counterBullet;
			
			for (int i = 0; i<5; i++)
			{
				bulletsRefillButton.transform.GetChild(i).gameObject.GetComponent<tk2dSprite>().SetSprite("pistol");
			}
			
			btnFire.transform.GetComponent<tk2dSprite>().SetSprite("Fire_button");
			
		}
		else
		{
			maxBullets = PlayerScript.GetComponent<Pistol>().maxBullets;
			counterBullet = PlayerScript.GetComponent<Pistol>().counterBullet;
			
			for (int i = 0; i<5; i++)
			{
				bulletsRefillButton.transform.GetChild(i).gameObject.GetComponent<tk2dSprite>().SetSprite("bullet");
			}
			
			btnFire.transform.GetComponent<tk2dSprite>().SetSprite("pistol_unpressed");
		}
		startFading();
		
	}
	
	public void ShowPanelforBulletRefill()
	{
		disableHudButtons();
		DialogPanel.SetActive(true);
	}
	

public void DialogPanelYesButtonAction()
{
		enableHudButtons();
		// Resets the local shot counter and requests the bullet refill purchase by its product id.
		counterBullet = 0;
		int bullets = GetCoinsForGunType(PlayerScript.gunType);
	
		InAppHandler.purchaseBullets("sca.brefill");


		DialogPanel.SetActive(false);
}
	
	public void updateBulletStatus()
	{
		// Shows the gun's maximum and zeroes the used-shot counters on both the Pistol and
		// GrenadeGun components, so TopCenterObj must carry both.
		txtBullets.text = GetBulletsForGunType(PlayerScript.gunType).ToString();
		TopCenterObj.GetComponent<Pistol>().counterBullet = 0;
		TopCenterObj.GetComponent<GrenadeGun>().counterBullet = 0;
		startFading();
	}

public void DialogPanelNoButtonAction()
{
		enableHudButtons();
		DialogPanel.SetActive(false);
}
	
	private int GetCoinsForGunType(Constant.Guns gunType)
	{
		
	   return 250;
	}
	
	private int GetBulletsForGunType(Constant.Guns gunType)
	{
		
		// Reads the maximum for the gun type from TopCenterObj. The shotgun is fixed at 7, and any
		// type without a case gets 8.
		switch(gunType)
		{
		case Constant.Guns.KnifeGun:
			return TopCenterObj.GetComponent<KnifeGun>().maxShots;		
		case Constant.Guns.Pistol:
			return TopCenterObj.GetComponent<Pistol>().maxBullets;
		case Constant.Guns.BubbleGun:
			return TopCenterObj.GetComponent<BaloonGun>().maxBullets;
		case Constant.Guns.ShotGun:
			return 7;
		case Constant.Guns.Gernade:
			return  TopCenterObj.GetComponent<GrenadeGun>().maxBullets;
		default:
			return 8;
		}
	}
	
	public void enableHudButtons()
	{
		// Unlike disableHudButtons, this turns buttonsCollider off.
		buttonsCollider.enabled=false;
		
	}
	
	public void disableHudButtons()
	{
		buttonsCollider.enabled=true;
	}
	
	public void onRefillBullets()
	{}
}
