/*
 * Gender values for Google Mobile Ads requests: Unknown (0), Male, Female.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
