// Stand-in for the Google Mobile Ads API (GoogleMobileAds.Api), an ad service that can't be had
// here: an interstitial is loaded once its request is made; a banner shows when loaded and can be
// hidden and destroyed. What is shown is recorded for the host in Application.record.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public enum AdSize { Banner }
	public enum AdPosition { Bottom }

	public class BannerView
	{
		public BannerView (string adUnitId, AdSize size, AdPosition position) { }
		public void LoadAd (AdRequest request) { Application.record.Add ("banner shown"); }
		public void Hide () { Application.record.Add ("banner hidden"); }
		public void Destroy () { Application.record.Add ("banner destroyed"); }
	}

	public class InterstitialAd
	{
		bool loaded;
		public InterstitialAd (string adUnitId) { }
		public void LoadAd (AdRequest request) { loaded = true; }
		public bool IsLoaded () { return loaded; }
		public void Show () { Application.record.Add ("interstitial shown"); }
		public void Destroy () { loaded = false; }
	}
}
