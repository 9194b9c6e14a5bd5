// Stand-in for the Google Analytics v4 plug-in (global GoogleAnalyticsV4 component), which is not available here:
// each hit it would send is printed.
using Sdk;
using UnityEngine;

/// <summary>Google Analytics tracker component (stand-in).</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>Sets the user id sent with the following hits.</summary>
    public void SetUserIDOverride(string i_UserId)
    {
        ServiceLine.Say("[Analytics] user id: " + i_UserId);
    }

    /// <summary>Sends an event hit.</summary>
    public void LogEvent(string i_EventCategory, string i_EventAction, string i_EventLabel, long i_Value)
    {
        ServiceLine.Say("[Analytics] " + i_EventCategory + " | " + i_EventAction + " | " + i_EventLabel + " | " + i_Value);
    }
}
