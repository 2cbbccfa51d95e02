/*
 * Wraps Firebase Analytics calls that log app-open, level-up, share and select-content events,
 * each with the parameters passed in.
 */
using UnityEngine;
using Firebase;
using Firebase.Analytics;

public class FireBase : MonoBehaviour
{
    /// <summary>
    /// Logs the standard app-open event with no parameters.
    /// </summary>
    public void AnalyticsProgress()
    {
        FirebaseAnalytics.LogEvent(
          FirebaseAnalytics.EventAppOpen
          );
    }
    /// <summary>
    /// Logs a level-up with level number, name and time as a float; "Time_Spend" is a custom
    /// parameter name.
    /// </summary>
    public void AnalyticsLevelup(int LevelNo, string LevelName, float Time)
    {
        FirebaseAnalytics.LogEvent(
       FirebaseAnalytics.EventLevelUp,
       new Parameter(FirebaseAnalytics.ParameterLevel, LevelNo),
       new Parameter(FirebaseAnalytics.ParameterItemName, LevelName),
       new Parameter("Time_Spend", Time)
        );
    }

    /// <summary>
    /// Name is sent as the content type and Content as the item id of the share event.
    /// </summary>
    public void EventShare(string Name, string Content)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(
    Firebase.Analytics.FirebaseAnalytics.EventShare,
    new Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterContentType,Name),
    new Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterItemId, Content)
    );
    }
    /// <summary>
    /// Logs a content selection, passing contentType and id straight into the standard content-type
    /// and item-id parameters.
    /// </summary>
    public void EventSelectContent(string contentType, string id)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(
            Firebase.Analytics.FirebaseAnalytics.EventSelectContent,
            new Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterContentType,contentType),
            new Parameter(Firebase.Analytics.FirebaseAnalytics.ParameterItemId,id)
            );
    }
}
