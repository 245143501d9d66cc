using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The game's ad set-up, kept across scene loads: loads an interstitial on Awake and makes,
/// shows and hides the banner.
/// </summary>
public class NewAdMobInit : MonoBehaviour {

	public static NewAdMobInit instance;

	[Header("Ad unit ids")]
	public string bannerId;
	public string interstitialId;

	public bool bannerLoaded;

	BannerView banner;
	InterstitialAd interstitial;

	void Awake () {
		instance = this;
		DontDestroyOnLoad(gameObject);
		RequestInterstitial();
	}

	// An interstitial shows once: the next one is made and loaded right after.
	void RequestInterstitial(){
		interstitial = new InterstitialAd(interstitialId);
		interstitial.LoadAd(new AdRequest());
	}

	public void ShowInterstitial(){
		if (interstitial.IsLoaded()) {
			interstitial.Show();
			RequestInterstitial();
		}
	}

	public void CreateBanner(){
		banner = new BannerView(bannerId, AdSize.Banner, AdPosition.Bottom);
		banner.LoadAd(new AdRequest());
		bannerLoaded = true;
	}

	public void ShowBanner(){
		banner.Show();
	}

	// LevelManager hides the banner on every way out, also when the level made none.
	public void HideBanner(){
		if (banner != null) {
			banner.Hide();
		}
	}
}
