/*
 * Drives the store screen: Start slides the main menu, marks the current scene as Store,
 * initializes billing through InAppHandler and refreshes the top bar, leaving only the main
 * container visible. While enabled it listens to InAppHandler's static purchase events and
 * refreshes the top bar when cash or gold is granted. Panel switches run as coroutines that set
 * Constant.Current_Scene, swap which container is active and slide the newly shown one in from the
 * right. Purchases go through InAppHandler's static methods, and the back button either returns to
 * gameplay in place or loads the level select scene.
 */
using UnityEngine;
using System.Collections;

public class InAppScreenHandler : MonoBehaviour {

	/// <summary>
	/// Assigned in the Inspector; each show or hide swaps MainContainer with one of the two panels.
	/// </summary>
	[SerializeField]
	private GameObject CashPanel;
	[SerializeField]
	private GameObject GoldPanel;
	[SerializeField]
	private GameObject MainContainer;
	[SerializeField]
	private GameObject TopBar;
	
	/// <summary>
	/// Found by name in Start, so an object named InAppHandler must exist in the scene.
	/// </summary>
	private InAppHandler inapp;
	
	/// <summary>
	/// Resets fromStoreToGamePlay, which BackButtonPressed sets when returning to gameplay. Calling
	/// initialize again is harmless because its static flag skips repeat setup.
	/// </summary>
	void Start () {
		Constant.fromStoreToGamePlay = false;
		StartCoroutine (startAnimation ());
		GA.Log ("Level" + Constant.CURRENT_LEVEL + ":Store");
		inapp = GameObject.Find ("InAppHandler").GetComponent<InAppHandler> ();
		Constant.Current_Scene = Constant.Scenes.Store;
		
		InAppHandler.initialize ();
		reloadCash ();
		MainContainer.SetActive (true);
		CashPanel.SetActive (false);
		GoldPanel.SetActive (false);
		AdManager.ShowPHContent("store_open");
	}

