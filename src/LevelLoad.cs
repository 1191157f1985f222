/*
 * Runs the level-select screen, which shows one of four overlaid level pages and slides a new page
 * in from the right on a horizontal swipe. Start marks the completed levels with their stars and
 * lets startAnimation choose and slide in the first page from episode 1 progress. Update turns
 * swipes into DownButtonPressed (next page) or UpButtonPressed (previous page). The two counters
 * down and current must move together, and isAnimationComplete blocks swipes until the tween's
 * DoneAnimation callback snaps the page to Pos10 and enables input again.
 */
using UnityEngine;
using System.Collections;

public class LevelLoad : MonoBehaviour {

	
	/// <summary>
	/// Tween offsets use 850 units: a page is pushed 850 to the right and then tweened back by 850
	/// over one second.
	/// </summary>
	private GameObject LeveltoUnlock;
	public GameObject LevelUpTo40, LevelUpTo30, LevelUpTo20, LevelUpTo10;
	public GameObject nextButton, backButton;
	public GameObject[] Levels;
	private GameObject LevelHud;
	/// <summary>
	/// Which forward transition DownButtonPressed runs next: 1 brings in page 2, 2 brings in page
	/// 3, 3 brings in page 4.
	/// </summary>
	private int down = 0;
	private int up = 0;
	/// <summary>
	/// Page on screen, 1 to 4, matching LevelUpTo10 to LevelUpTo40.
	/// </summary>
	private int current = 1;
	/// <summary>
	/// Starts true, so swipes are accepted while Start's first slide-in is still running.
	/// </summary>
	private bool isAnimationComplete = true;
	/// <summary>
	/// Mouse x at button-down, compared at button-up to measure the swipe.
	/// </summary>
	private float startPos;
	/// <summary>
	/// Pos10 is the resting position every page is snapped back to in DoneAnimation.
	/// </summary>
	private Vector3 Pos10, Pos20, Pos30, Pos40;
	private float DOOR_OPEN_CLOSE_TIME = 0.1f;

	void Start()
	{
		Constant.Last_Scene =Constant.Scenes.LevelSelect;

		if (GameObject.Find ("BGMusic") != null) {
			if(GameObject.Find ("BGMusic").GetComponent<BGAudio>().audio.isPlaying==false)
		  			GameObject.Find("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
			}
		Constant.fromStoreToGamePlay=false;
		Constant.Current_Scene =Constant.Scenes.LevelSelect;


		StartCoroutine (startAnimation ());

		// Level numbers are 1-based, so Levels[i] is level i+1, and Levels needs at least
		// LEVELS_MADE entries.
		for (int i=0; i < Constant.LEVELS_MADE; i++) {
			if(PreferenceManager.GetIsLevelComplete(Constant.CURRENT_EPISODE, i+1)){
			Levels[i].transform.GetChild(0).gameObject.SetActive(true);
			Levels[i].GetComponent<tk2dSprite>().spriteId=1;
			int star_num=PreferenceManager.getLevelStars(Constant.CURRENT_EPISODE, i+1);
			// Children 1 to 3 are the star slots; all three are shown and the first star_num get
			// sprite ids 6, 7 and 8. For example, 2 stars gives slot 1 id 6 and slot 2 id 7, and
			// slot 3 keeps its sprite.
			for(int k=1;k<=3;k++)
			{
			Levels[i].transform.GetChild(k).gameObject.SetActive(true);
				if(k<=star_num)
				{
					Levels[i].transform.GetChild(k).gameObject.GetComponent<tk2dSprite>().spriteId=5+k;
				}
			}
			}
		}



		// StartCoroutine runs startAnimation up to its first yield before this line. In the
		// second, third and fourth branches this overrides the Pos10 set there, so Pos10 ends as
		// LevelUpTo10's unshifted position.
		Pos10 = LevelUpTo10.transform.position;
		Pos20 = LevelUpTo20.transform.position;
		Pos30 = LevelUpTo30.transform.position;
		Pos40 = LevelUpTo40.transform.position;
	}
    void unlockAllLevels(){
	}

	/// <summary>
	/// Hides the bottom banner if one is loaded and shows the top banner if it is not loaded yet.
	/// </summary>
	void Awake(){
		if(AdManager.isBottomBannerLoaded&&AdManager.bannerViewAtBottom!=null)
		{
			AdManager.HideAdmobBanner(AdManager.bannerViewAtBottom);
		}
		if(!AdManager.isTopBannerLoaded)
			AdManager.ShowAdmobBanner(AdManager.bannerView);
	}
	/// <summary>
	/// Chooses the opening page from the completion of episode 1 levels 1, 16, 31 and 46. For
	/// example, if levels 1 and 16 are complete but 31 is not, page 2 shows with down = current =
	/// 2. Any case that matches none of the first three tests lands on page 4.
	/// </summary>
	private IEnumerator startAnimation(){
		if (PreferenceManager.GetIsLevelComplete (1, 1) && PreferenceManager.GetIsLevelComplete (1, 16) == false) {
			LevelUpTo20.SetActive (false);
			LevelUpTo10.SetActive (true);
			LevelUpTo30.SetActive (false);
			LevelUpTo40.SetActive (false);
			// In this branch the shift and the Pos10 write happen one frame later, after Start has
			// already read positions.
			yield return new WaitForSeconds (0f);	
			Pos10 = LevelUpTo10.transform.position;
			LevelUpTo10.transform.position = new Vector3 (LevelUpTo10.transform.position.x + 850, LevelUpTo10.transform.position.y, LevelUpTo10.transform.position.z);
		   
			down = 1;
			current = 1;
			LeanTween.moveLocalX (LevelUpTo10, LevelUpTo10.transform.position.x - 850, 1f);
			yield return new WaitForSeconds (1f);
			backButton.SetActive	 (false);
			nextButton.SetActive	 (true);
		} else if (PreferenceManager.GetIsLevelComplete (1, 16) && PreferenceManager.GetIsLevelComplete (1, 31) == false) {
			LevelUpTo20.SetActive (true);
			LevelUpTo10.SetActive (false);
			LevelUpTo30.SetActive (false);
			LevelUpTo40.SetActive (false);
			down = 2;
			current = 2;
			Pos10 = LevelUpTo20.transform.position;
			LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x+850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
			LeanTween.moveLocalX (LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f);
			backButton.SetActive	 (true);
			nextButton.SetActive	 (true);
			yield return new WaitForSeconds (1f);
		} else if (PreferenceManager.GetIsLevelComplete (1, 31) && PreferenceManager.GetIsLevelComplete (1, 46) == false) {
			current = 3;
			LevelUpTo30.SetActive (true);
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			LevelUpTo40.SetActive (false);
			down = 3;
			Pos10 = LevelUpTo30.transform.position;
			LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x+850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);
			backButton.SetActive	 (true);
			nextButton.SetActive	 (true);
			LeanTween.moveLocalX (LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f);
			yield return new WaitForSeconds (1f);
		} else {
			LevelUpTo30.SetActive (false);
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			LevelUpTo40.SetActive (true);
			down = 4;
			current = 4;
			Pos10 = LevelUpTo40.transform.position;
			LevelUpTo40.transform.position = new Vector3(LevelUpTo40.transform.position.x+850,LevelUpTo40.transform.position.y,LevelUpTo40.transform.position.z);
			nextButton.SetActive	 (false);
			backButton.SetActive	 (true);
			LeanTween.moveLocalX (LevelUpTo40, LevelUpTo40.transform.position.x - 850, 1f);
			yield return new WaitForSeconds (1f);
		}
	}

