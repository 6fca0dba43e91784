/*
 * Audience Network native ad forms: a full native ad or a native banner.
 */
namespace AudienceNetwork
{
    internal enum NativeAdType {
        NativeAd,
        NativeBannerAd
    };
}