	/// <summary>
	/// Slides MainContainer 850 units left over one second; a container at x = 900 ends at x = 50.
	/// </summary>
	IEnumerator startAnimation(){
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x - 850f, MainContainer.transform.position.y,
		                                           MainContainer.transform.position.z), 1);
		yield return new WaitForSeconds(1f);
	}
	
	/// <summary>
	/// Paired with removals in OnDisable, so InAppHandler never calls into a disabled store screen.
	/// </summary>
	private void OnEnable(){
		InAppHandler.AdStatusRecieved += AdStatus;
		InAppHandler.CashPurchased += updateCash;
		InAppHandler.GoldPurchased += updateGold;
	}
	
	private void OnDisable(){
		InAppHandler.AdStatusRecieved -= AdStatus;
		InAppHandler.CashPurchased -= updateCash;
		InAppHandler.GoldPurchased -= updateGold;
	}
	
	
	/// <summary>
	/// Both purchase callbacks ignore the amount for display and refresh the whole top bar through
	/// setGameData.
	/// </summary>
	void updateCash (int c)
	{
		print ("cash bought"+c);
		reloadCash ();
	}
	void updateGold (int c)
	{
		print ("cash bought"+c);
		reloadGold ();
	}
	private void reloadGold(){
		GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setGameData ();
	}
	private void reloadCash(){
		GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setGameData ();
	}
	/// <summary>
	/// When the status is true, marks ads as removed and hides the banner, the same steps
	/// InAppHandler takes for sca.noads.
	/// </summary>
	void AdStatus (bool status)
	{
		print ("Ad Status = "+status);
		if(status)
		{
			AdManager.AdsRemoved = true;
			AdManager.hideAdmob();
		}
	}

	void FreeGoldBtn(){
	}

	/// <summary>
	/// InAppHandler.restorePurchase only checks the ad-removal product.
	/// </summary>
	void restorePurchase(){
		InAppHandler.restorePurchase();
	}

	
	void showCashPanel(){
		StartCoroutine (ShowCashPanelAnim ());
	}
	
	/// <summary>
	/// Moves CashPanel 800 units right and tweens it back over one second, so it slides in from the
	/// right: a panel at x = 0 jumps to 800 and ends at 0.
	/// </summary>
	IEnumerator ShowCashPanelAnim(){
		Constant.Current_Scene = Constant.Scenes.BuyCash;
		MainContainer.SetActive (false);
		CashPanel.SetActive (true);
		CashPanel.transform.position = new Vector3 (CashPanel.transform.position.x + 800.0f, CashPanel.transform.position.y, 
		                                            CashPanel.transform.localPosition.z);
		iTween.MoveTo (CashPanel, new Vector3 (CashPanel.transform.position.x - 800f, CashPanel.transform.position.y,
		                                       CashPanel.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1f);
	}
	
	public void  hideCashPanel(){
		StartCoroutine (HideCashPanelAnim ());
	}
	
	/// <summary>
	/// Reverse of ShowCashPanelAnim: restores the Store scene state and slides MainContainer in
	/// from 800 units to the right.
	/// </summary>
	IEnumerator HideCashPanelAnim() {
		Constant.Current_Scene = Constant.Scenes.Store;
		
		CashPanel.SetActive (false);
		MainContainer.SetActive (true);
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x + 800.0f, MainContainer.transform.position.y, 
		                                                MainContainer.transform.localPosition.z);
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x - 800f, MainContainer.transform.position.y,
		                                           MainContainer.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1f);
	}
	
	void showGoldPanel(){

		StartCoroutine (ShowGoldPanelAnim ());
	}
	
	/// <summary>
	/// Same slide-in as ShowCashPanelAnim, for the gold panel and the BuyGold scene state.
	/// </summary>
	IEnumerator ShowGoldPanelAnim(){
		Constant.Current_Scene = Constant.Scenes.BuyGold;
		MainContainer.SetActive (false);
		GoldPanel.SetActive (true);
		GoldPanel.transform.position = new Vector3 (GoldPanel.transform.position.x + 800.0f, GoldPanel.transform.position.y, 
		                                            GoldPanel.transform.localPosition.z);
		iTween.MoveTo (GoldPanel, new Vector3 (GoldPanel.transform.position.x - 800f, GoldPanel.transform.position.y,
		                                       GoldPanel.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1f);
	}
	/// <summary>
	/// Returns from the gold panel the same way HideCashPanelAnim returns from the cash panel.
	/// </summary>
	IEnumerator HideGoldPaneAnim() {
		Constant.Current_Scene = Constant.Scenes.Store;
		
		GoldPanel.SetActive (false);
		MainContainer.SetActive (true);
		MainContainer.transform.position = new Vector3 (MainContainer.transform.position.x + 800.0f, MainContainer.transform.position.y, 
		                                                MainContainer.transform.localPosition.z);
		iTween.MoveTo (MainContainer, new Vector3 (MainContainer.transform.position.x - 800f, MainContainer.transform.position.y,
		                                           MainContainer.transform.localPosition.z), 1);
		yield return new WaitForSeconds(1f);
	}
	public void  hideGoldPanel(){
		StartCoroutine (HideGoldPaneAnim ());

	}
	
	/// <summary>
	/// The grant happens later, in InAppHandler, once the server verifies the purchase.
	/// </summary>
	private void removeADs(){
		GA.Log("Level" + Constant.CURRENT_LEVEL+":IAP" );		
		
		InAppHandler.Purchase_AdRemoval();
	}
	
	private void resetAds(){
	}
	/// <summary>
	/// When the last scene was gameplay, no scene is loaded: the scene state and
	/// fromStoreToGamePlay are set and the top bar refreshed. Otherwise the level select scene is
	/// loaded.
	/// </summary>
	public void BackButtonPressed()
	{	
		if(Constant.Last_Scene.Equals(Constant.Scenes.Gameplay))
		{
			Constant.Current_Scene = Constant.Scenes.Gameplay;
			Constant.fromStoreToGamePlay = true;
			GameObject.Find ("TopBar").GetComponent<TopBarScript> ().setGameData ();
		}else{
			Constant.Current_Scene = Constant.Scenes.LevelSelect;
			Application.LoadLevel (Constant.SceneNames.Level_Select);
		}	
	}
}
