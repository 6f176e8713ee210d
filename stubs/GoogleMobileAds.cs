// Stand-in for the Google Mobile Ads service (outside code, not rebuilt): no ad is fetched or
// shown. A load answers on the next frame, loaded, or failed with "No fill" while the ADS_NO_FILL
// setting is 1 (or noFill is set); what is shown or hidden is logged; a rewarded video shown
// rewards, then closes.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public static bool noFill = Environment.GetEnvironmentVariable("ADS_NO_FILL") == "1";
        public List<string> keywords = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddKeyword(string keyword) { request.keywords.Add(keyword); return this; }
            /// <summary>
            /// The tag is dropped here, unlike the real builder, which carries it in the request.
            /// </summary>
            public Builder TagForChildDirectedTreatment(bool tag) { return this; }
            public AdRequest Build() { return request; }
        }

        /// <summary>Answers a load on the next frame.</summary>
        internal static void Answer(string what, Action loaded, Action<AdFailedToLoadEventArgs> failed)
        {
            Engine.Later(() =>
            {
                if (noFill)
                {
                    Debug.Log("Ad: " + what + " failed to load: No fill");
                    failed(new AdFailedToLoadEventArgs { Message = "No fill" });
                }
                else loaded();
            });
        }
    }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public enum AdPosition { Bottom }

    public class Reward : EventArgs
    {
        public string Type = "continue";
        public double Amount = 1;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class InterstitialAd
    {
        bool loaded;
        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) { AdRequest.Answer("interstitial", () => loaded = true, e => { }); }
        public bool IsLoaded() { return loaded; }
        public void Destroy() { loaded = false; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ad: interstitial shown");
        }
    }

    public class BannerView
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize size, AdPosition position) { }

        public void LoadAd(AdRequest request)
        {
            AdRequest.Answer("banner", () => OnAdLoaded?.Invoke(this, EventArgs.Empty), e => OnAdFailedToLoad?.Invoke(this, e));
        }

        public void Show() { Debug.Log("Ad: banner shown"); }
        public void Hide() { Debug.Log("Ad: banner hidden"); }
    }

    public class RewardBasedVideoAd
    {
        public static readonly RewardBasedVideoAd Instance = new RewardBasedVideoAd();
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            AdRequest.Answer("rewarded video", () => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); }, e => OnAdFailedToLoad?.Invoke(this, e));
        }

        public bool IsLoaded() { return loaded; }

        public void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ad: rewarded video shown");
            // Reward and close fire at once inside Show here; the real ad raises them only after
            // the video plays and the user closes it.
            OnAdRewarded?.Invoke(this, new Reward());
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