	void Update()
	{
		// Swipes are ignored while a page tween is in flight; DoneAnimation resets the flag.
		if (!isAnimationComplete) {
			return;		
		}

		if(Input.GetMouseButtonDown(0))
		{
			startPos=Input.mousePosition.x;
		}
		else if(Input.GetMouseButtonUp(0))
		{
			// More than 100 pixels is a swipe. For example, pressing at x=400 and releasing at
			// x=250 gives -150, which is a leftward swipe and calls DownButtonPressed.
			float dis=Input.mousePosition.x-startPos;
			if(dis>100)
			{
				UpButtonPressed();
			}
			else if(dis<-100)
			{
				DownButtonPressed();
			}
		}
	}
	void LevelButtonPress(){
		
		RaycastHit hit;
		// The name of the hit collider must be the level number as text for int.Parse below.
		if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)){
			Debug.Log (hit.collider.name);
		}
		string ObjectName = hit.collider.name;
		int sceneNumber = int.Parse(ObjectName);
		
		
		
		// Level 1 starts gameplay directly while level 2 is still incomplete: it spends fuel and
		// refreshes the TopBar data. A completed level opens the upgrade scene instead, and any
		// other level does nothing.
		if(sceneNumber==1&&PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, sceneNumber+1)==false)
		{
			Constant.CURRENT_LEVEL=sceneNumber;
			Constant.isLevelSelected=true;
			Constant.fromStoreToGamePlay=true;
			FuelManager.UseFuel();
			GameObject.Find("TopBar").GetComponent<TopBarScript>().setGameData();
			
		}
		else if(PreferenceManager.GetIsLevelComplete (Constant.CURRENT_EPISODE, sceneNumber))
		{
			Constant.CURRENT_LEVEL=sceneNumber;
			Constant.isLevelSelected=true;
			Application.LoadLevel(Constant.SceneNames.UpgradeScene);
			
		}
		
	}
	void DownButtonPressed()
	{
		// Clamps down to at least 1, and a value above 3 means page 4 is already on screen. isLast
		// then stops every branch, so the call only increments down while current stays 4.
		if (down <= 0) {
						down = 0;
						down++;		
				}
		bool isLast = false;
		if (down > 3) {
					down = 3;
					isLast = true;		
				}
		// Only one branch can run per call, because none of them changes down.
		if (down == 1) {
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			LevelUpTo30.SetActive (false);
			LevelUpTo40.SetActive (false);
			isAnimationComplete = false;
			LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x+850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
			LevelUpTo20.SetActive (true);
			nextButton.SetActive	 (true);
			backButton.SetActive	 (true);

			// The page starts 850 units right of where it was and tweens back. Its completion
			// snaps it to Pos10 and enables input again.
			LeanTween.moveLocalX (LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo20));
			current++;
		}
		if (down == 2 && isLast == false) {
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			LevelUpTo30.SetActive (false);
			LevelUpTo40.SetActive (false);
			isAnimationComplete = false;
			LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x+850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);
			LevelUpTo30.SetActive (true);
			nextButton.SetActive	 (true);
			backButton.SetActive	 (true);
			LeanTween.moveLocalX (LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo30));
			current++;
		}
		if (down == 3 && isLast == false) {
			LevelUpTo10.SetActive (false);
			LevelUpTo20.SetActive (false);
			LevelUpTo30.SetActive (false);
			LevelUpTo40.SetActive (false);
			isAnimationComplete = false;
			LevelUpTo40.transform.position = new Vector3(LevelUpTo40.transform.position.x+850,LevelUpTo40.transform.position.y,LevelUpTo40.transform.position.z);
			LevelUpTo40.SetActive (true);
			nextButton.SetActive	 (false);
			backButton.SetActive	 (true);
			LeanTween.moveLocalX (LevelUpTo40, LevelUpTo40.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo40));
			current++;
		}
		// For example, from page 2 (down 2, current 2) the call shows page 3 and leaves down 3 and
		// current 3.
		down++;
		if (current > 4) {
				current = 4;
		}
		
	}
	private void UpButtonPressed(){
		// Shows page current-1 and decrements both counters. On page 1 there is no matching case,
		// so nothing happens. The back button is hidden only when page 1 comes in.
		switch (current) {

						case 2:
							LevelUpTo10.SetActive (false);
							LevelUpTo20.SetActive (false);
							LevelUpTo30.SetActive (false);
							LevelUpTo40.SetActive (false);
							isAnimationComplete = false;
							LevelUpTo10.transform.position = new Vector3(LevelUpTo10.transform.position.x+850,LevelUpTo10.transform.position.y,LevelUpTo10.transform.position.z);
							LevelUpTo10.SetActive (true);
				nextButton.SetActive	 (true);
									backButton.SetActive	 (false);

							LeanTween.moveLocalX (LevelUpTo10, LevelUpTo10.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo10));
							current--;
							down--;
							break;
						case 3:
							LevelUpTo10.SetActive (false);
							LevelUpTo20.SetActive (false);
							LevelUpTo40.SetActive (false);
							LevelUpTo30.SetActive (false);
							isAnimationComplete = false;
							nextButton.SetActive	 (true);
				backButton.SetActive	 (true);
							LevelUpTo20.transform.position = new Vector3(LevelUpTo20.transform.position.x+850,LevelUpTo20.transform.position.y,LevelUpTo20.transform.position.z);
							LevelUpTo20.SetActive (true);
							LeanTween.moveLocalX (LevelUpTo20, LevelUpTo20.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo20));
							current--;
							down--;
							break;
						case 4:
							LevelUpTo10.SetActive (false);
							LevelUpTo20.SetActive (false);
							LevelUpTo40.SetActive (false);
							LevelUpTo30.SetActive (false);
							isAnimationComplete = false;
							LevelUpTo30.transform.position = new Vector3(LevelUpTo30.transform.position.x+850,LevelUpTo30.transform.position.y,LevelUpTo30.transform.position.z);
				nextButton.SetActive	 (true);
									backButton.SetActive	 (true);
				LevelUpTo30.SetActive (true);
							LeanTween.moveLocalX (LevelUpTo30, LevelUpTo30.transform.position.x - 850, 1f).setOnComplete (() => DoneAnimation (LevelUpTo30));
							current--;
							down--;
							break;

				}
		
		
	}
	/// <summary>
	/// Tween completion callback: enables swipes again, snaps the page to the shared resting
	/// position, and enables the arrow button colliders.
	/// </summary>
	void DoneAnimation(GameObject page){
		isAnimationComplete = true;
		page.transform.position = Pos10;
		backButton.transform.collider.enabled = true;
		nextButton.transform.collider.enabled = true;
	}
	/// <summary>
	/// Marks the main menu as the current scene, then loads it.
	/// </summary>
	void BackButtonPressed(){
		Constant.Current_Scene = Constant.Scenes.MainMenu;
		Application.LoadLevel (Constant.SceneNames.MainMenu);
	}
}
