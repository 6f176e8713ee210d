// Stand-in for Prime31's Etcetera Android plug-in (a device service, not rebuilt): the review
// prompt and local notifications are logged, and the scheduled notifications are kept by id.
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        /// <summary>Seconds from scheduling and the text, by request id.</summary>
        public static readonly Dictionary<int, KeyValuePair<long, string>> scheduled = new Dictionary<int, KeyValuePair<long, string>>();

        public static void askForReview(int launchesBeforePrompt, int hoursBeforePrompt, int hoursBetweenPrompts, string title, string message, bool amazon)
        {
            Debug.Log("Review prompt: " + title + " - " + message);
        }

        public static int scheduleNotification(long secondsFromNow, string title, string subtitle, string tickerText, string extraData, int requestCode)
        {
            scheduled[requestCode] = new KeyValuePair<long, string>(secondsFromNow, title + ": " + subtitle);
            Debug.Log("Notification " + requestCode + " scheduled in " + secondsFromNow + " s: " + title + ": " + subtitle);
            return requestCode;
        }

        public static void cancelNotification(int requestCode)
        {
            if (scheduled.Remove(requestCode)) Debug.Log("Notification " + requestCode + " cancelled");
        }
    }
}
