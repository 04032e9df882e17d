// Stand-in for Prime31's AdMob plug-in for Android (AdMobAndroid, AdMobAndroidManager): an ad
// service where a banner or an interstitial loads for a non-empty ad unit id and fails for an empty
// one. Not the plug-in.
using System;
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
            if (string.IsNullOrEmpty(adUnitId))
            {
                service.failedToReceiveAd("No ad unit id for the " + type + " banner");
                return;
            }
            service.banner = type.ToString();
            service.receivedAd(string.Empty);
        }

        public static void destroyBanner()
        {
            service.banner = null;
        }

        public static void requestInterstitial(string adUnitId)
        {
            if (string.IsNullOrEmpty(adUnitId))
            {
                service.interstitialFailedToReceiveAd("No ad unit id for the interstitial");
                return;
            }
            service.m_interstitialReady = true;
            service.interstitialReceivedAd(string.Empty);
        }

        public static bool isInterstitialReady()
        {
            return service.m_interstitialReady;
        }

        // The interstitial is shown once; the user closing it dismisses it.
        public static void displayInterstitial()
        {
            if (!service.m_interstitialReady)
                return;
            service.m_interstitialReady = false;
            service.interstitialDismissingScreen(string.Empty);
        }
    }

    public class AdMobAndroidManager : AbstractManager
    {
        public static event Action receivedAdEvent;
        public static event Action<string> failedToReceiveAdEvent;
        public static event Action interstitialReceivedAdEvent;
        public static event Action<string> interstitialFailedToReceiveAdEvent;
        public static event Action interstitialDismissingScreenEvent;

        // The service's side: the banner on screen and whether an interstitial waits.
        public string banner;
        internal bool m_interstitialReady;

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
