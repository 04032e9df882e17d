// Stand-in for Prime31's AdMob plug-in for Android (AdMobAndroid, AdMobAndroidManager): an ad
// service where a banner or an interstitial loads for a non-empty ad unit id and fails for an empty
// one, answering on the next frame as the native side does. Not the plug-in.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
    public static class AdMobAndroid
    {
        private static AdMobAndroidManager service
        {
            get { return AbstractManager.instance<AdMobAndroidManager>(); }
        }

        public static void createBanner(string adUnitId, AdMobAndroidAd type)
        {
            AdMobAndroidManager s = service;
            if (string.IsNullOrEmpty(adUnitId))
            {
                s.m_answers.Add(() => s.failedToReceiveAd("No ad unit id for the " + type + " banner"));
                return;
            }
            s.banner = type.ToString();
            s.m_answers.Add(() => s.receivedAd(string.Empty));
        }

        public static void destroyBanner()
        {
            service.banner = null;
        }

        public static void requestInterstitial(string adUnitId)
        {
            AdMobAndroidManager s = service;
            s.m_interstitialReady = !string.IsNullOrEmpty(adUnitId);
            if (s.m_interstitialReady)
                s.m_answers.Add(() => s.interstitialReceivedAd(string.Empty));
            else
                s.m_answers.Add(() => s.interstitialFailedToReceiveAd("No ad unit id for the interstitial"));
        }

        public static bool isInterstitialReady()
        {
            return service.m_interstitialReady;
        }

        // The interstitial is shown once; the user closing it dismisses it.
        public static void displayInterstitial()
        {
            AdMobAndroidManager s = service;
            if (!s.m_interstitialReady)
                return;
            s.m_interstitialReady = false;
            s.m_answers.Add(() => s.interstitialDismissingScreen(string.Empty));
        }
    }

    public class AdMobAndroidManager : AbstractManager
    {
        public static event Action receivedAdEvent;
        public static event Action<string> failedToReceiveAdEvent;
        public static event Action interstitialReceivedAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;
        public static event Action interstitialDismissingScreenEvent;

        // The service's side: the banner on screen, whether an interstitial waits, and the answers
        // to deliver on the next frame.
        public string banner;
        internal bool m_interstitialReady;
        internal readonly List<Action> m_answers = new List<Action>();

        void Update()
        {
            Action[] answers = m_answers.ToArray();
            m_answers.Clear();
            foreach (Action answer in answers)
                answer();
        }

        public void receivedAd(string empty)
        {
            if (receivedAdEvent != null)
                receivedAdEvent();
        }

        public void failedToReceiveAd(string error)
        {
            if (failedToReceiveAdEvent != null)
                failedToReceiveAdEvent(error);
        }

        public void interstitialReceivedAd(string empty)
        {
            if (interstitialReceivedAdEvent != null)
                interstitialReceivedAdEvent();
        }

        public void interstitialFailedToReceiveAd(string error)
        {
            if (interstitialFailedToReceiveAdEvent != null)
                interstitialFailedToReceiveAdEvent(error);
        }

        public void interstitialDismissingScreen(string empty)
        {
            if (interstitialDismissingScreenEvent != null)
                interstitialDismissingScreenEvent();
        }
    }
}
