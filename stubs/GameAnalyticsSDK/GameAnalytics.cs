// Replaces the GameAnalytics SDK (GameAnalyticsSDK.GameAnalytics); a working replacement that only logs the events.
using UnityEngine;

namespace GameAnalyticsSDK
{
    /// <summary>Design events are written to the log ("GameAnalytics design event: ...") and sent nowhere.</summary>
    public class GameAnalytics : MonoBehaviour
    {
        public static void NewDesignEvent(string eventName, float eventValue)
        {
            Debug.Log("GameAnalytics design event: " + eventName + " = " + eventValue.ToString(System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
