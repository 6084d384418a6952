// Stand-ins for two plug-ins: the ad SDK (Together.TGSDK), whose ad is always available and is
// watched to the end one frame after ShowAd, and the notification plug-in
// (Assets.SimpleAndroidNotifications), whose scheduled notifications are printed and kept.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Together
{
    public static class TGSDK
    {
        public static Action<string> AdShowFailedCallback, AdCloseCallback, AdRewardSuccessCallback, AdRewardFailedCallback;

        public static void Initialize(string appID) => Debug.Log("[TGSDK] initialized");
        public static void PreloadAd() { }
        /// <summary>Always true but where a test says otherwise.</summary>
        public static bool adAvailable = true;
        public static bool CouldShowAd(string sceneID) => adAvailable;
        /// <summary>Watched to the end but where a test closes it early.</summary>
        public static bool adWatched = true;

        public static void ShowAd(string sceneID)
        {
            Debug.Log("[TGSDK] ad playing");
            Engine.NextFrame(() =>
            {
                if (adWatched) AdRewardSuccessCallback?.Invoke(sceneID);
                AdCloseCallback?.Invoke(sceneID);
            });
        }
    }
}

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        /// <summary>The notifications scheduled and not cancelled.</summary>
        public static readonly List<string> Scheduled = new List<string>();

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon)
        {
            string n = title + " " + message + " (in " + delay + ")";
            Scheduled.Add(n);
            Debug.Log("[Notification] scheduled: " + n);
        }

        public static void CancelAll()
        {
            Scheduled.Clear();
            Debug.Log("[Notification] all cancelled");
        }
    }
}
