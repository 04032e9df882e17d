using DorbeBex;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class DorbeBexTests : SceneTest
    {
        [Fact]
        public void FirstDorbeBexsIsKeptWithItsPluginsAndASecondIsDropped()
        {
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
            Screen.width = 690;
            Screen.height = 1000;
            RRScreenWindowsApp app = new GameObject("Screen").AddComponent<RRScreenWindowsApp>();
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
