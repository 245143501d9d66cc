/*
 * Platform banner operations: create with a size and position, load a request, then show, hide or
 * destroy it.
 */
using GoogleMobileAds.Api;
namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsBannerClient
	{
		void CreateBannerView (string adUnitId, AdSize adSize, AdPosition position);
		
		void LoadAd(AdRequest request);
		
		void ShowBannerView();
	
		void HideBannerView();
	
		void DestroyBannerView();
	}
}
