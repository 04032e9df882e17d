/*
 * Wraps AdMob's Android calls behind IFenmeRen and turns the plug-in's static manager events into
 * loaded and failed events for each instance. Initialize must run before any request, because it
 * stores the ids that the requests pass on. Banner and medium requests go through RequestBanner,
 * which sets the request flags. The answer then arrives in OnReceivedAd or OnFailedToReceiveAd,
 * which clear the flag and pick the medium or banner event. Interstitials follow the same pattern
 * through RequestFullScreenAd and the interstitial handlers, which set the flag read by
 * DisplayFullScreenAd and HasInterstitialLoaded.
 */
using UnityEngine;
using System.Collections;
using System;

using Prime31;

namespace FenmeRen
{
	/// <summary>
	/// AdMob's Android plug-in: banners, medium banners and interstitials, no video or offers. The
	/// plug-in's manager events are shared, so only a network with a request out takes them.
	/// </summary>
	public class RRAndroidAdSystem : MonoBehaviour, IFenmeRen
	{
		/// <summary>
		/// True from a received banner or medium ad until CloseBannerAd; a failed request leaves it
		/// as it was.
		/// </summary>
		private bool m_isActive = false;
		/// <summary>
		/// Each request flag is set before its plug-in call and cleared by the answer, so an
		/// instance that asked for nothing, such as a second subscribed instance, ignores the
		/// shared events.
		/// </summary>
		private bool m_isBannerRequested = false;
		/// <summary>
		/// Decides which event pair the banner answer raises; the answer does not clear it, and
		/// only the next request overwrites it.
		/// </summary>
		private bool m_isMediumRequested = false;
		private bool m_isInterstitialRequested = false;
		/// <summary>
		/// Set by a received interstitial and cleared by a failure, by any dismissal event or by
		/// CloseFullScreenAd, but not by DisplayFullScreenAd.
		/// </summary>
		private bool m_isInterstitialAvaliable = false;

		private string m_name = string.Empty;
		private string m_bannerId = string.Empty;
		private string m_interstitialId = string.Empty;

		public event Action<IFenmeRen> bannerAdLoadedEvent;
		public event Action<IFenmeRen> mediumAdLoadedEvent;
		public event Action<IFenmeRen> interstitialAdLoadedEvent;
		public event Action<IFenmeRen> videoLoadedEvent;
		public event Action<IFenmeRen> offerRequestAdLoadedEvent;

		public event Action<IFenmeRen> bannerAdFailedEvent;
		public event Action<IFenmeRen> mediumAdFailedEvent;
		public event Action<IFenmeRen> interstitialAdFailedEvent;
		public event Action<IFenmeRen> videoFailedEvent;
		public event Action<IFenmeRen> offerRequestAdFailedEvent;
		public event Action<IFenmeRen> adSystemBlockedEvent;

		public event Action<IFenmeRen> bannerAdClosed;

		public event Action<IFenmeRen, int> rewardReceivedEvent;

		void Awake()
		{
			AdMobAndroidManager.receivedAdEvent += OnReceivedAd;
			AdMobAndroidManager.failedToReceiveAdEvent += OnFailedToReceiveAd;
			AdMobAndroidManager.interstitialReceivedAdEvent += OnInterstitialReceivedAd;
			AdMobAndroidManager.interstitialFailedToReceiveAdEvent += OnInterstitialFailedToReceiveAd;
			AdMobAndroidManager.interstitialDismissingScreenEvent += OnInterstitialDismissingScreen;
		}

		public void OnReceivedAd()
		{
			if (!m_isBannerRequested)
				return;

			m_isBannerRequested = false;
			m_isActive = true;

			// For example, ShowMediumAd sets the medium flag to true, so the received answer
			// raises mediumAdLoadedEvent instead of bannerAdLoadedEvent.
			Action<IFenmeRen> loaded = m_isMediumRequested ? mediumAdLoadedEvent : bannerAdLoadedEvent;
			if (loaded != null)
				loaded(this);
		}

		public void OnFailedToReceiveAd(string error)
		{
			if (!m_isBannerRequested)
				return;

			m_isBannerRequested = false;

			Debug.Log("OnFailedToReceiveAd! " + error);

			Action<IFenmeRen> failed = m_isMediumRequested ? mediumAdFailedEvent : bannerAdFailedEvent;
			if (failed != null)
				failed(this);
		}

