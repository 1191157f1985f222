/*
 * Keeps an ad controller alive across scene loads. It requests an interstitial and creates a
 * banner only while ads are not removed. Each ad method here only prints a log line.
 */
using UnityEngine;
public class MopubAdController : MonoBehaviour {
	
	
	public const string _adUnitIdInterstitial = "YOUR_INTERSTITIAL_AD_UNIT_ID";
	public const string _adUnitIdBanner       = "YOUR_BANNER_AD_UNIT_ID";

	// Use this for initialization
	void Start () {
		DontDestroyOnLoad (this.gameObject);

		if (AdManager.AdsRemoved == false) {
			RequestInterstitialAd ();
				CreateBanner();
						}
	}
	
	
	public void RequestInterstitialAd () {
		print ("-------- Request Interstitial -------------");
	}
	public void ShowInterstitialAd () {
		print ("-------- Show Interstitial -------------");
	}
	public void CreateBanner () {

		print ("-------- Create Banner -------------");
	}

	public void ShowBanner(bool showStatus)
	{
		print ("-------- Show Banner ---------------");
	}
	public void DestroyBanner()
	{
		print ("-------- Destroy Banner ---------------");
	}
}
