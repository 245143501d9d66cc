#region

using System;
using System.Linq;

#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This is a handler for in-app purchases.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called when an in-app purchase is finished by the user and confirmed by Google.
        /// </summary>
        /// <param name="result">The result of an in-app purchase. </param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// This method corresponds to the Android BillingSecurity.isPurchaseValid(String) method defined in
        /// Google sample IInAppBillingService.
        /// Developers should hasten to consider implementing such a validation mechanism in their
        /// IInAppPurchaseHandler implementations based on Android's sample code validating
        /// in-app-purchases:
        /// http://developer.android.com/training/in-app-billing/purchase-iab-products.html#billing-service-security
        /// </summary>
        /// <param name="sku">The ProductId parameter of the WebViewCallback.onRequestInAppPurchase. </param>
        /// <returns>True if secure. </returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This property is for testing purposes only. In no ways you should make copies of your production-version key
        /// for the sake of testing. You must use a test/QA tools distribution releases, otherwise your app will suffer from
        /// several potentional issues including rejections of your paymente by Android's marketplace,
        /// and reject of your app by Apple's marketplace.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
