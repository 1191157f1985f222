/*
 * Runs in-app purchasing through the GoogleIAB plugin: it initializes billing once, starts
 * purchases, sends each purchase that awaits verification to a remote server as JSON, and grants
 * the product only when the server replies with status code "001". The static packageId holds the
 * product of the most recent purchase call, and the verification coroutine reads it to decide what
 * to grant, so only one purchase can be pending at a time. Granting consumes the product, adds
 * cash or gold through PreferenceManager and raises the static CashPurchased or GoldPurchased
 * events that store screens listen to. The ad-removal product stays owned and is re-applied from
 * inventory queries. OnEnable attaches the billing callbacks, and DontDestroyOnLoad keeps the
 * object and its coroutine alive across scene loads.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
public class InAppHandler : MonoBehaviour {
	/// <summary>
	/// Static events, so a subscriber stays referenced until it detaches, as InAppScreenHandler
	/// does in OnDisable.
	/// </summary>
	public static event Action<bool> AdStatusRecieved;
	/// <summary>
	/// Carries the number of cash units granted, for example 250 for sab.250cash.
	/// </summary>
	public static event Action<int> CashPurchased;
	/// <summary>
	/// Carries the number of gold bars granted, for example 10 for sca.10bars.
	/// </summary>
	public static event Action<int> GoldPurchased;
	public static event Action ContinuePurchased;
	public static event Action AirstrikePurchased;
	/// <summary>
	/// Product id of the purchase in progress, set by the purchase methods before
	/// GoogleIAB.purchaseProduct. WaitForRequest grants it on a successful verification and then
	/// clears it, so a second purchase started before the reply overwrites it.
	/// </summary>
	public static string packageId = string.Empty;
	/// <summary>
	/// Guards initialize so GoogleIAB.init runs once per process, even though both this class and
	/// InAppScreenHandler call initialize from Start.
	/// </summary>
	private static bool initialized = false;
	public static bool areAdsDisabled = false;
	// The purchase verification server.
	public static string verifyUrl = "http://203.0.113.10/inapp/index.php/api/inapp/verify";
	private HUDScript mHud = null;

	/// <summary>
	/// Makes sure the background music is playing, keeps this object across scene loads and then
	/// initializes billing.
	/// </summary>
	public void Start () {
		EventLogManager.logGAEvents ("Level" + Constant.CURRENT_LEVEL + ":Store");
		if (GameObject.Find ("BGMusic") != null) {
			if(!GameObject.Find ("BGMusic").GetComponent<BGAudio>().audio.isPlaying){
				GameObject.Find ("BGMusic").GetComponent<BGAudio>().PlayGameMusic();
			}
		}
		InAppHandler[] ins = FindObjectsOfType<InAppHandler> ();
		foreach (InAppHandler item in ins) {
		}
		// Without this, loading another scene would destroy the object, OnDisable would detach the
		// billing callbacks and a running WaitForRequest would stop before granting.
		DontDestroyOnLoad (this);
		InAppHandler.initialize ();
	}
	
	/// <summary>
	/// Static so store screens can call it without a reference; every call after the first only
	/// logs.
	/// </summary>
	public static void initialize(){
		if (!initialized) {
			// Enter the public key for your app here, found in Dev Console under Services & APIs
			string key = "YOUR_GOOGLE_PLAY_PUBLIC_KEY";
			GoogleIAB.init(key);
			initialized = true;
		} else {
			Debug.Log("InApp Already initialized.");
		}
	}
	/// <summary>
	/// Every += here has a matching -= in OnDisable, so the plugin's static events never call into
	/// a disabled or destroyed handler.
	/// </summary>
	private void OnEnable(){
		GoogleIABManager.billingSupportedEvent += billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent += billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent += queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent += purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent += purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent += consumePurchaseFailedEvent;
	}
	void AdStatus (bool status)
	{
		print ("Ad Status = "+status);
	}
	private void OnDisable(){
		GoogleIABManager.billingSupportedEvent -= billingSupportedEvent;
		GoogleIABManager.billingNotSupportedEvent -= billingNotSupportedEvent;
		GoogleIABManager.queryInventorySucceededEvent -= queryInventorySucceededEvent;
		GoogleIABManager.purchaseCompleteAwaitingVerificationEvent -= purchaseCompleteAwaitingVerificationEvent;
		GoogleIABManager.purchaseSucceededEvent -= purchaseSucceededEvent;
		GoogleIABManager.purchaseFailedEvent -= purchaseFailedEvent;
		GoogleIABManager.consumePurchaseSucceededEvent -= consumePurchaseSucceededEvent;
		GoogleIABManager.consumePurchaseFailedEvent -= consumePurchaseFailedEvent;
	}	

	#region Product Database Operations
	private void billingSupportedEvent(){
		Debug.Log( "billingSupportedEvent" );
		
		// these ids match items in our Google dev console. These should be mapped to your iTunesConnect ids if on iOS.
		var skus = new string[]
		{
			"sca.skiplvl",
			"sca.brefill",
			"sca.noads",
			"sca.10bars",
			"sca.50bars",
			"sca.100bars",
			"sca.200bars",
			"sca.500bars",
			 "sca.750bars",
			"sab.250cash",
			"sab.500cash",
			"sab.1000cash",
			"sab.2500cash",
			"sab.5000cash"
		};
	}
	/// <summary>
	/// Asks the store for the owned state of the ad-removal product only; the answer arrives in
	/// queryInventorySucceededEvent, which re-applies it.
	/// </summary>
	public static void restorePurchase(){
		Debug.Log ("Inside restore purchase ");
		// these ids match items in our Google dev console. These should be mapped to your iTunesConnect ids if on iOS.
		var skus = new string[]
			{
				"sca.noads",
		};
		GoogleIAB.queryInventory( skus );
	}
	private void billingNotSupportedEvent( string error ){
		Debug.Log( "billingNotSupportedEvent: " + error );
	}
	/// <summary>
	/// Grants sca.noads at most once, even if it appears more than once in the owned list; other
	/// owned products are ignored here.
	/// </summary>
	private void queryInventorySucceededEvent( List<GooglePurchase> purchases, List<GoogleSkuInfo> skus ){
		Prime31.Utils.logObject( purchases );
		Prime31.Utils.logObject( skus );
		Debug.Log ("queryInventorySucceededEvent ");
		foreach(GooglePurchase owned in purchases){
			if(owned.productId.Equals("sca.noads")){
				updateDataOnInAppSuccess("sca.noads");
				break;
			}
		}
	}
	/// <summary>
	/// Nothing is granted here; the grant waits for the server reply handled in WaitForRequest.
	/// </summary>
	private void purchaseCompleteAwaitingVerificationEvent( string purchaseData, string signature ){
		Debug.Log( "purchaseCompleteAwaitingVerificationEvent. purchaseData: " + purchaseData + ", signature: " + signature );
		verifyReceiptForAndroid (purchaseData, signature);
	}

	/// <summary>
	/// Builds the request body by string formatting and posts it to verifyUrl. The hash field is
	/// the MD5 of the raw purchase data, while signed_data carries its URL-escaped form. Returns
	/// the request so a caller can watch it, while WaitForRequest handles the reply.
	/// </summary>
	public WWW verifyReceiptForAndroid(string purchaseData, string signature){
		string variab1 = CalculateMD5Hash (purchaseData);
		// Escaping turns the quotes and braces of the purchase JSON into percent codes, so it can
		// sit inside a quoted field of the outer JSON.
		string statements = WWW.EscapeURL(purchaseData);
		string dataToVerify1 = string.Format("\"api_key\" : {0}, \"game_package\" : {1} , \"hash\" : {2} , \"signature\" : {3} , \"signed_data\" : {4}",
		                                    "\"YOUR_API_KEY\"",
		                                    "\"com.example.stickman.commando.attack\"",
		                                   "\""+ variab1 +"\"",
		                                   "\""+ signature +"\"",
		                                   "\""+ statements+"\"");

		// Doubled braces in a format string are literal, so this wraps the fields in { and } to
		// form one JSON object.
		dataToVerify1 = string.Format("{{{0}}}", dataToVerify1);
		Debug.LogError ("verifyReceipt: sending verification request");

		Hashtable headers = new Hashtable ();
		headers.Add ("Content-Type","application/json");
		UTF8Encoding encoding = new UTF8Encoding();
		// Passing a body makes WWW send a POST with the given headers.
		var www = new WWW (verifyUrl, encoding.GetBytes (dataToVerify1), headers);
		StartCoroutine( WaitForRequest( www ) );
		return www; //not required, but you can access the WWW object used in this method to validate from your own loops.
	}

	/// <summary>
	/// Returns the MD5 digest as 32 uppercase hex characters, two per byte; a byte of 10 becomes
	/// "0A". The input is encoded as ASCII first, so each non-ASCII character is hashed as '?'.
	/// </summary>
	public string CalculateMD5Hash(string input)
	{
		// step 1, calculate MD5 hash from input
		MD5 md5 = System.Security.Cryptography.MD5.Create();
		byte[] inputBytes = System.Text.Encoding.ASCII.GetBytes(input);
		byte[] hash = md5.ComputeHash(inputBytes);
		
		// step 2, convert byte array to hex string
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < hash.Length; i++)
		{
			sb.Append(hash[i].ToString("X2"));
		}
		return sb.ToString();
	}
	/// <summary>
	/// A transport error ends the coroutine with nothing granted. Otherwise the reply is parsed as
	/// a JSON object and its status_code string is compared with "001": a match grants the product
	/// recorded in packageId, anything else only logs.
	/// </summary>
	IEnumerator WaitForRequest( WWW www )
	{
		// wait for the verification server request
		yield return www;
		
		Debug.Log ("++++++++***********++    "+www.error);
		// print the results to the log if all went well
		if( www.error == null )
		{
			string response = www.text;
			Debug.Log ("+++++++++++++++++++++++++++    "+response);
			IDictionary search = (IDictionary)MiniJSON_InAPP.jsonDecode(response);
			Debug.Log ("Debugging for dictionary    "+search["status_code"]);
			string statusCode = (string)search["status_code"];
			if(statusCode.Equals("001")){
				Debug.Log("Purchase successful with Product_id: "+packageId);
				updateDataOnInAppSuccess(packageId);
				// Cleared so the pending slot stays empty until the next purchase call sets it.
				packageId = string.Empty;
			}
			else{
				Debug.Log("Fake Purchase");
			}
		}
	}
	private void purchaseSucceededEvent( GooglePurchase purchase ){
		Debug.Log( "purchaseSucceededEvent: " + purchase );
	}
	/// <summary>
	/// Each if tests one id, so at most one block runs for a given id and an unknown id changes
	/// nothing. Consumable products are consumed first so they can be bought again, then currency
	/// is added, the event raised and revenue logged as price times 100 truncated to an int: a
	/// price of 2.5 logs 250. Cash ids map in order to InAppPriceForCash[0..4], gold ids to
	/// InAppPriceForGold[0..5].
	/// </summary>
	private void updateDataOnInAppSuccess(string productID){
		if(productID.Equals("sab.250cash")){
			GoogleIAB.consumeProduct("sab.250cash");
			PreferenceManager.addGameCoins(250);
			CashPurchased(250);
			EventLogManager.logGABusinessEvents("Store:IAP:Success" , (int)(Constants.InAppPriceForCash[0]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+250+":Success" );
		}
		if(productID.Equals("sab.500cash")){
			GoogleIAB.consumeProduct("sab.500cash");
			PreferenceManager.addGameCoins(500);
			CashPurchased(500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[1]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+500+":Success" );
		}
		if(productID.Equals("sab.1000cash")){
			GoogleIAB.consumeProduct("sab.1000cash");
			PreferenceManager.addGameCoins(1000);
			CashPurchased(1000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[2]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+1000+":Success" );
		}
		if(productID.Equals("sab.2500cash")){
			GoogleIAB.consumeProduct("sab.2500cash");
			PreferenceManager.addGameCoins(2500);
			CashPurchased(2500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[3]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+2500+":Success" );
		}
		if(productID.Equals("sab.5000cash")){
			GoogleIAB.consumeProduct("sab.5000cash");
			PreferenceManager.addGameCoins(5000);
			CashPurchased(5000);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[4]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+5000+":Success" );
		}
		if(productID.Equals(string.Empty)){
			GoogleIAB.consumeProduct(string.Empty);
			PreferenceManager.addGameCoins(0);
			CashPurchased(0);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForCash[5]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Cash"+0+":Success" );
		}
		if(productID.Equals("sca.10bars")){
			GoogleIAB.consumeProduct("sca.10bars");
			PreferenceManager.addGameGold(10);
			GoldPurchased(10);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[0]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+10+":Success" );
		}
		if(productID.Equals("sca.50bars")){
			GoogleIAB.consumeProduct("sca.50bars");
			PreferenceManager.addGameGold(50);
			GoldPurchased(50);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[1]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+50+":Success" );
		}
		if(productID.Equals("sca.100bars")){
			GoogleIAB.consumeProduct("sca.100bars");
			PreferenceManager.addGameGold(100);
			GoldPurchased(100);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[2]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+100+":Success" );
		}
		if(productID.Equals("sca.200bars")){
			GoogleIAB.consumeProduct("sca.200bars");
			PreferenceManager.addGameGold(200);
			GoldPurchased(200);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[3]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+200+":Success" );
		}
		if(productID.Equals("sca.500bars")){
			GoogleIAB.consumeProduct("sca.500bars");
			PreferenceManager.addGameGold(500);
			GoldPurchased(500);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[4]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+500+":Success" );
		}
		if(productID.Equals("sca.750bars")){
			GoogleIAB.consumeProduct("sca.750bars");
			PreferenceManager.addGameGold(750);
			GoldPurchased(750);
			EventLogManager.logGABusinessEvents("Store:IAP:Success", (int)(Constants.InAppPriceForGold[5]*100));
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"Gold"+750+":Success" );
		}
		
		// Ad removal is not consumed, so it stays owned and can be found again by restorePurchase
		// or after an Item Already Owned failure; its revenue is logged as a fixed 99.
		if(productID.Equals("sca.noads")){
			Debug.Log("ads removed");
			AdManager.AdsRemoved = true;
			AdManager.hideAdmob();
			EventLogManager.logGABusinessEvents("Store:IAP:Success" , 99);
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"RemoveAds:Success" );
		}
		// Consumed, then applied to the HUD of the current scene.
		if(productID.Equals("sca.skiplvl")){
			GoogleIAB.consumeProduct("sca.skiplvl");
			onSkipLevelSuccess();
			EventLogManager.logGABusinessEvents("Store:IAP:Success" , 99);
			EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+"SkipLevel:Success" );
		}
		// Raises no event and logs no revenue; it only consumes the product and has the HUD update
		// its bullet status.
		if(productID.Equals("sca.brefill")){
			GoogleIAB.consumeProduct("sca.brefill");
			GameObject.Find("HUD").GetComponent<HUDScript>().updateBulletStatus();
		}
	}
	/// <summary>
	/// Logs each failure. When the error text says the item is already owned, it queries the
	/// ad-removal product so an earlier purchase is re-applied through
	/// queryInventorySucceededEvent.
	/// </summary>
	private void purchaseFailedEvent( string error ){
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+":IAP:Fail" );
		Debug.Log( "purchaseFailedEvent: " + error );
		if(error.Contains("Item Already Owned")){
			Debug.Log("Item Already Owned, now querying");
			var skus = new string[]
			{
				"sca.noads",
			};
			GoogleIAB.queryInventory( skus );
		}
	}

	/// <summary>
	/// Needs an object named HUD in the scene; the null check only covers a missing HUDScript
	/// component on it.
	/// </summary>
	private void onSkipLevelSuccess(){
		HUDScript hud = GameObject.Find("HUD").GetComponent<HUDScript>();
		if(hud != null){
			hud.skipLevel();
		}
	}

	private void consumePurchaseSucceededEvent( GooglePurchase purchase )
	{
		Debug.Log( "consumePurchaseSucceededEvent: " + purchase );
	}
	private void consumePurchaseFailedEvent( string error )
	{
		Debug.Log( "consumePurchaseFailedEvent: " + error );
	}
	
	#endregion
	/// <summary>
	/// Records sca.noads as the pending product before starting the purchase, so the verification
	/// reply grants it.
	/// </summary>
	public static void Purchase_AdRemoval(){
		cosumeAdTest ();
		packageId="sca.noads";
		GoogleIAB.purchaseProduct ("sca.noads");
	}
	/// <summary>
	/// The id must match one handled in updateDataOnInAppSuccess for the verified purchase to grant
	/// anything.
	/// </summary>
	public  void purchasItem(string itemID){
		cosumeAdTest ();
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+":IAP" );
		packageId=itemID;
		GoogleIAB.purchaseProduct (itemID);
	}
	/// <summary>
	/// Same steps as purchasItem, but static so it can be called without an instance.
	/// </summary>
	public static  void purchaseBullets(string itemID){
		cosumeAdTest ();
		EventLogManager.logGAEvents("Level" + Constant.CURRENT_LEVEL+":IAP" );
		packageId=itemID;
		GoogleIAB.purchaseProduct (itemID);
	}
	public void consumeProduct(string itemID){
		GoogleIAB.consumeProduct (itemID);
	}
	/// <summary>
	/// Consumes the reserved Android test product so a test purchase of it can be repeated; each
	/// purchase method calls this first.
	/// </summary>
	public static void cosumeAdTest(){
		//test purchase.
		GoogleIAB.consumeProduct ("android.test.purchased");
	}
}
