// Stand-in for the parts of the Google Mobile Ads SDK that src/GoogleMobileAds lacks (BannerView, InterstitialAd,
// AdRequest with its Builder, AdSize, CustomNativeTemplateAd). Ads are not served here: a banner or interstitial
// "loads" on the next frame and reports through the events the game subscribes to; a shown interstitial is
// closed by the player on the frame after. A run reads from them what the game asked for.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public static readonly AdSize SmartBanner = new AdSize(0, 50);
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class CustomNativeTemplateAd { }

    public class BannerView
    {
        /// <summary>Every banner the game made this process, in order.</summary>
        public static readonly List<BannerView> Created = new List<BannerView>();
        public string AdUnitId { get; }
        public AdPosition Position { get; }
        public bool Loaded { get; private set; }
        public bool Destroyed { get; private set; }
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            AdUnitId = adUnitId;
            Position = position;
            Created.Add(this);
        }
        public void LoadAd(AdRequest request) => Engine.NextFrame(() =>
        {
            if (Destroyed) return;
            Loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });
        public void Destroy() => Destroyed = true;
    }

    public class InterstitialAd
    {
        public static readonly List<InterstitialAd> Created = new List<InterstitialAd>();
        public string AdUnitId { get; }
        public bool Destroyed { get; private set; }
        public int ShowCount { get; private set; }
        bool _loaded;
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        public InterstitialAd(string adUnitId)
        {
            AdUnitId = adUnitId;
            Created.Add(this);
        }
        public void LoadAd(AdRequest request) => Engine.NextFrame(() =>
        {
            if (Destroyed) return;
            _loaded = true;
            OnAdLoaded?.Invoke(this, EventArgs.Empty);
        });
        public bool IsLoaded() => _loaded && !Destroyed;
        public void Show()
        {
            if (!IsLoaded()) return;
            ShowCount++;
            _loaded = false;
            Engine.NextFrame(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }
        public void Destroy() => Destroyed = true;
    }
}
