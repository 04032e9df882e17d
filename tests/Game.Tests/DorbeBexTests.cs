using System;
using System.Collections.Generic;
using System.IO;
using DorbeBex;
using LitJson;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DorbeBexTests : SceneTest
    {
        [Fact]
        public void FirstDorbeBexsIsKeptWithItsPluginsAndASecondIsDropped()
        {
            Application.platform = RuntimePlatform.IPhonePlayer;
            DorbeBexs first = new GameObject("DorbeBexs").AddComponent<DorbeBexs>();
            Assert.Same(first, DorbeBexs.GetInstance());
            Assert.Same(first.transform, GameObject.Find("DorbeBex.RRTwitter").transform.parent);
            Assert.Same(first.transform, GameObject.Find("DorbeBex.RRScreen").transform.parent);
            Assert.Same(first.transform, GameObject.Find("DorbeBex.RRIAP").transform.parent);

            DorbeBexs second = new GameObject("DorbeBexs").AddComponent<DorbeBexs>();
            RRTwitter secondTwitter = second.Twitter;
            Assert.Contains("Second instance of DorbeBexs found.", Engine.Logs);
            Engine.PlayFrame();
            Assert.True(second == null);
            Assert.True(secondTwitter == null);

            Application.LoadLevel("Menu");
            Engine.PlayFrame();
            Assert.Same(first, DorbeBexs.GetInstance());
            Assert.True(first.Twitter != null && first.Screen != null && first.IAP != null);
        }

        [Fact]
        public void AndroidTwitterAnswersThroughItsEvents()
        {
            RRTwitter twitter = new GameObject("DorbeBexs").AddComponent<DorbeBexs>().Twitter;
            List<string> events = new List<string>();
            twitter.LoginSuccededEvent += user => events.Add("login " + user);
            twitter.RequestDidFinishEvent += result => events.Add(JsonMapper.ToJson(result));
            twitter.RequestDidFailEvent += error => events.Add("failed: " + error);
            twitter.Init("key", "secret");
            twitter.PerformPostRequest("Level 2 done");
            twitter.Login();
            Assert.True(twitter.IsLoggedIn());
            twitter.PerformPostRequest("Level 3 done");
            twitter.PerformGetRequest("statuses/user_timeline.json");
            twitter.Logout();
            Assert.False(twitter.IsLoggedIn());

            string user = Environment.UserName;
            string tweet = "{\"text\":\"Level 3 done\",\"user\":\"" + user + "\"}";
            Assert.Equal(new[] { "failed: The user is not logged in", "login " + user, tweet,
                "{\"screen_name\":\"" + user + "\",\"statuses\":[" + tweet + "]}" }, events);
        }

        [Fact]
        public void AndroidStoreIsTheIapHandler()
        {
            RRIAP iap = new GameObject("DorbeBexs").AddComponent<DorbeBexs>().IAP;
            Engine.PlayFrame();
            List<string> events = new List<string>();
            RRIAP.OnProductRestoredEvent += () => events.Add("restored");
            RRIAP.OnProductPurchasedFailEvent += () => events.Add("failed");
            RRIAPHandler.Instance.InitializeIAP(new[] { "coins_100" }, new string[0], null, "public-key");
            iap.PurchaseProduct("coins_100");
            Assert.Equal(new[] { "restored", "failed" }, events);

            string prices = Path.GetTempFileName();
            File.WriteAllText(prices, "{\"coins_100\":\"$0.99\"}");
            iap.LoadTestProducts(prices);
            Assert.Equal("$0.99", RRIAPHandler.Instance.GetFormattedPrice("coins_100"));
        }

        [Fact]
        public void ScreenResizeFiresOnceOnTheFrameAfterAChange()
        {
            RRScreen screen = new GameObject("Screen").AddComponent<RRScreen>();
            int fired = 0;
            screen.OnScreenResize += () => fired++;
            Engine.PlayFrame();
            Assert.Equal(0, fired);

            Screen.width = 690;
            Screen.height = 1000;
            Engine.PlayFrames(2);
            Assert.Equal(1, fired);

            Screen.height = 1200;
            Engine.PlayFrame();
            Assert.Equal(2, fired);
        }

        [Fact]
        public void WindowsAppOverlayShowsBelowTheAspectRatio()
        {
            Application.platform = RuntimePlatform.MetroPlayerX64;
            Screen.width = 690;
            Screen.height = 1000;
            RRScreen app = new GameObject("DorbeBexs").AddComponent<DorbeBexs>().Screen;
            GameObject overlay = GameObject.Find("ScreenOverlay_1280(Clone)");
            Assert.Same(app.transform, overlay.transform.parent);
            Assert.True(app.IsScreenError);

            Screen.width = 700;
            Engine.PlayFrame();
            Assert.False(app.IsScreenError);
            Assert.False(overlay.activeSelf);

            Screen.width = 690;
            Engine.PlayFrame();
            Assert.True(app.IsScreenError);
            Assert.True(overlay.activeSelf);
        }

        private class Effect : ImageEffectBase
        {
            public Material Built
            {
                get { return material; }
            }
        }

        [Fact]
        public void ImageEffectDisablesItselfWithoutSupportOrShader()
        {
            Shader unsupported = new Shader();
            unsupported.isSupported = false;
            AssertStartsDisabled(false, new Shader());
            AssertStartsDisabled(true, null);
            AssertStartsDisabled(true, unsupported);
        }

        private static void AssertStartsDisabled(bool supportsImageEffects, Shader shader)
        {
            SystemInfo.supportsImageEffects = supportsImageEffects;
            GameObject camera = new GameObject("Camera");
            camera.AddComponent<Camera>();
            Effect effect = camera.AddComponent<Effect>();
            effect.shader = shader;
            Engine.PlayFrame();
            Assert.False(effect.enabled);
        }

        [Fact]
        public void ImageEffectMaterialIsBuiltOnceAndRebuiltAfterDisable()
        {
            GameObject camera = new GameObject("Camera");
            camera.AddComponent<Camera>();
            Effect effect = camera.AddComponent<Effect>();
            effect.shader = new Shader();
            Engine.PlayFrame();
            Assert.True(effect.enabled);

            Material material = effect.Built;
            Assert.Same(material, effect.Built);
            Assert.Same(effect.shader, material.shader);
            Assert.Equal(HideFlags.HideAndDontSave, material.hideFlags);

            effect.enabled = false;
            Assert.True(material == null);
            effect.enabled = true;
            Assert.True(effect.Built != null);
            Assert.NotSame(material, effect.Built);
        }
    }
}
