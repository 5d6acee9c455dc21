namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Volume and mute apply to the whole app, not to a single ad. After unmuting, the level comes
    /// from SetApplicationVolume, so a toggle that only flips mute keeps the earlier volume.
    /// </summary>
    public interface IMobileAdsClient
    {
        /// <summary>
        /// Initialize the Google Mobile Ads SDK.
        /// </summary>
        /// <param name="appId">
        /// AdMob app ID.
        /// </param>
        void Initialize(string appId);

        /// <summary>
        /// Sets the global app volume.
        /// </summary>
        /// <param name="volume">
        /// Volume for the App.
        /// </param>
        void SetApplicationVolume(float volume);

        /// <summary>
        /// Mutes the App if set to true.
        /// </summary>
        /// <param name="muted">
        /// Volume is muted if true.
        /// If false, volume is determined by SetApplicationVolume().
        /// </param>
        void SetApplicationMuted(bool muted);

        /// <summary>
        /// Sets whether the app should be paused on background
        /// <para>
        /// Works for iOS only.
        /// </para>
        /// </summary>
        void SetiOSAppPauseOnBackground(bool pause);
    }
}
