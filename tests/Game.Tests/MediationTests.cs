using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using FenmeRen;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MediationTests : SceneTest
    {
        /// <summary>
        /// Device calls on the old system's ad wrapper are recorded as this prefix followed by the
        /// method name and its arguments.
        /// </summary>
        private const string AmazonAd = "com.obrito.amazonad.RRAmazonAd.";
        /// <summary>
        /// JSON fragment spliced into configs; with it the TestMed banner logs "test-banner" as the
        /// id it shows.
        /// </summary>
        private const string TestIds = "\"appinfo\": { \"test_id\": \"p,test-banner,test-inter,test-video,test-offer\" }";

        // The controller as a game script sets it up: Fyber, AdMob and the test network.
        private static FenmeRenController Controller(string fyberToken = "secret", string bannerId = "banner-unit")
        {
            FenmeRenController controller = new GameObject("FenmeRen").AddComponent<FenmeRenController>();
            // A frame is played after AddComponent and again after the mediators are registered,
            // so the component has run a frame at each stage before a test uses it.
            Engine.PlayFrame();
            Hashtable fyber = new Hashtable();
            fyber["app_id"] = "app";
            fyber["token"] = fyberToken;
            controller.AddMediator(eMediator.Fyber, fyber);
            Hashtable admob = new Hashtable();
            admob["banner_id"] = bannerId;
            admob["interstitial_id"] = "interstitial-unit";
            controller.AddMediator(eMediator.AdMob, admob);
            // TestMed takes no settings; an unknown mediator such as RRMed only logs "not defined"
            // and does not throw.
            controller.AddMediator(eMediator.TestMed, null);
            Engine.PlayFrame();
            return controller;
        }

        private static void StartMediation(FenmeRenController controller, string config)
        {
            // A fresh 32-hex-digit GUID per call gives every config its own file, so a second
            // StartMediation in the same test reads the new config and not the earlier one.
            string publisher = Guid.NewGuid().ToString("N");
            Directory.CreateDirectory(Path.Combine(ServerFolder, "mediation"));
            File.WriteAllText(Path.Combine(ServerFolder, "mediation", publisher), config);
            // The URL plus the publisher name addresses exactly the file just written; one frame
            // is played before callers assert on the parsed result.
            controller.StartMediation(ServerUrl + "mediation/", publisher);
            Engine.PlayFrame();
        }

        private static void InitializeOldSystem(FenmeRenController controller)
        {
            // Only the publisher id of the old ad wrapper is set; it shows up as the device call
            // setKey(amazon-pub, False).
            Dictionary<ePlacementIdOld, string> placements = new Dictionary<ePlacementIdOld, string>();
            placements[ePlacementIdOld.AmazonPublisherId] = "amazon-pub";
            controller.InitializeOldSystem("old", placements);
        }

        [Fact]
        public void DefaultPrioritiesServeUntilTheServerAnswers()
        {
            FenmeRenController controller = Controller();
            Assert.True(FenmeRenController.IsVaild());
            controller.AddMediator(eMediator.RRMed, null);
            Assert.Contains(Engine.Logs, line => line.StartsWith("RRMed") && line.Contains("not defined"));

            // An empty URL logs an error and leaves the default lists: AdMob then TestMed for
            // banners, Fyber then AdMob then TestMed for interstitials. Each logged name is
            // followed by a comma, including the last.
            controller.StartMediation(string.Empty, "none");
            Assert.Contains("Server Config URL is empty!", Engine.Logs);
            Assert.Contains("Banner Priority List: AdMob,TestMed,", Engine.Logs);
            Assert.Contains("Interstitial Priority List: Fyber,AdMob,TestMed,", Engine.Logs);
            Assert.True(controller.HasRewardSupport());

            controller.ShowBannerAd();
            Engine.PlayFrame();
            Assert.Equal("AdMob", controller.CurrentBannerMediator.Name());
            // The AdMob manager records the banner size it was asked for: phone320x50 here,
            // tablet300x250 for the medium ad below.
            Assert.Equal("phone320x50", Manager<Prime31.AdMobAndroidManager>().banner);
        }

        [Fact]
        public void ServerConfigSetsTestIdsPrioritiesAndReward()
        {
            FenmeRenController controller = Controller();
            Hashtable admob = new Hashtable();
            admob["banner_id"] = "medium-unit";
            controller.AddMediator(eMediator.AndroidAdmob, admob);
            // Of the banner list "testmed,,fyber,", only TestMed reaches the logged chain, so the
            // empty entries and fyber are dropped. The empty video value gives an empty video
            // list, and the reward given as the string "300" becomes the integer 300.
            StartMediation(controller, "{" + TestIds + ", \"priority\": { \"banner\": \"testmed,,fyber,\", \"video\": \"\", \"medium\": \"androidadmob\" }," +
                " \"extra\": { \"reward_amount\": \"300\" } }");
            Assert.Contains("Banner Priority List: TestMed,", Engine.Logs);
            Assert.Contains("Video Priority List: ", Engine.Logs);
            Assert.Equal(300, controller.RewardAmount);

            // TestMed shows its banner without a frame being played; the AndroidAdmob medium ad
            // needs one frame before its load is logged.
            controller.ShowBannerAd();
            Assert.Equal("TestMed", controller.CurrentBannerMediator.Name());
            Assert.Contains("Test banner ad shown: test-banner", Engine.Logs);

            controller.ShowFullScreenMediumAd();
            Engine.PlayFrame();
            Assert.Contains("Medium ad loaded by: AndroidAdmob", Engine.Logs);
            Assert.Equal("tablet300x250", Manager<Prime31.AdMobAndroidManager>().banner);
        }

        [Fact]
        public void RewardAmountStaysWhenTheServerGivesNoNumber()
        {
            FenmeRenController controller = Controller();
            // Set directly; neither a non-numeric value ("lots") nor a missing key replaces it.
            controller.RewardAmount = 120;
            StartMediation(controller, "{ \"extra\": { \"reward_amount\": \"lots\" } }");
            Assert.Equal(120, controller.RewardAmount);
            StartMediation(controller, "{ \"extra\": { } }");
            Assert.Equal(120, controller.RewardAmount);
        }

        [Fact]
        public void BannerFailsOverToTheNextNetworkThenTheOldSystem()
        {
            // With an empty AdMob banner id, one frame later TestMed is the current banner
            // mediator and the old ad wrapper has also received createBanner(1, 2, False, ).
            FenmeRenController controller = Controller(bannerId: string.Empty);
            InitializeOldSystem(controller);
            Assert.Contains(AmazonAd + "setKey(amazon-pub, False)", Engine.DeviceCalls);
            controller.StartMediation(string.Empty, "none");

            controller.ShowBannerAd();
            Engine.PlayFrame();
            Assert.Equal("TestMed", controller.CurrentBannerMediator.Name());
            Assert.Contains(AmazonAd + "createBanner(1, 2, False, )", Engine.DeviceCalls);

            controller.ShowFullScreenMediumAd();
            // The medium ad takes two frames before its createBanner(2, 3, ...) becomes the last
            // device call.
            Engine.PlayFrames(2);
            Assert.Equal(AmazonAd + "createBanner(2, 3, False, )", Engine.DeviceCalls[Engine.DeviceCalls.Count - 1]);

            // Once the device answers isLargeDevice as true, the first createBanner argument
            // becomes 4 instead of 1.
            Engine.DeviceAnswers["isLargeDevice"] = true;
            controller.ShowBannerAd();
            Engine.PlayFrame();
            Assert.Equal(AmazonAd + "createBanner(4, 2, False, )", Engine.DeviceCalls[Engine.DeviceCalls.Count - 1]);
        }

        [Fact]
        public void CloseBannerAdStopsFailoverAndForceCloseShowsAgain()
        {
            FenmeRenController controller = Controller(bannerId: string.Empty);
            StartMediation(controller, "{" + TestIds + "}");
            controller.ShowBannerAd();
            Engine.PlayFrame();
            Assert.Equal("TestMed", controller.CurrentBannerMediator.Name());
            // A second request while a banner is up is skipped and logged, since forceClose is
            // false.
            controller.ShowBannerAd();
            Assert.Contains("Skipping Banner request: True forceClose: False", Engine.Logs);

            // A forced request closes TestMed's banner and makes AdMob current. After
            // CloseBannerAd and a frame, the forced-close flag is logged and AdMob stays current,
            // so no failover follows an explicit close.
            controller.ShowBannerAd(true);
            Assert.Contains("Banner Ad closed by: TestMed", Engine.Logs);
            Assert.Equal("AdMob", controller.CurrentBannerMediator.Name());
            controller.CloseBannerAd();
            Engine.PlayFrame();
            Assert.Contains("m_forcedBannerAdClose is true!", Engine.Logs);
            Assert.Equal("AdMob", controller.CurrentBannerMediator.Name());
        }

        [Fact]
        public void RichMediaPlaysVideoForwardsItsRewardAndShowsTheInterstitial()
        {
            FenmeRenController controller = Controller();
            controller.StartMediation(string.Empty, "none");
            int ready = 0;
            List<int> rewards = new List<int>();
            controller.videoAdReadyEevent += () => ready++;
            controller.rewardReceivedEvent += amount => rewards.Add(amount);

            // Ready fires once after one frame. Showing the video pays the default 100 and unloads
            // it. An interstitial shows once and, after CloseFullScreenAd, is no longer available.
            controller.RequestRichMedia();
            Engine.PlayFrame();
            Assert.Equal(1, ready);
            Assert.True(controller.IsVideoAdLoaded());
            controller.ShowVideoAd();
            Engine.PlayFrame();
            Assert.Equal(new[] { 100 }, rewards);
            Assert.False(controller.IsVideoAdLoaded());

            Assert.True(controller.ShowFullScreenAd());
            controller.CloseFullScreenAd();
            Assert.False(controller.ShowFullScreenAd());

            // Pausing, resuming and advancing 6 seconds of engine time runs the reward check,
            // which is logged, but rewards still holds one entry, so the earlier reward is not
            // paid again.
            Engine.Pause(true);
            Engine.Pause(false);
            Engine.PlayFrame(6f);
            Engine.PlayFrame();
            Assert.Contains("Checking reward!", Engine.Logs);
            Assert.Equal(new[] { 100 }, rewards);
        }

        [Fact]
        public void OfferWallShowsOnlyWithoutNativeErrorsAndReportsAnEmptyChain()
        {
            FenmeRenController controller = Controller();
            // With fyber first in the offer chain the wall shows, and one frame later the close
            // result is logged.
            StartMediation(controller, "{ \"priority\": { \"offer\": \"fyber,testmed\" } }");
            controller.RequestOffer();
            Assert.True(controller.ShowOffer());
            Engine.PlayFrame();
            Assert.Contains("OnOFWResultReceived! CLOSE_FINISHED", Engine.Logs);

            int failed = 0;
            controller.offerRequestFailedEevent += () => failed++;
            // A chain of testmed alone raises offerRequestFailedEevent once when the offer is
            // requested.
            StartMediation(controller, "{ \"priority\": { \"offer\": \"testmed\" } }");
            controller.RequestOffer();
            Assert.Equal(1, failed);

            Engine.Reset();
            // With an empty fyber token, ShowOffer returns false.
            controller = Controller(fyberToken: string.Empty);
            controller.StartMediation(string.Empty, "none");
            controller.RequestOffer();
            Assert.False(controller.ShowOffer());
        }

        [Fact]
        public void UnreachableNetworkAndFullVersionServeNothing()
        {
            FenmeRenController controller = Controller();
            controller.StartMediation(string.Empty, "none");
            int videoFailed = 0, offerFailed = 0;
            controller.videoAdRequestFailedEevent += () => videoFailed++;
            controller.offerRequestFailedEevent += () => offerFailed++;
            // While unreachable, no banner size reaches the AdMob manager, video and offer
            // requests fail once each, and reward and full-screen support report false.
            Application.internetReachability = NetworkReachability.NotReachable;
            controller.ShowBannerAd();
            controller.RequestRichMedia();
            controller.RequestOffer();
            Assert.Null(Manager<Prime31.AdMobAndroidManager>().banner);
            Assert.Equal(1, videoFailed);
            Assert.Equal(1, offerFailed);
            Assert.False(controller.HasRewardSupport());
            Assert.False(controller.ShowFullScreenAd());

            Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            // In the full version IsVaild is false, the video request fails again (count 2) and no
            // full-screen ad is shown.
            FenmeRenController.IsFullVersion = true;
            try
            {
                Assert.False(FenmeRenController.IsVaild());
                StartMediation(controller, "{ \"priority\": { \"video\": \"\" } }");
                controller.RequestRichMedia();
                Engine.PlayFrame();
                Assert.Equal(2, videoFailed);
                Assert.Contains("Interstitial Priority List: Fyber,AdMob,TestMed,", Engine.Logs);
                Assert.False(controller.ShowFullScreenAd());
            }
            finally
            {
                // Reset in finally because tests share this static in one process.
                FenmeRenController.IsFullVersion = false;
            }
        }
    }
}
