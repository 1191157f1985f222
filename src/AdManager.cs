/*
 * Sends ad requests to the Google Mobile Ads banner and interstitial views, to every
 * MopubAdController in the scene and to PlayHavenManager. Each request is skipped while AdsRemoved
 * is true. The two banner views, top and bottom, are created when the class is first used. Showing
 * or hiding a banner records its state in the matching flag. Hiding is not gated by AdsRemoved, so
 * hideAdmob clears both flags either way.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Banners, interstitials and placements; once ads are removed, nothing is shown.
/// </summary>
public static class AdManager {

	const string bannerAdUnitId = "YOUR_ADMOB_BANNER_AD_UNIT_ID";
	const string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";

	/// <summary>
	/// Both views use the same unit id and differ only in screen position.
	/// </summary>
	public static BannerView bannerView = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Top);
	public static BannerView bannerViewAtBottom = new BannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
	public static bool isTopBannerLoaded;
	public static bool isBottomBannerLoaded;
	public static bool Islaunched;
	public static bool AdsRemoved;
	static InterstitialAd interstitial;

	public static void ShowAdmobBanner(BannerView banner) {
		if (!AdsRemoved) {
			banner.LoadAd(new AdRequest.Builder().Build());
			banner.Show();
			// The flag is set right after the request, without waiting for the ad to finish
			// loading.
			setBannerLoaded(banner, true);
		}
	}

	public static void HideAdmobBanner(BannerView banner) {
		banner.Hide();
		setBannerLoaded(banner, false);
	}

	static void setBannerLoaded(BannerView banner, bool loaded) {
		// The check is by reference: any view other than bannerView counts as the bottom banner.
		if (banner == bannerView) {
			isTopBannerLoaded = loaded;
		} else {
			isBottomBannerLoaded = loaded;
		}
	}

	public static void hideAdmob() {
		HideAdmobBanner(bannerView);
		HideAdmobBanner(bannerViewAtBottom);
	}

	public static void RequestAdMobInterstitial() {
		if (!AdsRemoved) {
			// Each request replaces the stored interstitial with a new one.
			interstitial = new InterstitialAd(interstitialAdUnitId);
			interstitial.LoadAd(new AdRequest.Builder().Build());
		}
	}

	public static void LoadMopubInterstitial() {
		if (!AdsRemoved) {
			// The call goes to every controller found in the scene; with none found, nothing
			// happens.
			foreach (MopubAdController mopub in Object.FindObjectsOfType<MopubAdController>()) {
				mopub.RequestInterstitialAd();
			}
		}
	}

	public static void ShowMopubInterstitial() {
		if (!AdsRemoved) {
			foreach (MopubAdController mopub in Object.FindObjectsOfType<MopubAdController>()) {
				mopub.ShowInterstitialAd();
			}
		}
	}

	public static void ShowPHContent(string placement) {
		if (!AdsRemoved) {
			PlayHavenManager.instance.ContentRequest(placement);
		}
	}
}
