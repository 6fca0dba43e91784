/// <summary>
/// Names the ad formats a placement can use: interstitial, video, incentivized, banner and
/// offerwall.
/// </summary>
public enum ADType
{
    Interstitial,
    Video,
    Incentivized,
    Banner,
    Offerwall
}
