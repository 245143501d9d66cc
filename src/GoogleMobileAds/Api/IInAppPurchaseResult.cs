using System;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handed to OnInAppPurchaseFinished and FireOnInAppPurchaseFinished, carrying the bought
    /// product ID and a way to finish the purchase.
    /// </summary>
    public interface IInAppPurchaseResult
    {

        /// <summary>
        /// It sends an IAB_FINISH_SUCCESS to the sender web_view.
        /// </summary>
        void FinishPurchase();


        /// <summary>
        /// The purchased product ID provided by the IInAppBillingService
        /// as defined in http://developer.android.com/guide/google/play/billing/billing_reference.html#getBuyIntent-java.lang.String-java.lang.String-java.lang.String-java.lang.String-
        /// </summary>
        string ProductId { get; }

    }
}
