// Stand-in for the Google Mobile Ads and PlayHaven plug-ins: nothing is shown; each request is recorded in AdLog.
using System.Collections.Generic;

public static class AdLog
{
	public static readonly List<string> requests = new List<string>();

	internal static void reset()
	{
		requests.Clear();
		PlayHavenManager.instance = new PlayHavenManager();
	}
}

public class PlayHavenManager
{
	public static PlayHavenManager instance = new PlayHavenManager();

	internal PlayHavenManager() { }

	public void ContentRequest(string placement) { AdLog.requests.Add("PlayHaven.ContentRequest " + placement); }
}

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize Banner = new AdSize();

		AdSize() { }
	}

	public enum AdPosition
	{
		Top,
		Bottom
	}

	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}

	public class BannerView
	{
		readonly AdPosition position;

		/// <summary>
		/// The ad unit id and size are ignored here; only the position is kept, for the log
		/// entries, while the real BannerView uses both to request its ad.
		/// </summary>
		public BannerView(string adUnitId, AdSize size, AdPosition position) { this.position = position; }

		public void LoadAd(AdRequest request) { AdLog.requests.Add("BannerView.LoadAd " + position); }
		public void Show() { AdLog.requests.Add("BannerView.Show " + position); }
		public void Hide() { AdLog.requests.Add("BannerView.Hide " + position); }
	}

	public class InterstitialAd
	{
		public InterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) { AdLog.requests.Add("InterstitialAd.LoadAd"); }
	}
}
