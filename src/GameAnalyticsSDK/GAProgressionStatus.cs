/*
 * GameAnalytics progression outcomes: Start, Complete or Fail, with Undefined as 0.
 */
namespace GameAnalyticsSDK
{
    public enum GAProgressionStatus
    {
        Undefined = 0,
        Start,
        Complete,
        Fail
    }
}
