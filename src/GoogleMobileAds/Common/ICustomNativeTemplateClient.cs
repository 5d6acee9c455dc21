/*
 * Reads a loaded custom native template ad's assets by key, as text or image bytes, and reports
 * clicks and impressions back.
 */
using System;
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        String GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<String> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
