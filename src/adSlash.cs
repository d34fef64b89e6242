/*
 * Shows or hides a remove-ads object from the removeAds preference, where any nonzero value means
 * ads are removed.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using CompleteProject;

public class adSlash : MonoBehaviour
{
    public IAPurchase purchase;

    void Start()
    {
        // Hidden at start unless ads are already removed.
        bool noAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;
        Debug.Log("remove ads = " + PlayerPrefs.GetInt("removeAds", 0));
        if (!noAds)
        {
            gameObject.SetActive(false);
        }
        
    }

    void OnEnable()
    {
        bool noAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;
        if (!noAds)
        {
            purchase.buyAdsRemoval();
            // Read again after buyAdsRemoval: if now set, the AdManager on the object tagged adm
            // is updated, otherwise the object hides itself.
            noAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;
            if (noAds)
            {
                GameObject.FindGameObjectWithTag("adm").GetComponent<AdManager>().removeAds = noAds;
            }
            else
            {
                Debug.Log("ads removal purchase fail");
                gameObject.SetActive(false);
            }
        }
    }
}
