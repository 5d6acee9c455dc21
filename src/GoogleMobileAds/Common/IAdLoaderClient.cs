/*
 * LoadAd takes a request; its failure, or a loaded custom native template ad, is reported through
 * the two events.
 */
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs>
            OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
