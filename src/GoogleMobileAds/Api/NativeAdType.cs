/*
 * Native ad formats for Google Mobile Ads; only CustomTemplate is defined.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
