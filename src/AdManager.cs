using GoogleMobileAds.Api;
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance = null;

    public bool removeAds;
    private BannerView bannerView;
    public static GoogleMobileAds.Api.InterstitialAd interAd;
    public static GoogleMobileAds.Api.InterstitialAd interAd2;
    
    private RewardBasedVideoAd rewardBasedVideo;



    public void remAds()
    {
    }

    public bool isRewardReady() {
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        return rewardBasedVideo.IsLoaded();
    }
    
    void Awake() {
        removeAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;

        // Each new AdManager overwrites the static instance; nothing destroys duplicates.
        instance = this;
        
            // The rewarded video is requested even when ads are removed, since reviving depends on
            // it.
            this.RequestRewardedVideo();
        
        DontDestroyOnLoad(gameObject);
    }
    

    void HandleOnAdClosed(object sender, EventArgs e)
    {
        
		// Waits five seconds after an interstitial closes before loading the next one of its kind.
		Invoke(sender == interAd2 ? "RequestVideoInterstitial" : "RequestInterstitial",5.0f);
    }

    void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        
		// Retries immediately with no delay or limit. This handler is shared by both
		// interstitials, so the sender tells which one to reload.
		if (sender == interAd2) RequestVideoInterstitial(); else RequestInterstitial();
    }

    void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
       
		// Retries the rewarded video after five seconds instead of immediately.
		Invoke("RequestRewardedVideo",5.0f);
    }

    void HandleRewardBasedVideoClosed(object sender, EventArgs e)
    {
       
		RequestRewardedVideo();
    }

    void revivePlayer() { 
			
		GameObject.FindGameObjectWithTag("gmc").GetComponent<GameController>().revivePlayer();
	}

    public void viewRewardVideo()
    {


        // Either way the second chance is used up, and the player is revived right after the ad is
        // shown, without waiting for it to finish or for a reward. If neither ad is loaded,
        // interAd2 is still shown.
        if (rewardBasedVideo.IsLoaded())
        {
            
            GameController.canUseSecondChance = false;
            rewardBasedVideo.Show();
        }else
        {
            GameController.canUseSecondChance = false;
            interAd2.Show();
        }
        revivePlayer();
    }

	public void InterstitialShow() {
        removeAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;

        if (!removeAds)
        {
            int interCount = PlayerPrefs.GetInt("inter", 0);
            // Only every third call can show an interstitial: the counter cycles 0,1,2 and is
            // saved in PlayerPrefs, so the count carries across sessions. If the ad is not loaded
            // on the zero turn, that slot is skipped.
            if (interCount == 0 && interAd.IsLoaded())
                interAd.Show();
            interCount = (interCount + 1) % 3;
            PlayerPrefs.SetInt("inter", interCount);
        }        
    }
    // Use this for initialization
    void Start()
    {
        // Banner and regular interstitial are only requested without the removeAds flag; the video
        // interstitial is always requested as the revive fallback.
        removeAds = PlayerPrefs.GetInt("removeAds", 0) == 0 ? false : true;
        if (!removeAds)
        {
            this.RequestBanner();
            this.RequestInterstitial();
        }
        this.RequestVideoInterstitial();

    }

    private void RequestBanner()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/BANNER_AD_UNIT_ID";
       

        // Create a banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.Banner, AdPosition.Bottom);
        
        // Load a banner ad.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void RequestInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/INTERSTITIAL_AD_UNIT_ID";
        // The one this replaces is released first.
        if (interAd != null) interAd.Destroy();
        interAd = new InterstitialAd(adUnitId);
        // Called when an ad request failed to load.
        interAd.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when the ad is closed.
        interAd.OnAdClosed += HandleOnAdClosed;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interAd.LoadAd(request);
    }

    public void RequestVideoInterstitial()
    {
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/VIDEO_INTERSTITIAL_AD_UNIT_ID";
        if (interAd2 != null) interAd2.Destroy();
        interAd2 = new InterstitialAd(adUnitId);
        // Called when an ad request failed to load.
        interAd2.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when the ad is closed.
        interAd2.OnAdClosed += HandleOnAdClosed;
        // Create an empty ad request.
        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        interAd2.LoadAd(request);
    }

    private void RequestRewardedVideo()
    {
        
        string adUnitId = "ca-app-pub-XXXXXXXXXXXXXXXX/REWARDED_AD_UNIT_ID";

        // Get singleton reward based video ad reference.
        this.rewardBasedVideo = RewardBasedVideoAd.Instance;

        // Called when an ad request failed to load. The singleton outlives each request, so a
        // handler added by an earlier request is taken off before it is added again.
        this.rewardBasedVideo.OnAdFailedToLoad -= this.HandleRewardBasedVideoFailedToLoad;
        this.rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        // Called when the ad is closed.
        this.rewardBasedVideo.OnAdClosed -= this.HandleRewardBasedVideoClosed;
        this.rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        AdRequest request = new AdRequest.Builder().Build();
        // Load the rewarded video ad with the request.
        this.rewardBasedVideo.LoadAd(request, adUnitId);

    }
}
