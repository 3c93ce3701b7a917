// Stands in for the device's local notifications (DummyNotification): the reminders the game
// schedules on the phone. The stand-in device keeps what is scheduled, by key, and prints it;
// nothing is ever shown. Scheduling a key again replaces that key's reminder. Logging in prints
// what is pending; logging out cancels it all.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class DummyNotification
{
    public const string DAILY_REWARD_KEY = "DAILY_REWARD";

    /// <summary>A scheduled reminder: when it would show and its text.</summary>
    public struct Scheduled
    {
        public DateTime fireTime;
        public string text;
    }

    private static readonly Dictionary<string, Scheduled> s_scheduled = new Dictionary<string, Scheduled>();

    public static void AddLocalNotification(string key, int delaySeconds, string text)
    {
        Scheduled reminder = new Scheduled { fireTime = DateTime.Now.AddSeconds(delaySeconds), text = text };
        s_scheduled[key] = reminder;
        Debug.Log("[Notification] scheduled " + key + " in " + delaySeconds + " s (" + reminder.fireTime.ToString("yyyy-MM-dd HH:mm:ss") + "): " + text);
    }

    public static void NotificationLogin()
    {
        Debug.Log("[Notification] login; " + s_scheduled.Count + " pending");
        foreach (KeyValuePair<string, Scheduled> entry in s_scheduled)
            Debug.Log("[Notification]   " + entry.Key + " at " + entry.Value.fireTime.ToString("yyyy-MM-dd HH:mm:ss") + ": " + entry.Value.text);
    }

    public static void NotificationLogout()
    {
        Debug.Log("[Notification] logout; " + s_scheduled.Count + " cancelled");
        s_scheduled.Clear();
    }
}
