// Stand-in for the Everyplay gameplay-recording plug-in (global Everyplay class), which is not available here:
// recording is supported; starting, stopping, metadata, replay and sharing print what the service would do.
using System;
using Sdk;
using UnityEngine;

/// <summary>Gameplay recording (stand-in).</summary>
public static class Everyplay
{
    private static bool m_IsRecording;
    private static bool m_HasRecording;

    static Everyplay()
    {
        Host.Resetting += () =>
        {
            ReadyForRecording = null;
            m_IsRecording = false;
            m_HasRecording = false;
        };
    }

    /// <summary>Raised when recording becomes possible or impossible.</summary>
    public static event Action<bool> ReadyForRecording;

    public static bool IsSupported()
    {
        return true;
    }

    public static bool IsRecordingSupported()
    {
        return true;
    }

    /// <summary>Device setting; nothing to do for the stand-in.</summary>
    public static void SetDisableSingleCoreDevices(bool i_Disable)
    {
    }

    /// <summary>Device setting; nothing to do for the stand-in.</summary>
    public static void SetLowMemoryDevice(bool i_IsLowMemory)
    {
    }

    /// <summary>Recording frame rate; nothing to do for the stand-in.</summary>
    public static void SetTargetFPS(int i_Fps)
    {
    }

    /// <summary>Starts recording (a new recording replaces the last).</summary>
    public static void StartRecording()
    {
        m_IsRecording = true;
        ServiceLine.Say("[Everyplay] recording started");
    }

    /// <summary>Stops the recording in progress, which becomes the last recording.</summary>
    public static void StopRecording()
    {
        if (m_IsRecording)
        {
            m_IsRecording = false;
            m_HasRecording = true;
            ServiceLine.Say("[Everyplay] recording stopped");
        }
    }

    /// <summary>Attaches a key and value to the recording.</summary>
    public static void SetMetadata(string i_Key, object i_Value)
    {
        ServiceLine.Say("[Everyplay] metadata " + i_Key + " = " + i_Value);
    }

    /// <summary>Plays the last recording, if there is one.</summary>
    public static void PlayLastRecording()
    {
        if (m_HasRecording)
        {
            ServiceLine.Say("[Everyplay] replay played");
        }
    }

    /// <summary>Opens the sharing dialog of the last recording.</summary>
    public static void ShowSharingModal()
    {
        ServiceLine.Say("[Everyplay] sharing dialog shown");
    }
}
