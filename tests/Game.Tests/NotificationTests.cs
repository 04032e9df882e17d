/*
 * Checks local notifications and push-token registration. Local notifications are delivered to the
 * received list through a static event, and only on resume once their delay has passed, so tests
 * advance engine time and toggle pause. The push tests set RRPushNotification's static APP_NAME
 * and SERVER_URL before adding the component, then play frames and read the server's posts log.
 * The posted token is decrypted with TripleDES and compared with the device token.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using DorbeBex;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class NotificationTests : SceneTest
    {
        private readonly List<Hashtable> received = new List<Hashtable>();

        private RRLocalNotification Notifications()
        {
            RRLocalNotification notifications = RRLocalNotification.Instance;
            // The handler is attached to a static event, so received collects every delivery
            // raised during this test.
            RRLocalNotification.onLocalNotificationReceivedEvent += userData => received.Add(userData);
            return notifications;
        }

        [Fact]
        public void NotificationIsDeliveredOnResumeOnlyOnceDue()
        {
            Hashtable userData = new Hashtable();
            userData["level"] = "3";
            // Due in 60 seconds: resuming before then delivers nothing. After 61 seconds, one
            // pause followed by two resumes delivers exactly once, with the user data intact.
            Notifications().ScheduleAfterSeconds(60, "Your lives are full", "Play", userData);
            Engine.Pause(true);
            Engine.Pause(false);
            Assert.Empty(received);

            Engine.PlayFrame(61f);
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.Pause(false);
            Assert.Single(received);
            Assert.Equal("3", received[0]["level"]);
        }

        [Fact]
        public void HoursAndDaysAreScheduledInSecondsAndCancelEmptiesAll()
        {
            RRLocalNotification notifications = Notifications();
            // Hours and days are converted to seconds: 2 × 3600 = 7200 and 3 × 86400 = 259200.
            notifications.ScheduleAfterHrs(2, "text", "action", new Hashtable());
            notifications.ScheduleAfterDays(3, "text", "action", new Hashtable());
            List<KeyValuePair<float, string>> waiting = Manager<EtceteraAndroidManager>().notifications;
            Assert.Equal(new[] { 7200f, 259200f }, waiting.ConvertAll(n => n.Key));

            // After cancelling, advancing 300000 seconds (past both delays) and resuming delivers
            // nothing.
            notifications.CancelAllNotification();
            Engine.PlayFrame(300000f);
            Engine.Pause(false);
            Assert.Empty(received);
        }

        private static string[] Posts(string appName)
        {
            string log = Path.Combine(ServerFolder, "posts.log");
            // A missing log gives an empty array. Lines are matched on their "app_name=" suffix,
            // so each test's unique app name keeps other tests' posts out.
            return Array.FindAll(File.Exists(log) ? File.ReadAllLines(log) : new string[0], line => line.EndsWith("app_name=" + appName));
        }

        private static string Decrypt(string hex)
        {
            TripleDES des = TripleDES.Create();
            des.Key = Encoding.ASCII.GetBytes("REPLACE_WITH_24_CHAR_KEY");
            des.IV = Encoding.ASCII.GetBytes("IV8CHARS");
            des.Padding = PaddingMode.Zeros;
            byte[] cipher = Convert.FromHexString(hex);
            // Zero padding fills the last block with NUL bytes, which are trimmed to recover the
            // plain text.
            return Encoding.ASCII.GetString(des.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length)).TrimEnd('\0');
        }

        [Fact]
        public void DeviceTokenIsRegisteredOnceWithThePushServer()
        {
            string appName = Guid.NewGuid().ToString("N");
            RRPushNotification.APP_NAME = appName;
            RRPushNotification.SERVER_URL = ServerUrl + "save_token.php";
            new GameObject("Push").AddComponent<RRPushNotification>();
            Engine.PlayFrames(4);

            string[] posts = Posts(appName);
            Assert.Single(posts);
            Assert.Contains("Device registered to 3rd party server successfully!", Engine.Logs);
            // The second space-separated field of the post is "token=" followed by hex; the prefix
            // is cut off.
            string token = posts[0].Split(' ')[1].Substring("token=".Length);
            Assert.Equal(RRPushNotification.ByteArrayToString(NotificationServices.deviceToken), Decrypt(token));
        }

        [Fact]
        public void SimpleTripleDesDecryptsBackToItsInput()
        {
            Assert.Equal("push token 42", Decrypt(RRPushNotification.SimpleTripleDes("push token 42")));
        }

        [Fact]
        public void ServerErrorIsLoggedAndNotRetried()
        {
            // A free port with no server listening makes the request fail; exactly one failure is
            // logged and no success.
            RRPushNotification.SERVER_URL = "http://127.0.0.1:" + GameServer.FreePort() + "/save_token.php";
            new GameObject("Push").AddComponent<RRPushNotification>();
            Engine.PlayFrames(4);
            Assert.Single(Engine.Logs, line => line.StartsWith("Registering 3rd party server failed!"));
            Assert.DoesNotContain("Device registered to 3rd party server successfully!", Engine.Logs);
        }
    }
}
