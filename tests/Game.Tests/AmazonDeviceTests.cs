using System;
using System.Collections.Generic;
using com.amazon.device.iap.cpt;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class AmazonDeviceTests : SceneTest
    {
        private static string Calls(string prefix)
        {
            return string.Join("; ", Engine.DeviceCalls.ConvertAll(c => c.Replace(prefix, "")));
        }

        [Fact]
        public void AmazonAdCallsReachItsJavaPlugin()
        {
            Engine.DeviceAnswers["isLargeDevice"] = true;
            RRAmazonAd.init("pub", true);
            RRAmazonAd.setPubliserKey("pub2");
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.BottomCenter, true, "900");
            RRAmazonAd.requestInterstital();
            RRAmazonAd.displayInterstitial();
            RRAmazonAd.destroyInterstitial();
            RRAmazonAd.destroyBanner();
            Assert.True(RRAmazonAd.isLargeDevice());
            Assert.False(RRAmazonAd.isXLargeDevice());
            Assert.Equal("setKey(pub, True); setKey(pub2, False); createBanner(4, 2, True, 900); requestInterstital(); " +
                "displayInterstitial(); destroyInterstitial(); destroyAd(); isLargeDevice(); isXLargeDevice()",
                Calls("com.obrito.amazonad.RRAmazonAd."));
        }

        [Fact]
        public void AmazonAdManagerRaisesEachNativeMessage()
        {
            string[] messages = { "onAdCollapsed", "onAdFailedToLoad", "onAdLoaded", "onAdExpanded", "onInterstitialLoaded",
                "onInterstitialFailed", "onInterstitialClosed", "onInterstitialOpen", "onInterstitialCollapsed" };
            foreach (string message in messages)
                Native(typeof(RRAmazonAdManager), message, "info");

            List<string> raised = new List<string>();
            RRAmazonAdManager.adCollapsedEvent += () => raised.Add("adCollapsed");
            RRAmazonAdManager.adFailedEvent += error => raised.Add("adFailed " + error);
            RRAmazonAdManager.adLoadSucceededEvent += info => raised.Add("adLoaded " + info);
            RRAmazonAdManager.adExpandedEvent += () => raised.Add("adExpanded");
            RRAmazonAdManager.interstitialLoadEvent += () => raised.Add("interstitialLoad");
            RRAmazonAdManager.interstitialFailedEvent += () => raised.Add("interstitialFailed");
            RRAmazonAdManager.interstitialCloseEvent += () => raised.Add("interstitialClose");
            RRAmazonAdManager.interstitialOpenEvent += () => raised.Add("interstitialOpen");
            RRAmazonAdManager.interstitialCollapsedEvent += () => raised.Add("interstitialCollapsed");
            foreach (string message in messages)
                Native(typeof(RRAmazonAdManager), message, "info");
            Assert.Equal(new[] { "adCollapsed", "adFailed info", "adLoaded info", "adExpanded", "interstitialLoad",
                "interstitialFailed", "interstitialClose", "interstitialOpen", "interstitialCollapsed" }, raised);
            Assert.DoesNotContain(Engine.Logs, line => line.Contains("no receiver"));
        }

        private const string Init = "setKey(YOUR_AMAZON_APP_ID, True); ";
        private const string Back = "; destroyAd(); destroyAd()";

        [Theory]
        [InlineData(typeof(AmazonAdUIDMC1), Init + "createBanner(0, 0, False, 25000); createBanner(1, 0, False, 25000); " +
            "createBanner(2, 1, False, 25000); createBanner(3, 0, False, 25000); createBanner(4, 0, False, 25000); createBanner(5, 0, False, 25000)" + Back)]
        [InlineData(typeof(AmazonAdUIDMC2), Init + "createBanner(0, 0, False, ); createBanner(1, 0, False, ); " +
            "createBanner(2, 2, False, ); createBanner(3, 0, False, ); createBanner(4, 0, False, ); createBanner(5, 0, False, )" + Back)]
        [InlineData(typeof(AmazonAdUIHK), Init + "createBanner(0, 0, False, ); createBanner(1, 0, False, ); " +
            "createBanner(2, 0, False, ); createBanner(3, 0, False, ); createBanner(4, 0, False, ); createBanner(5, 0, False, )" + Back)]
        [InlineData(typeof(AmazonAdUIRenreNor), Init + "createBanner(0, 0, False, ); createBanner(1, 0, False, ); " +
            "createBanner(2, 0, False, ); createBanner(3, 0, False, ); createBanner(4, 0, False, ); createBanner(5, 0, False, )" + Back)]
        [InlineData(typeof(AmazonAdUITestApp), Init + "createBanner(0, 0, False, 1000000); createBanner(1, 0, False, 850000); " +
            "createBanner(2, 3, False, 1500000); createBanner(3, 0, False, 1); createBanner(4, 0, False, 10000); createBanner(5, 0, False, 2000000); " +
            "requestInterstital(); displayInterstitial()" + Back)]
        public void TestScreenButtonsReachThePluginAndBackLeaves(Type screen, string expected)
        {
            Component component = new GameObject("Screen").AddComponent(screen);
            Engine.PlayFrame();
            foreach (string label in Engine.Drawn.ToArray())
                Engine.Click(label);
            Engine.PlayFrame();
            Assert.Equal(expected, Calls("com.obrito.amazonad.RRAmazonAd."));
            Assert.Equal("AdServeDemo", Application.loadedLevelName);
            Assert.True(component == null);
        }

        [Fact]
        public void MobileAssociatesCallsReachItsJavaPlugin()
        {
            RRMobileAssociatesAmazon.init("key");
            RRMobileAssociatesAmazon.showInAppPreviewForProduct("B1");
            RRMobileAssociatesAmazon.showInAppDetailForProduct("B2");
            RRMobileAssociatesAmazon.searchForProductsUsingKeywords();
            RRMobileAssociatesAmazon.directLinkAmazomHomePage();
            RRMobileAssociatesAmazon.directLinkSearchUsingKeywords("deck", "Sports");
            RRMobileAssociatesAmazon.directLinkProductDetailPage("B3");
            RRMobileAssociatesAmazon.searchForProductsUsingKeywords("Sports", "deck", "price", "new");
            Assert.Equal("initialize(key); showInAppPreviewForProduct(B1); showInAppDetailForProduct(B2); searchForProductsUsingKeywords(); " +
                "directLinkAmazonHomePage(); directLinkSearch(deck, Sports); directLinkProductDetailPage(B3); " +
                "searchForProductsUsingKeywords(Sports, deck, price, new)",
                Calls("com.obrito.mobileassociatesamazon.RRMobileAssociatesAmazon."));
        }

        [Fact]
        public void AssociatesBindingIsIosOnlyAndCallsNothingWithoutTheIosBuild()
        {
            new GameObject("Test").AddComponent<AmazonAssociatesTest>();
            Engine.PlayFrame();
            Engine.Click("Initialize");
            Engine.Click("OpenLink");
            Engine.PlayFrame();
            Assert.DoesNotContain(Engine.Logs, line => line.StartsWith("Not on iOS"));

            Application.platform = RuntimePlatform.IPhonePlayer;
            Engine.Click("Initialize");
            Engine.Click("OpenLink");
            Engine.PlayFrame();
            Assert.Equal(2, Engine.Logs.FindAll(line => line.StartsWith("Not on iOS so not compiling")).Count);
            Assert.Empty(Engine.DeviceCalls);
        }

        [Fact]
        public void PurchaseDelegatorPassesTheResponseOnSuccessOnly()
        {
            List<AmazonPurchaseResponse> responses = new List<AmazonPurchaseResponse>();
            AmazonPurchaseResponseDelegator delegator = new AmazonPurchaseResponseDelegator(response => responses.Add(response));
            Dictionary<string, object> success = new Dictionary<string, object>();
            success["requestId"] = "r1";
            success["status"] = "SUCCESSFUL";
            delegator.ExecuteSuccess(success);
            delegator.ExecuteError(new AmazonException());
            Assert.Single(responses);
            Assert.Equal("r1", responses[0].RequestId);
            Assert.Equal("SUCCESSFUL", responses[0].Status);
        }

        [Fact]
        public void EtceteraAnswersWhatTheDeviceGives()
        {
            Engine.DeviceAnswers["getDeviceIMEI"] = "356938035643809";
            Engine.DeviceAnswers["isTabletDevice"] = true;
            Engine.DeviceAnswers["getCPUInfo"] = "ARMv7";
            Engine.DeviceAnswers["OSSDKVersion"] = 19;
            Engine.DeviceAnswers["getIPAddress"] = "192.0.2.7";
            Engine.DeviceAnswers["IsGoogleTV"] = true;
            Assert.Equal("356938035643809", RREtcetera.getAndroidIMEI());
            Assert.True(RREtcetera.isTablet());
            Assert.Equal("ARMv7", RREtcetera.getCPUInfo());
            Assert.Equal(19, RREtcetera.OSSDKVersion());
            Assert.Equal("192.0.2.7", RREtcetera.getIPAddress());
            Assert.True(RREtcetera.IsGoogleTV());
            Assert.Contains("com.obrito.RREtcetera.getIPAddress(True)", Engine.DeviceCalls);
        }

        [Theory]
        [InlineData("AFTB", "Amazon", true, false)]
        [InlineData("AFTM", "AMAZON", true, true)]
        [InlineData("AF", "Amazon", false, false)]
        [InlineData("", "Amazon", false, false)]
        [InlineData("AFTM", "Google", false, false)]
        public void AmazonTvIsTheModelPrefixOfAnAmazonDevice(string model, string maker, bool fireTv, bool lite)
        {
            Engine.DeviceAnswers["DeviceModel"] = model;
            Engine.DeviceAnswers["DeviceManufacturer"] = maker;
            Assert.Equal(model, RREtcetera.DeviceModel());
            Assert.Equal(maker, RREtcetera.DeviceManufacturer());
            Assert.Equal(fireTv, RREtcetera.IsAmazonFireTV());
            Assert.Equal(lite, RREtcetera.IsAmazonFireTVLite());
            Assert.Equal(fireTv || lite, RREtcetera.IsAmazonTV());
        }

        [Fact]
        public void OffAndroidEachWrapperReturnsItsDefaultAndCallsNothing()
        {
            Application.platform = RuntimePlatform.WindowsPlayer;
            Engine.DeviceAnswers["isLargeDevice"] = true;
            Engine.DeviceAnswers["DeviceModel"] = "AFTB";
            RRAmazonAd.init("pub");
            RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.TopLeft);
            RRAmazonAd.destroyBanner();
            RRMobileAssociatesAmazon.init("key");
            RRMobileAssociatesAmazon.directLinkAmazomHomePage();
            Assert.False(RRAmazonAd.isLargeDevice());
            Assert.Equal(string.Empty, RREtcetera.getAndroidIMEI());
            Assert.Equal(string.Empty, RREtcetera.DeviceModel());
            Assert.Equal(0, RREtcetera.OSSDKVersion());
            Assert.Null(RREtcetera.getIPAddress());
            Assert.False(RREtcetera.isTablet());
            Assert.False(RREtcetera.IsAmazonTV());
            Assert.False(RREtcetera.IsGoogleTV());
            Assert.Empty(Engine.DeviceCalls);
        }
    }
}
