/*
 * Exercises the store, social sharing and game-service wrappers, recording each event they raise
 * as a string in events so that tests can assert the exact order. Each helper fetches a singleton,
 * plays a frame, subscribes to its static events and returns it. Native callbacks are simulated
 * with Native, which sends a named message to the Prime31 manager's GameObject. What the managers
 * recorded (dialogs, tweets, mails, shown screens) is read back through Manager<T>.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DorbeBex;
using Prime31;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class StoreSocialGameTests : SceneTest
    {
        private readonly List<string> events = new List<string>();

        private RRIAPHandler Store(string key)
        {
            RRIAPHandler store = RRIAPHandler.Instance;
            Engine.PlayFrame();
            RRIAPHandler.productPurchasedEvent += (id, times) => events.Add("purchased " + id + " " + times);
            RRIAPHandler.productPurchasedFailEvent += () => events.Add("failed");
            RRIAPHandler.productPurchasedCancelEvent += () => events.Add("cancelled");
            RRIAPHandler.productRestoredEvent += () => events.Add("restored");
            RRIAPHandler.productRestorFailedEvent += () => events.Add("restore failed");
            // Products coins and noads, with noads in the third array; the tests below show noads
            // counted once and coins consumed. An empty key leaves the store uninitialized.
            store.InitializeIAP(new[] { "coins", "noads" }, new string[0], new[] { "noads" }, key);
            return store;
        }

        [Fact]
        public void StoreInitialisesAndAnswersEveryPurchaseUnpaid()
        {
            RRIAPHandler store = Store("public-key");
            Assert.True(store.HasInitialized);
            // With no native answer, a purchase of coins raises restored and then failed.
            store.PurchaseProduct("coins");
            Assert.Equal(new[] { "restored", "failed" }, events);
        }

        [Fact]
        public void StoreWithoutKeyIsNotSupportedAndCannotRestore()
        {
            RRIAPHandler store = Store(string.Empty);
            Assert.False(store.HasInitialized);
            // Two events from one RestoreIAP call: initializing without a key already raised one
            // restore failure.
            store.RestoreIAP();
            Assert.Equal(new[] { "restore failed", "restore failed" }, events);
        }

        [Fact]
        public void PurchaseFailureResponsesRestoreCancelOrFail()
        {
            Store("public-key");
            events.Clear();
            // Response 7 maps to restored, -1005 to cancelled and 6 to failed; a failed consume
            // also raises failed.
            Native(typeof(GoogleIABManager), "purchaseFailed", "{\"result\":\"owned\",\"response\":7}");
            Native(typeof(GoogleIABManager), "purchaseFailed", "{\"result\":\"user\",\"response\":-1005}");
            Native(typeof(GoogleIABManager), "purchaseFailed", "{\"result\":\"error\",\"response\":6}");
            Native(typeof(GoogleIABManager), "consumePurchaseFailed", "not owned");
            Assert.Equal(new[] { "restored", "cancelled", "failed", "failed" }, events);
        }

        [Fact]
        public void PaidConsumableIsConsumedThenCountedNonConsumableAtOnce()
        {
            Store("public-key");
            events.Clear();
            // Each paid coins purchase is counted, with the times argument going 0 and then 1, and
            // the stored count reaching 2. Noads is counted once; buying it again raises restored
            // and bumps its count to 2.
            Native(typeof(GoogleIABManager), "purchaseSucceeded", "{\"productId\":\"coins\"}");
            Native(typeof(GoogleIABManager), "purchaseSucceeded", "{\"productId\":\"coins\"}");
            Native(typeof(GoogleIABManager), "purchaseSucceeded", "{\"productId\":\"noads\"}");
            Assert.Equal(new[] { "purchased coins 0", "purchased coins 1", "purchased noads 0" }, events);
            Assert.Equal(2, PlayerPrefs.GetInt("coins", 0));
            Assert.Equal(1, PlayerPrefs.GetInt("noads", 0));

            RRIAPHandler.Instance.PurchaseProduct("noads");
            Assert.Equal("restored", events[events.Count - 1]);
            Assert.Equal(2, PlayerPrefs.GetInt("noads", 0));
        }

        [Fact]
        public void PricesComeFromTheInventory()
        {
            RRIAPHandler store = Store("public-key");
            Native(typeof(GoogleIABManager), "queryInventorySucceeded",
                "{\"purchases\":[],\"skus\":[{\"productId\":\"coins\",\"price\":\"$0.99\"}]}");
            // A product absent from the queried skus yields an empty string.
            Assert.Equal("$0.99", store.GetFormattedPrice("coins"));
            Assert.Equal(string.Empty, store.GetFormattedPrice("noads"));
        }

        private RRSocialSharing Social()
        {
            RRSocialSharing social = RRSocialSharing.Instance;
            social.InitializeSocialSharing("twitter-key", "twitter-secret");
            Engine.PlayFrame();
            RRSocialSharing.socialSharedEvent += type => events.Add("shared " + type);
            RRSocialSharing.socialSharedFailEvent += (type, error) => events.Add("failed " + type + ": " + error);
            return social;
        }

        private static Hashtable Message()
        {
            Hashtable message = new Hashtable();
            // Every eSocialMessageKeys name maps to "<name> text", so a value such as "Link text"
            // shows which key a wrapper read.
            foreach (eSocialMessageKeys key in Enum.GetValues(typeof(eSocialMessageKeys)))
                message[key.ToString()] = key + " text";
            return message;
        }

        private static string Image()
        {
            string path = Path.GetTempFileName();
            // Four bytes; the Twitter test expects media_bytes 4, so the file's content is what
            // gets uploaded.
            File.WriteAllBytes(path, new byte[] { 137, 80, 78, 71 });
            return path;
        }

        [Fact]
        public void FacebookPostLogsInFirstThenShares()
        {
            // One shared event, and the Facebook dialog's link comes from the Link key.
            Social().SharePost(Message(), eSocialType.Facebook);
            Assert.Equal(new[] { "shared Facebook" }, events);
            Assert.Equal("Link text", Manager<FacebookManager>().dialogs[0]["link"]);
        }

        [Fact]
        public void FacebookImageUploadsAfterLoginAndAMissingImageFails()
        {
            RRSocialSharing social = Social();
            social.ShareImage(Image(), Message(), eSocialType.Facebook);
            Assert.Equal(new[] { "shared Facebook" }, events);
            Assert.Equal("Message text", Manager<FacebookManager>().dialogs[0]["message"]);

            // A missing image raises a failure whose message names the path.
            social.ShareImage("/no/such/image.png", Message(), eSocialType.Facebook);
            Assert.Equal("failed Facebook: there is no screenshot avaialable at path: /no/such/image.png", events[1]);
        }

        [Fact]
        public void TwitterLogsInThenPostsAndACancelledLoginIsNoFailure()
        {
            RRSocialSharing social = Social();
            social.SharePost(Message(), eSocialType.Twitter);
            social.ShareImage(Image(), Message(), eSocialType.Twitter);
            List<Dictionary<string, object>> tweets = Manager<TwitterManager>().tweets;
            Assert.Equal(new[] { "shared Twitter", "shared Twitter" }, events);
            // The second tweet is the image upload and carries all four bytes.
            Assert.Equal(4, tweets[1]["media_bytes"]);

            // After ResetShareType, a later login success posts nothing and a cancelled login
            // raises no failure, so both counts stay at 2.
            social.ResetShareType();
            Native(typeof(TwitterManager), "loginSucceeded", "player");
            Native(typeof(TwitterManager), "loginFailed", "Cancelled");
            Assert.Equal(2, tweets.Count);
            Assert.Equal(2, events.Count);
        }

        [Fact]
        public void TwitterImageMissingAfterLoginFails()
        {
            Social().ShareImage("/no/such/image.png", Message(), eSocialType.Twitter);
            Assert.Equal(new[] { "failed Twitter: there is no screenshot avaialable at path: /no/such/image.png" }, events);
            Assert.Empty(Manager<TwitterManager>().tweets);
        }

        [Fact]
        public void EmailComposerCarriesTheMessageAndImage()
        {
            RRSocialSharing social = Social();
            string image = Image();
            social.SharePost(Message(), eSocialType.Email);
            social.ShareImage(image, Message(), eSocialType.Email);
            social.ShareImage("/no/such/image.png", Message(), eSocialType.Email);
            // The image mail has an empty first field, then subject, body and the image path; a
            // missing attachment fails with "Attachment not found".
            Assert.Equal(new[] { "", "EmailSubject text", "EmailBody text", image }, Manager<EtceteraAndroidManager>().mails[1]);
            Assert.Equal(new[] { "shared Email", "shared Email", "failed Email: Attachment not found: /no/such/image.png" }, events);
        }

        private RRNativeGameTool GameTool()
        {
            RRNativeGameTool tool = RRNativeGameTool.Instance;
            Engine.PlayFrame();
            RRNativeGameTool.loggedInEvent += () => events.Add("logged in");
            RRNativeGameTool.logInFailedEvent += () => events.Add("login failed");
            RRNativeGameTool.notAvailableEvent += () => events.Add("not available");
            RRNativeGameTool.notAuthenticatedEvent += () => events.Add("not authenticated");
            return tool;
        }

        [Fact]
        public void SignedInPlayerReachesLeaderboardsAndAchievements()
        {
            RRNativeGameTool tool = GameTool();
            // Login raises logged in and ResetAchievements raises not available. Reporting the
            // same achievement twice logs newlyUnlocked True and then False.
            tool.Login();
            tool.ShowLeaderboard("weekly");
            tool.ReportLeaderboardScore(1200, "weekly");
            tool.ReportAchievements("first-win");
            tool.ReportAchievements("first-win");
            tool.ShowAchievements();
            tool.ResetAchievements();
            Assert.Equal(new[] { "logged in", "not available" }, events);
            Assert.Equal(new[] { "leaderboard weekly", "achievements" }, Manager<GPGManager>().shown);
            Assert.Contains("submitScoreSucceededEvent", Engine.Logs);
            Assert.Contains("unlockAchievementSucceededEvent. achievementId: first-win, newlyUnlocked: True", Engine.Logs);
            Assert.Contains("unlockAchievementSucceededEvent. achievementId: first-win, newlyUnlocked: False", Engine.Logs);
        }

        [Fact]
        public void SignedOutCallsRaiseNotAuthenticated()
        {
            RRNativeGameTool tool = GameTool();
            // Each of the four calls made while signed out raises not authenticated, a failed
            // authentication raises login failed, and nothing is shown.
            tool.ShowLeaderboard("weekly");
            tool.ReportLeaderboardScore(1200, "weekly");
            tool.ReportAchievements("first-win");
            tool.ShowAchievements();
            Native(typeof(GPGManager), "authenticationFailed", "denied");
            Assert.Equal(new[] { "not authenticated", "not authenticated", "not authenticated", "not authenticated", "login failed" }, events);
            Assert.Empty(Manager<GPGManager>().shown);
        }
    }
}
