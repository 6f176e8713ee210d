using UnityEngine;
using System;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {
	
	public string publisherID;
	public string appID;
	public string appSignature;
	/// <summary>
	/// Becomes true only inside the banner's OnAdLoaded handler, so until the first banner loads
	/// Show keeps trying to create one and Hide does nothing.
	/// </summary>
	bool bannerCreated;

	public float timeBetweenInterstitials = 30.0f;

	/// <summary>
	/// 0 means no interstitial has been shown yet; each show resets it to 0.01 and Update then adds
	/// the frame time.
	/// </summary>
	public float lastShown = 0;
    public bool shownFirstInterstitial = false;
    public static Ads I;
    public float chartboostRatio = 1f;
 	public RewardBasedVideoAd rewardBasedVideo;

    // Use this for initialization
    void Start () {

        // Other scripts get null from Ads.I until this Start has run.
        I = this;

        // Instance is one shared object, so the handlers added here are removed again in
        // OnDestroy.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdRewarded += RewardBasedVideo_OnAdRewarded;
        rewardBasedVideo.OnAdFailedToLoad += RewardBasedVideo_OnAdFailedToLoad;
        rewardBasedVideo.OnAdClosed += RewardBasedVideo_OnAdClosed;
        rewardBasedVideo.OnAdLeavingApplication += RewardBasedVideo_OnAdLeavingApplication;

    }

    public void OnDestroy()
    {
        // Unsubscribe from the rewarded video events
        rewardBasedVideo.OnAdRewarded -= RewardBasedVideo_OnAdRewarded;
        rewardBasedVideo.OnAdFailedToLoad -= RewardBasedVideo_OnAdFailedToLoad;
        rewardBasedVideo.OnAdClosed -= RewardBasedVideo_OnAdClosed;
        rewardBasedVideo.OnAdLeavingApplication -= RewardBasedVideo_OnAdLeavingApplication;
        I = null;
    }

    /// <summary>
    /// Fires when the user clicks through the video; it reports the click and requests the next
    /// video.
    /// </summary>
    private void RewardBasedVideo_OnAdLeavingApplication(object sender, System.EventArgs e)
    {

        GUIInteraction.I.ga.LogEvent("Activity", "Reward Video", "Clicked", 1);

        CacheRewardVideo();

    }

    /// <summary>
    /// A closed video has been used up, so another is requested for the next ShowRewardVideo.
    /// </summary>
    private void RewardBasedVideo_OnAdClosed(object sender, System.EventArgs e)
    {
        CacheRewardVideo();
    }

    private void RewardBasedVideo_OnAdFailedToLoad(object sender, AdFailedToLoadEventArgs e)
    {
        GUIInteraction.I.ga.LogEvent("Activity", "Reward Video", "Failed", 1);
    }

    /// <summary>
    /// Only sets a flag; Update picks it up on the next frame and grants the reward through
    /// AwardVideo.
    /// </summary>
    private void RewardBasedVideo_OnAdRewarded(object sender, Reward e)
    {
        awardVideo = true;
    }

    /// <summary>
    /// Destroys any existing interstitial before creating and loading a new one, and also requests
    /// a rewarded video.
    /// </summary>
    public void CacheInterstitial()
    {
        AdRequest request = new AdRequest.Builder()
            .Build();

        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd("YOUR_INTERSTITIAL_AD_UNIT_ID");
        interstitial.LoadAd(request);

        CacheRewardVideo();
    }

    public void CacheRewardVideo()
    {
        AdRequest request = new AdRequest.Builder()
            .Build();

        rewardBasedVideo.LoadAd(request, "YOUR_REWARDED_AD_UNIT_ID");
    }

    /// <summary>
    /// If nothing is loaded, this only starts a load, and the caller has to call it again later to
    /// show anything.
    /// </summary>
    public void ShowRewardVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            CacheRewardVideo();
        }
    }

    /// <summary>
    /// Of the requests built here, only the banner request in Show uses these keywords;
    /// interstitial and rewarded requests are built plain.
    /// </summary>
    public AdRequest CreateAdRequest()
    {

        AdRequest request = new AdRequest.Builder()
            .AddKeyword("game")
            .AddKeyword("sports")
            .AddKeyword("diving")
            .TagForChildDirectedTreatment(false)
            .Build();

        return request;
    }

	InterstitialAd interstitial;
	bool creatingAd = false;

    public void ShowInterstitial()
    {

        if (!GameManager.I.gameStarted)
        {
            return;
        }
        // Returns without loading anything if CacheInterstitial has never run.
        if (interstitial == null)
        {
            return;
        }
        if (!interstitial.IsLoaded())
        {
            CacheInterstitial();
            return;
        }

        // With the default 30: the first call shows at once; after that, a call 29.5 s later is
        // skipped, while one 30.2 s later shows and resets the timer to 0.01.
        if(lastShown == 0 || lastShown > timeBetweenInterstitials)
        {
        	shownFirstInterstitial = true;
        	lastShown = 0.01f;
	        interstitial.Show();
        }
    }

    BannerView banner;

    public void Show()
    {

        if (bannerCreated == false)
        {
            // Stops a second BannerView from being built while the first one is still loading.
            if (creatingAd == true)
                return;

            creatingAd = true;

            banner = new BannerView("YOUR_BANNER_AD_UNIT_ID", GoogleMobileAds.Api.AdSize.SmartBanner, GoogleMobileAds.Api.AdPosition.Bottom);

            AdRequest request = CreateAdRequest();
            banner.LoadAd(request);
            banner.OnAdLoaded += (object sender, EventArgs args) =>
            {
                bannerCreated = true;
                banner.Show();
                creatingAd = false;
            };

            // Clearing creatingAd on failure lets the next Show call build a fresh banner.
            banner.OnAdFailedToLoad += (object sender, AdFailedToLoadEventArgs args) =>
            {
                creatingAd = false;
            };
        }
        else
        {
            banner.Show();
        }
    }

    public void Hide()
    {
        if (bannerCreated == true)
        {
            banner.Hide();
        }
    }

    bool awardVideo = false;

    /// <summary>
    /// Clears the flag first so that Update grants each reward only once, then continues the game
    /// through ContinueClicked.
    /// </summary>
    public void AwardVideo () {
		awardVideo = false;
		GUIInteraction.I.ContinueClicked();
	}

	void Update () {
        if (shownFirstInterstitial)
        {
        	lastShown += Time.deltaTime;
        }

        if (awardVideo)
        {
            AwardVideo();
        }
	}
}
