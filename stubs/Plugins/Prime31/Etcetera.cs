// Stand-in for Prime31's Etcetera plug-in (EtceteraAndroid, EtceteraAndroidManager): the device's
// e-mail composer, which records what it was given and answers when sent, and its local
// notification service, which keeps each notification with its due time on game time and hands out
// those that are due when asked. Not the plug-in.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        private static EtceteraAndroidManager device
        {
            get { return AbstractManager.instance<EtceteraAndroidManager>(); }
        }

        public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
        {
            showEmailComposer(toAddress, subject, text, isHTML, null);
        }

        public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML, string attachmentFilePath)
        {
            device.mails.Add(new string[] { toAddress, subject, text, attachmentFilePath });
            if (attachmentFilePath != null && !File.Exists(attachmentFilePath))
                device.mailComposerFinished("Attachment not found: " + attachmentFilePath);
            else
                device.mailComposerFinished("Sent");
        }

        public static int scheduleNotification(long secondsFromNow, string title, string text, string extraData)
        {
            device.notifications.Add(new KeyValuePair<float, string>(Time.time + secondsFromNow, extraData));
            Debug.Log("Notification '" + title + ": " + text + "' due in " + secondsFromNow + "s");
            return device.notifications.Count;
        }

        public static void cancelAllNotifications()
        {
            device.notifications.Clear();
        }

        public static void checkForNotifications()
        {
            EtceteraAndroidManager d = device;
            foreach (KeyValuePair<float, string> notification in d.notifications.ToArray())
            {
                if (notification.Key <= Time.time && d.notifications.Remove(notification))
                    d.notificationReceived(notification.Value);
            }
        }
    }

    public class EtceteraAndroidManager : AbstractManager
    {
        public static event Action<string> mailComposerFinishedEvent;
        public static event Action<string> notificationReceivedEvent;

        // The device's side: the mails composed and the notifications waiting, with their due time.
        public readonly List<string[]> mails = new List<string[]>();
        public readonly List<KeyValuePair<float, string>> notifications = new List<KeyValuePair<float, string>>();

        public void mailComposerFinished(string result)
        {
            if (mailComposerFinishedEvent != null)
                mailComposerFinishedEvent(result);
        }

        public void notificationReceived(string extraData)
        {
            if (notificationReceivedEvent != null)
                notificationReceivedEvent(extraData);
        }
    }
}
