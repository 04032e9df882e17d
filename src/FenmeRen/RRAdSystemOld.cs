using UnityEngine;
using System.Collections.Generic;

namespace FenmeRen
{
	/// <summary>
	/// The old mediation, tried by FenmeRenController when a chain has no network left. It serves
	/// Amazon's ads through RRAmazonAd and hears of its interstitials from RRAmazonAdManager.
	/// </summary>
	public class RRAdSystemOld : MonoBehaviour
	{
		private bool m_isInterstitialAvaliable = false;

		void Awake()
		{
			RRAmazonAdManager.interstitialLoadEvent += OnInterstitialLoaded;
			RRAmazonAdManager.interstitialFailedEvent += OnInterstitialGone;
			RRAmazonAdManager.interstitialCloseEvent += OnInterstitialGone;
		}

		public void Initialize(string request, Dictionary<ePlacementIdOld, string> placements)
		{
			Debug.Log("Old mediation system request: " + request);
			RRAmazonAd.init(placements[ePlacementIdOld.AmazonPublisherId]);
		}

		public void OnInterstitialLoaded()
		{
			m_isInterstitialAvaliable = true;
		}

		public void OnInterstitialGone()
		{
			m_isInterstitialAvaliable = false;
		}

		public void ShowBannerAd(bool skipLBBanner)
		{
			if (RRAmazonAd.isLargeDevice() && !skipLBBanner)
				RRAmazonAd.createBanner(eAmazonAdSize.SIZE_728x90, eAmazonAdPlacement.BottomCenter);
			else
				RRAmazonAd.createBanner(eAmazonAdSize.SIZE_320x50, eAmazonAdPlacement.BottomCenter);
		}

		public void HideBannerAd()
		{
			RRAmazonAd.destroyBanner();
		}

		/// <summary>
		/// A medium ad is a centred 300x250 banner; otherwise an interstitial is requested.
		/// </summary>
		public void RequestFullScreenAd(bool medium)
		{
			if (medium)
				RRAmazonAd.createBanner(eAmazonAdSize.SIZE_300x250, eAmazonAdPlacement.Centered);
			else
				RRAmazonAd.requestInterstital();
		}

		public bool DisplayFullScreenAd()
		{
			if (!m_isInterstitialAvaliable)
				return false;

			m_isInterstitialAvaliable = false;
			RRAmazonAd.displayInterstitial();
			return true;
		}
	}
}
