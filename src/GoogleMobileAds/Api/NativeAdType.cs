namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents native ad formats supported.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// Being the single member with value 0, it is also default(NativeAdType).
        /// </summary>
        CustomTemplate // Only custom ad template for native ads is supported.
    }
}