		public void OnInterstitialReceivedAd()
		{
			if (!m_isInterstitialRequested)
				return;

			m_isInterstitialRequested = false;
			m_isInterstitialAvaliable = true;

			if (interstitialAdLoadedEvent != null)
				interstitialAdLoadedEvent(this);
		}

		public void OnInterstitialFailedToReceiveAd(string error)
		{
			if (!m_isInterstitialRequested)
				return;

			m_isInterstitialRequested = false;
			m_isInterstitialAvaliable = false;

			Debug.Log("OnInterstitialFailedToReceiveAd! " + error);

			if (interstitialAdFailedEvent != null)
				interstitialAdFailedEvent(this);
		}

		public void OnInterstitialDismissingScreen()
		{
			// No request flag guards this, so every subscribed instance drops its interstitial on
			// any dismissal.
			m_isInterstitialAvaliable = false;
		}

		public string Name()
		{
			return m_name;
		}

		/// <summary>
		/// Expects "banner_id" and "interstitial_id" entries.
		/// </summary>
		public void Initialize(string name, Hashtable data)
		{
			m_name = name;
			// A missing or non-string entry becomes null; null data throws here, because it is
			// indexed directly.
			m_bannerId = data["banner_id"] as string;
			m_interstitialId = data["interstitial_id"] as string;

			Debug.Log("<color=green>AdMob Module Initialized!</color>");
		}

		public bool IsActive()
		{
			return m_isActive;
		}

		public void ShowBannerAd(bool skipLBBanner = false)
		{
			// A tablet gets 728x90 unless skipLBBanner is true; every other case gets 320x50.
			if (RREtcetera.isTablet() && !skipLBBanner)
				RequestBanner(AdMobAndroidAd.tablet728x90, false);
			else
				RequestBanner(AdMobAndroidAd.phone320x50, false);
		}

		public void ShowMediumAd()
		{
			RequestBanner(AdMobAndroidAd.tablet300x250, true);
		}

		private void RequestBanner(AdMobAndroidAd type, bool medium)
		{
			// The flags are set before createBanner, so an answer raised during that call still
			// passes the guards.
			m_isBannerRequested = true;
			m_isMediumRequested = medium;

			AdMobAndroid.createBanner(m_bannerId, type);
		}

		public void CloseBannerAd()
		{
			// Runs whether or not a banner is up, and always raises bannerAdClosed.
			AdMobAndroid.destroyBanner();
			m_isActive = false;

			if (bannerAdClosed != null)
				bannerAdClosed(this);
		}

		public bool HasBannerAdSupport()
		{
			return true;
		}

		public void RequestFullScreenAd()
		{
			// Only availability is checked, so a request already out is sent again, while a
			// request made when an interstitial is loaded only logs.
			if (!m_isInterstitialAvaliable)
			{
				m_isInterstitialRequested = true;
				AdMobAndroid.requestInterstitial(m_interstitialId);
			}
			else
			{
				Debug.Log("Interstitial already Loaded! " + GetType().Name);
			}
		}

		public bool DisplayFullScreenAd()
		{
			// Leaves the availability flag set, so a second call returns true again until a
			// dismissal or CloseFullScreenAd.
			bool shown = m_isInterstitialAvaliable;

			if (shown)
				AdMobAndroid.displayInterstitial();

			return shown;
		}

		public void CloseFullScreenAd()
		{
			m_isInterstitialAvaliable = false;
		}

		public bool HasInterstitialLoaded()
		{
			return m_isInterstitialAvaliable;
		}

		public bool HasInterstitialSupport()
		{
			return true;
		}

		/// <summary>
		/// AdMob serves no video or offers here.
		/// </summary>
		public void RequestVideoAd()
		{
		}

		/// <summary>
		/// The video and offer members are fixed: requests do nothing and queries return false, so
		/// this class never raises their loaded or failed events.
		/// </summary>
		public bool DisplayVideoAd()
		{
			return false;
		}

		public bool HasVideoAdLoaded()
		{
			return false;
		}

		public bool HasVideoAdSupport()
		{
			return false;
		}

		public void RequestOffer()
		{
		}

		public bool PresentOffer()
		{
			return false;
		}

		public bool HasOfferLoaded()
		{
			return false;
		}

		public bool HasOfferSupport()
		{
			return false;
		}
	}
}
