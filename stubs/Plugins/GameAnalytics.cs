// Stand-in for the GameAnalytics SDK: each call prints the event with its values.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>
    /// Every method here only logs; the real GameAnalytics SDK sends the events to its backend.
    /// </summary>
    public class GameAnalytics
    {
        public static void Initialize()
        {
            Debug.Log("GameAnalytics: Initialize");
        }

        public static void SetEnabledManualSessionHandling(bool enabled)
        {
            Debug.Log("GameAnalytics: SetEnabledManualSessionHandling " + enabled);
        }

        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GameAnalytics: NewDesignEvent " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics: NewDesignEvent " + eventName + " " + eventValue);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01)
        {
            Debug.Log("GameAnalytics: NewProgressionEvent " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GAProgressionStatus status, string progression01, int score)
        {
            Debug.Log("GameAnalytics: NewProgressionEvent " + status + " " + progression01 + " " + score);
        }
    }
}
