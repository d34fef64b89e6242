using UnityEngine;
using UnityEngine.Purchasing;

namespace CompleteProject
{
    /// <summary>
    /// Buys the remove-ads product from the store. The "removeAds" flag that adSlash and AdManager
    /// read is set only when the store answers paid.
    /// </summary>
    public class IAPurchase : MonoBehaviour
    {
        public string removeAdsProductId = "remove_ads";

        public void buyAdsRemoval()
        {
            if (Store.Purchase(removeAdsProductId))
            {
                PlayerPrefs.SetInt("removeAds", 1);
            }
        }
    }
}
