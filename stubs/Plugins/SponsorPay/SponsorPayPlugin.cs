// Stand-in for the SponsorPay Unity plug-in (SponsorPayPlugin, its response classes and
// P31.SponsorPayPluginMonoBehaviour): an ad service whose answers come on the next frame through the
// plug-in's MonoBehaviour. Start needs an app id and a security token and hands out a credentials
// token; offers, videos and interstitials are served for that token only; a finished video credits
// its coins to the user's virtual currency, and RequestNewCoins answers the delta since the last
// request. Not the plug-in.
using System;
using System.Collections.Generic;

namespace SponsorPay
{
    public class SuccessfulCurrencyResponse
    {
        public double DeltaOfCoins;
        public string LatestTransactionId;
        public string CurrencyId;
        public string CurrencyName;
    }

    public class RequestError
    {
        public string Message;
    }

    public class SponsorPayPlugin
    {
        public event SuccessfulCurrencyResponseReceivedHandler OnSuccessfulCurrencyRequestReceived;
        public event ErrorHandler OnDeltaOfCoinsRequestFailed;
        public event BrandEngageRequestResponseReceivedHandler OnBrandEngageRequestResponseReceived;
        public event BrandEngageRequestErrorReceivedHandler OnBrandEngageRequestErrorReceived;
        public event NativeExceptionHandler OnNativeExceptionReceived;
        public event OfferWallResultHandler OnOfferWallResultReceived;
        public event BrandEngageResultHandler OnBrandEngageResultReceived;
        public event InterstitialRequestResponseReceivedHandler OnInterstitialRequestResponseReceived;
        public event InterstitialRequestErrorReceivedHandler OnInterstitialRequestErrorReceived;
        public event InterstitialStatusCloseHandler OnInterstitialStatusCloseReceived;
        public event InterstitialStatusErrorHandler OnInterstitialStatusErrorReceived;

        // What the publisher's account pays for one finished video.
        public double coinsPerVideo = 100;

        internal readonly List<Action> m_answers = new List<Action>();
        private string m_credentialsToken;
        private bool m_videoReady;
        private bool m_queryVCS;
        private bool m_interstitialReady;
        private double m_balance;
        private double m_reported;
        private int m_transactions;

        /// <summary>
        /// userId is ignored here, though the plug-in passes it to the native SDK to identify the
        /// user.
        /// </summary>
        public string Start(string appId, string userId, string securityToken)
        {
            if (string.IsNullOrEmpty(appId) || string.IsNullOrEmpty(securityToken))
            {
                m_answers.Add(() => { if (OnNativeExceptionReceived != null) OnNativeExceptionReceived("An app id and a security token are required"); });
                return null;
            }
            m_credentialsToken = Guid.NewGuid().ToString("N");
            return m_credentialsToken;
        }

        private bool IsValid(string credentialsToken)
        {
            return credentialsToken != null && credentialsToken == m_credentialsToken;
        }

        public void RequestInterstitialAds(string credentialsToken)
        {
            m_interstitialReady = IsValid(credentialsToken);
            m_answers.Add(() =>
            {
                if (m_interstitialReady && OnInterstitialRequestResponseReceived != null)
                    OnInterstitialRequestResponseReceived(true);
                if (!m_interstitialReady && OnInterstitialRequestErrorReceived != null)
                    OnInterstitialRequestErrorReceived("Invalid credentials token");
            });
        }

        public void ShowInterstitialAd()
        {
            bool shown = m_interstitialReady;
            m_interstitialReady = false;
            m_answers.Add(() =>
            {
                if (shown && OnInterstitialStatusCloseReceived != null)
                    OnInterstitialStatusCloseReceived("CLOSED");
                if (!shown && OnInterstitialStatusErrorReceived != null)
                    OnInterstitialStatusErrorReceived("No interstitial was loaded");
            });
        }

        /// <summary>
        /// currencyName is ignored and no offer is fetched; whether a video is ready depends only
        /// on the credentials token.
        /// </summary>
        public void RequestBrandEngageOffers(string credentialsToken, string currencyName, bool queryVCS)
        {
            m_videoReady = IsValid(credentialsToken);
            m_queryVCS = queryVCS;
            m_answers.Add(() =>
            {
                if (m_videoReady && OnBrandEngageRequestResponseReceived != null)
                    OnBrandEngageRequestResponseReceived(true);
                if (!m_videoReady && OnBrandEngageRequestErrorReceived != null)
                    OnBrandEngageRequestErrorReceived("Invalid credentials token");
            });
        }

        /// <summary>
        /// No video plays. A ready video counts as finished at once and coinsPerVideo is credited,
        /// whereas the plug-in plays the ad in the native player.
        /// </summary>
        public void StartBrandEngage()
        {
            bool played = m_videoReady;
            m_videoReady = false;
            if (played)
                m_balance += coinsPerVideo;
            m_answers.Add(() =>
            {
                if (OnBrandEngageResultReceived != null)
                    OnBrandEngageResultReceived(played ? "CLOSE_FINISHED" : "ERROR");
            });
            if (played && m_queryVCS)
                RequestNewCoins();
        }

        public void RequestNewCoins()
        {
            if (m_credentialsToken == null)
            {
                RequestError error = new RequestError();
                error.Message = "The plug-in has not been started";
                m_answers.Add(() => { if (OnDeltaOfCoinsRequestFailed != null) OnDeltaOfCoinsRequestFailed(error); });
                return;
            }
            SuccessfulCurrencyResponse response = new SuccessfulCurrencyResponse();
            response.DeltaOfCoins = m_balance - m_reported;
            response.LatestTransactionId = "T" + (++m_transactions);
            response.CurrencyId = "coins";
            response.CurrencyName = "Coins";
            m_reported = m_balance;
            m_answers.Add(() => { if (OnSuccessfulCurrencyRequestReceived != null) OnSuccessfulCurrencyRequestReceived(response); });
        }

        /// <summary>
        /// currencyName is ignored and no offer wall opens; the result depends only on whether
        /// Start has handed out a token.
        /// </summary>
        public void LaunchOfferWall(string currencyName)
        {
            string result = m_credentialsToken != null ? "CLOSE_FINISHED" : "ERROR";
            m_answers.Add(() => { if (OnOfferWallResultReceived != null) OnOfferWallResultReceived(result); });
        }

        // The SDK's own toasts are drawn by the device; there is nothing to draw here.
        public void ShowBrandEngageRewardNotification(bool showNotification)
        {
        }

        public void ShowVCSNotifications(bool showNotification)
        {
        }
    }
}

namespace P31
{
    // Delivers the plug-in's answers, as the native side does through this MonoBehaviour.
    public class SponsorPayPluginMonoBehaviour : UnityEngine.MonoBehaviour
    {
        public static SponsorPay.SponsorPayPlugin PluginInstance;

        void Awake()
        {
            PluginInstance = new SponsorPay.SponsorPayPlugin();
        }

        void Update()
        {
            Action[] answers = PluginInstance.m_answers.ToArray();
            PluginInstance.m_answers.Clear();
            foreach (Action answer in answers)
                answer();
        }
    }
}
