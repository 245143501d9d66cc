// Stand-in for the Google Mobile Ads SDK: no network, no ads shown; a load completes at once.
// It only records what the game asked of it.
namespace GoogleMobileAds.Api {

	public class AdSize {
		public static readonly AdSize Banner = new AdSize();
	}

	public class AdRequest { }

	public class BannerView {
		public bool shown;
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }
		/// <summary>A loaded banner shows, as the SDK's does.</summary>
		public void LoadAd(AdRequest request) { shown = true; }
		public void Show() { shown = true; }
		public void Hide() { shown = false; }
	}

	public class InterstitialAd {
		bool loaded;
		/// <summary>Interstitials shown in all; the host resets it.</summary>
		public static int shows;
		public InterstitialAd(string adUnitId) { }
		public void LoadAd(AdRequest request) { loaded = true; }
		public bool IsLoaded() => loaded;
		/// <summary>A load shows once, as the SDK's does.</summary>
		public void Show() { if (loaded) shows++; loaded = false; }
	}
}
