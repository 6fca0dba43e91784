/*
 * GameAnalytics user gender: Undefined is 0, then male and female.
 */
namespace GameAnalyticsSDK
{
    public enum GAGender
    {
        Undefined = 0,
        male,
        female
    }
}
