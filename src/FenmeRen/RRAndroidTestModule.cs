/*
 * Each request decides at once from its stored test id and raises its loaded or failed event
 * through Raise before the call returns, so handlers run inside the request call. Initialize fills
 * the ids from the "ids" list. Each request sets its availability flag, which the matching
 * Has...Loaded method reads. The display methods only log through Display and return true, without
 * checking or clearing those flags.
 */
using UnityEngine;
using System.Collections;
using System;

namespace FenmeRen
{
	/// <summary>
	/// The mediation's test network, with no SDK: a request loads when its test id is set and fails
	/// when it is empty. The ids come from the server config; without them every request fails.
	/// </summary>
	public class RRAndroidTestModule : MonoBehaviour, IFenmeRen
	{
		private bool m_isActive = false;
		private bool m_isInterstitialAvaliable = false;
		private bool m_isVideoAdAavailable = false;
		private bool m_isOfferAvailable = false;

		private string m_name = string.Empty;
		private string m_partnerId = string.Empty;
		private string m_bannerId = string.Empty;
		private string m_interstitialId = string.Empty;
		private string m_videoId = string.Empty;
		private string m_offerId = string.Empty;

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

		public string Name()
		{
			return m_name;
		}

		/// <summary>
		/// Takes "ids": partner, banner, interstitial, video and offer ids, in that order.
		/// </summary>
		public void Initialize(string name, Hashtable data)
		{
			m_name = name;

			// Null data, or a missing or non-list "ids" entry, is accepted and leaves every id
			// empty.
			ArrayList ids = data != null ? data["ids"] as ArrayList : null;
			if (ids != null)
			{
				// The list needs at least five entries or the indexer throws, and a non-string
				// entry becomes null, which counts as empty. For example, ["p", "b", "", "v", ""]
				// gives loaded banners and videos but failed interstitials and offers.
				m_partnerId = ids[0] as string;
				m_bannerId = ids[1] as string;
				m_interstitialId = ids[2] as string;
				m_videoId = ids[3] as string;
				m_offerId = ids[4] as string;
			}

			Debug.Log("<color=green>Test Module Initialized!</color> Partner: " + m_partnerId);
		}

		/// Raises the loaded event when the request's test id was set, else the failed one.
		private void Raise(bool loaded, Action<IFenmeRen> loadedEvent, Action<IFenmeRen> failedEvent)
		{
			// When the chosen event has no subscriber, nothing happens.
			Action<IFenmeRen> evt = loaded ? loadedEvent : failedEvent;

			if (evt != null)
				evt(this);
		}

		private bool Display(string type, string id)
		{
			Debug.Log("Test " + type + " ad shown: " + id);
			return true;
		}

		public bool IsActive()
		{
			return m_isActive;
		}

		public void ShowBannerAd(bool skipLBBanner = false)
		{
			// The flag is overwritten on each call, so a failed show clears a banner that was
			// active earlier.
			m_isActive = !string.IsNullOrEmpty(m_bannerId);
			if (m_isActive)
				Display("banner", m_bannerId);

			Raise(m_isActive, bannerAdLoadedEvent, bannerAdFailedEvent);
		}

		public void ShowMediumAd()
		{
			// Medium ads reuse the banner id.
			m_isActive = !string.IsNullOrEmpty(m_bannerId);
			if (m_isActive)
				Display("medium", m_bannerId);

			Raise(m_isActive, mediumAdLoadedEvent, mediumAdFailedEvent);
		}

		public void CloseBannerAd()
		{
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
			m_isInterstitialAvaliable = !string.IsNullOrEmpty(m_interstitialId);
			Raise(m_isInterstitialAvaliable, interstitialAdLoadedEvent, interstitialAdFailedEvent);
		}

		public bool DisplayFullScreenAd()
		{
			// Returns true whether or not an interstitial was loaded, and leaves its flag for
			// CloseFullScreenAd to clear; only the next request resets the video and offer flags.
			return Display("interstitial", m_interstitialId);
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

		public void RequestVideoAd()
		{
			m_isVideoAdAavailable = !string.IsNullOrEmpty(m_videoId);
			Raise(m_isVideoAdAavailable, videoLoadedEvent, videoFailedEvent);
		}

		public bool DisplayVideoAd()
		{
			return Display("video", m_videoId);
		}

		public bool HasVideoAdLoaded()
		{
			return m_isVideoAdAavailable;
		}

		/// <summary>
		/// Support queries all return true; only the loaded queries depend on the ids.
		/// </summary>
		public bool HasVideoAdSupport()
		{
			return true;
		}

		public void RequestOffer()
		{
			m_isOfferAvailable = !string.IsNullOrEmpty(m_offerId);
			Raise(m_isOfferAvailable, offerRequestAdLoadedEvent, offerRequestAdFailedEvent);
		}

		public bool PresentOffer()
		{
			return Display("offer", m_offerId);
		}

		public bool HasOfferLoaded()
		{
			return m_isOfferAvailable;
		}

		public bool HasOfferSupport()
		{
			return true;
		}
	}
}
