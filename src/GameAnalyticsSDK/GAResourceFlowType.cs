/*
 * GameAnalytics resource flow: Source adds resources, Sink spends them.
 */
namespace GameAnalyticsSDK
{
    public enum GAResourceFlowType
    {
        Undefined = 0,
        Source,
        Sink
    }
}
