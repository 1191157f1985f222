/*
 * Sets up the main menu. It records the kill total, slides the logo and buttons into place, and
 * preloads an interstitial. On the first menu visit of a session it shows launch content, and on
 * later visits it shows the interstitial. It also gives fuel its first value on a first run and
 * handles the play and sound buttons.
 */
using UnityEngine;
using System.Collections;

public class MainMenuScript : MonoBehaviour {
	GameObject DoorUp,DoorDown;
	GameObject PlayBtn,StoreBtn;
	public GameObject DialogPanel;
	static bool isPlayPressed = false;
	
	void Start () {	
		Constant.totalKilledEnemiesCount=PreferenceManager.totalKilledEnemies();
		Constant.Current_Scene =Constant.Scenes.MainMenu;

		StartCoroutine (animateButtons ());
		AdManager.LoadMopubInterstitial ();
		// A fuel value of -1 means nothing has been stored yet. In that case the value is set to
		// 1.0 and the tank is filled.
		if (PreferenceManager.getFuelValue () == -1.0f) {
		 PreferenceManager.setFuelValue(1.0f);
			FuelManager.FillFuel();
		}

		// Islaunched is a static on AdManager, so it stays set across scene loads for the rest of
		// the session.
		if(AdManager.Islaunched==false){
			AdManager.Islaunched=true;
			AdManager.ShowPHContent("game_launch");
		}
		else
			AdManager.ShowMopubInterstitial ();

   }			                                                  
	void Awake(){
		if(AdManager.bannerViewAtBottom!=null)
		{
		AdManager.HideAdmobBanner(AdManager.bannerViewAtBottom);
		}
		if (!AdManager.isTopBannerLoaded) {
				AdManager.ShowAdmobBanner(AdManager.bannerView);
		}

	}
	
	public IEnumerator animateButtons()
	{
		// Each element is first pushed off its place and then tweened back by the same amount. The
		// three tweens start one second apart: the button group first, then the logo, then Play.
		GameObject.Find ("mainmenubtns").transform.position = new Vector3 (GameObject.Find ("mainmenubtns").transform.position.x - 200, GameObject.Find ("mainmenubtns").transform.position.y - 200, 1);
		GameObject.Find ("Logo").transform.position = new Vector3 (GameObject.Find ("Logo").transform.position.x, GameObject.Find ("Logo").transform.position.y + 300, 1);
		GameObject.Find ("Play").transform.position = new Vector3 (GameObject.Find ("Play").transform.position.x - 300, GameObject.Find ("Play").transform.position.y, 1);
		iTween.MoveTo (GameObject.Find ("mainmenubtns"), new Vector3 (GameObject.Find ("mainmenubtns").transform.position.x + 200, GameObject.Find ("mainmenubtns").transform.position.y + 200, -2), 1);
		yield return new WaitForSeconds (1f);
			iTween.MoveTo (GameObject.Find ("Logo"), new Vector3 (GameObject.Find ("Logo").transform.position.x, GameObject.Find ("Logo").transform.position.y - 300, -2), 1);
		yield return new WaitForSeconds (1f);
		iTween.MoveTo (GameObject.Find ("Play"), new Vector3 (GameObject.Find ("Play").transform.position.x + 300, GameObject.Find ("Play").transform.position.y, -1), 1);
		yield return new WaitForSeconds (1f);

	}
	void Update () {

	}
	
	/// <summary>
	/// Always starts episode 1 and loads the scene "LevelMenu".
	/// </summary>
	void ButtonPlayPresssed()
	{
				Constant.Current_Scene =Constant.Scenes.EpisodeSelect;
				Constant.isUserPlayedGame = true;
			Constant.CURRENT_EPISODE=1;
				Application.LoadLevel("LevelMenu");
	}
	
	void ButtonSoundPresssed()
	{

		Constant.handleSound();
		Debug.Log("SoundPressed");
	}
	
	/// <summary>
	/// Removes the object tagged GameState if one exists. Nothing happens when none is found.
	/// </summary>
	void DestroyPrevGameState(){
		GameObject objGameState=GameObject.FindGameObjectWithTag("GameState");
		if(objGameState!=null){
			Destroy(objGameState);
		}
	}
	void OnLeaderBoardPressed(){
	}
}
