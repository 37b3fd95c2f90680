/*
 * Keeps one ad manager alive across scene loads and wraps the ads library's banner and
 * interstitial: a request builds and loads an ad, while hide, destroy and show act on the one
 * requested before.
 */
using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Requests and shows the Google banner and interstitial. The first GoogleAdsManager survives
/// scene loads; a later one destroys its own object.
/// </summary>
public class GoogleAdsManager : MonoBehaviour {

	public static GoogleAdsManager admobinstance = null;
	public static InterstitialAd interstitial;
	private BannerView bannerView;

	private string bannerAdUnitId = "YOUR_ADMOB_BANNER_ID";
	private string interstitialAdUnitId = "YOUR_ADMOB_INTERSTITIAL_ID";

	void Awake () {
		if (admobinstance == null)
			admobinstance = this;
		else if (admobinstance != this)
			Destroy (gameObject);

		DontDestroyOnLoad (gameObject);
	}

	public void RequestBanner () {
		bannerView = new BannerView (bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
		bannerView.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void HideBannerAds () {
		if (bannerView != null)
			bannerView.Hide ();
	}

	/// <summary>
	/// Clearing bannerView makes later hide and destroy calls do nothing until RequestBanner runs
	/// again.
	/// </summary>
	public void DestroyBannerAds () {
		if (bannerView != null) {
			bannerView.Destroy ();
			bannerView = null;
		}
	}

	/// <summary>
	/// The interstitial lives in a static field, so all managers share the one held ad, and each
	/// request replaces it.
	/// </summary>
	public void RequestInterstitial () {
		if (interstitial != null)
			interstitial.Destroy ();
		interstitial = new InterstitialAd (interstitialAdUnitId);
		interstitial.LoadAd (new AdRequest.Builder ().Build ());
	}

	public void ShowInterstitial () {
		if (interstitial.IsLoaded ())
			interstitial.Show ();
	}
}
