// Stand-in for the GameAnalytics SDK (an analytics service): each call prints the event and its
// values through Debug.Log instead of sending it.
using UnityEngine;

namespace GameAnalyticsSDK
{
    public class GA_Resource
    {
        public enum GAResourceFlowType { Undefined = 0, Source = 1, Sink = 2 }
    }

    public class GA_Progression
    {
        public enum GAProgressionStatus { Undefined = 0, Start = 1, Complete = 2, Fail = 3 }
    }

    public class GA_Error
    {
        public enum GAErrorSeverity { Undefined = 0, Debug = 1, Info = 2, Warning = 3, Error = 4, Critical = 5 }
    }

    public static class GameAnalytics
    {
        public static void NewDesignEvent(string eventName)
        {
            Debug.Log("GA design: " + eventName);
        }

        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GA design: " + eventName + " = " + eventValue);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01)
        {
            Debug.Log("GA progression: " + status + " " + progression01);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02)
        {
            Debug.Log("GA progression: " + status + " " + progression01 + ":" + progression02);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03)
        {
            Debug.Log("GA progression: " + status + " " + progression01 + ":" + progression02 + ":" + progression03);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, int score)
        {
            Debug.Log("GA progression: " + status + " " + progression01 + " score " + score);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, int score)
        {
            Debug.Log("GA progression: " + status + " " + progression01 + ":" + progression02 + " score " + score);
        }

        public static void NewProgressionEvent(GA_Progression.GAProgressionStatus status, string progression01, string progression02, string progression03, int score)
        {
            Debug.Log("GA progression: " + status + " " + progression01 + ":" + progression02 + ":" + progression03 + " score " + score);
        }

        public static void NewResourceEvent(GA_Resource.GAResourceFlowType flowType, string currency, float amount, string itemType, string itemId)
        {
            Debug.Log("GA resource: " + flowType + " " + amount + " " + currency + " " + itemType + ":" + itemId);
        }

        public static void NewErrorEvent(GA_Error.GAErrorSeverity severity, string message)
        {
            Debug.Log("GA error: " + severity + " " + message);
        }
    }
}

namespace GameAnalyticsSDK.Setup
{
    /// <summary>
    /// Settings is empty here, while in the GameAnalytics SDK it holds the game's keys and options.
    /// </summary>
    public class Settings
    {
    }
}
