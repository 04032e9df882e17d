/*
 * Wraps the SponsorPay plugin behind the IFenmeRen ad interface for Unity, with support for
 * interstitials, rewarded video and an offer wall but not banners. Initialize stores the app id
 * and token. Start then starts the plugin with them, keeps the returned credentials token for
 * later requests and subscribes handlers to the plugin's callbacks. Those handlers keep the
 * interstitial and video availability flags that the Has and Display methods read, and they raise
 * this class's loaded, failed and reward events. After the app resumes from a pause, a new-coins
 * request is made five seconds later.
 */
using UnityEngine;
using System.Collections;
using System;

using P31;

namespace FenmeRen
{
	public class RRFyber : MonoBehaviour, IFenmeRen
	{
		private bool m_isActive = false;
		/// <summary>
		/// Set only by the native exception handler and read only by PresentOffer.
		/// </summary>
		private bool m_hasAnyNativeError = false;
		/// <summary>
		/// True from a brand-engage response that reports offers until a video starts, a currency
		/// response arrives or a request errors; DisplayVideoAd checks it.
		/// </summary>
		private bool m_isVideoAdAavailable = false;
		/// <summary>
		/// Set from the interstitial response and cleared on close, status error, request error or
		/// CloseFullScreenAd; while it is true, RequestFullScreenAd skips the request.
		/// </summary>
		private bool m_isInterstitialAvaliable = false;
		
		private string m_name = string.Empty;
		private string m_appId = string.Empty;
		private string m_securityToken = string.Empty;
		/// <summary>
		/// Returned by the plugin's Start and passed to the interstitial and brand-engage requests,
		/// so those requests depend on Start having run.
		/// </summary>
		private string m_credentialsToken = string.Empty;
		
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
		
		private SponsorPay.SponsorPayPlugin sponsorPayPlugin;

		void Awake()
		{
			// Added in Awake so that the plugin behaviour already exists when Start reads its
			// PluginInstance.
			gameObject.AddComponent<SponsorPayPluginMonoBehaviour>();
		}

		/// <summary>
		/// Reads m_appId and m_securityToken, so Initialize must be called before Unity calls
		/// Start, or the plugin starts with the initial field values.
		/// </summary>
		void Start()
		{
			// Keeps this object, and with it the plugin component and the subscriptions, alive
			// across scene loads.
			DontDestroyOnLoad(gameObject);

			sponsorPayPlugin = SponsorPayPluginMonoBehaviour.PluginInstance;
			m_credentialsToken = sponsorPayPlugin.Start(m_appId, null, m_securityToken);
			sponsorPayPlugin.OnSuccessfulCurrencyRequestReceived += OnSuccessfulCurrencyRequestReceived;
			sponsorPayPlugin.OnDeltaOfCoinsRequestFailed += OnSPDeltaOfCoinsRequestFailed;
			
			sponsorPayPlugin.OnBrandEngageRequestResponseReceived += OnSPBrandEngageResponseReceived;
			sponsorPayPlugin.OnBrandEngageRequestErrorReceived += OnSPBrandEngageErrorReceived;
			
			sponsorPayPlugin.OnNativeExceptionReceived += OnNativeExceptionReceivedFromSDK;
			
			sponsorPayPlugin.OnOfferWallResultReceived += OnOFWResultReceived;
			sponsorPayPlugin.OnBrandEngageResultReceived += OnMBEResultReceived;
			
			sponsorPayPlugin.OnInterstitialRequestResponseReceived += OnSPInterstitialResponseReceived;
			sponsorPayPlugin.OnInterstitialRequestErrorReceived += OnSPInterstitialErrorReceived;
			sponsorPayPlugin.OnInterstitialStatusCloseReceived += OnSPInterstitialStatusCloseReceived;
			sponsorPayPlugin.OnInterstitialStatusErrorReceived += OnSPInterstitialStatusErrorReceived;

			sponsorPayPlugin.ShowBrandEngageRewardNotification(false);
			sponsorPayPlugin.ShowVCSNotifications(false);
		}

		public void OnNativeExceptionReceivedFromSDK (string message)
		{
			m_hasAnyNativeError = true;
			
			Debug.Log ("Something went wrong at native side : " + message);
		}
		
		public void OnOFWResultReceived(string message)
		{
			Debug.Log("OnOFWResultReceived! " + message);
		}
		
		public void OnMBEResultReceived(string message)
		{
			// Clearing the flag when a video begins means another RequestVideoAd is needed before
			// DisplayVideoAd returns true again.
			m_isVideoAdAavailable = false;
			
			Debug.Log("OnMBEResultReceived! Video started: " + message);
		}
		
		public void OnSPInterstitialStatusCloseReceived(string closeReason)
		{
			m_isInterstitialAvaliable = false;
			
			Debug.Log ("OnSPInterstitialStatusCloseReceived! " + closeReason);
		}
		
		public void OnSPInterstitialStatusErrorReceived(string message)
		{
            m_isInterstitialAvaliable = false;
			
			Debug.Log ("OnSPInterstitialStatusErrorReceived! " + message);
		}
		
		/// <summary>
		/// Handles a new-coins response, such as one requested by CheckReward. It cancels any
		/// pending check and raises rewardReceivedEvent only for a positive delta cast to int: a
		/// delta of 3 reports 3, and a delta of 0 raises nothing.
		/// </summary>
		public void OnSuccessfulCurrencyRequestReceived(SponsorPay.SuccessfulCurrencyResponse response)
		{
			string txt = "Delta of coins: " + response.DeltaOfCoins.ToString() +
				". Transaction ID: " + response.LatestTransactionId +
					".\nCurreny ID: " + response.CurrencyId +
					". Currency Name: " + response.CurrencyName;
			
			Debug.Log(txt);
			
			m_isVideoAdAavailable = false;
			
			CancelInvoke("CheckReward");
			
			if (response.DeltaOfCoins > 0 && rewardReceivedEvent != null)
			{
				rewardReceivedEvent(this, (int)response.DeltaOfCoins);
			}
		}
		
		public void OnSPDeltaOfCoinsRequestFailed(SponsorPay.RequestError error)
		{
			Debug.Log("Opps! OnSPDeltaOfCoinsRequestFailed received an error! " + error.Message);
		}
		
		/// <summary>
		/// Only one of videoLoadedEvent or videoFailedEvent fires per response, chosen by
		/// offersAvailable, and only when that event has subscribers.
		/// </summary>
		public void OnSPBrandEngageResponseReceived(bool offersAvailable)
		{
			m_isVideoAdAavailable = offersAvailable;
			
			Debug.Log("OnSPBrandEngageResponseReceived! Video Ad available " + offersAvailable);
			
			if(offersAvailable && videoLoadedEvent != null)
				videoLoadedEvent(this);
			
			if(!offersAvailable && videoFailedEvent != null)
				videoFailedEvent(this);
		}
		
		public void OnSPBrandEngageErrorReceived(string message)
		{
			m_isVideoAdAavailable = false;
			
			Debug.Log("OnSPBrandEngageErrorReceived! " + message);
			
			if(videoFailedEvent != null)
				videoFailedEvent(this);
		}
		
		public void OnSPInterstitialResponseReceived(bool adsAvailable)
		{
			m_isInterstitialAvaliable = adsAvailable;
			
			if(adsAvailable && interstitialAdLoadedEvent != null)
				interstitialAdLoadedEvent(this);
			
			if(!adsAvailable && interstitialAdFailedEvent != null)
				interstitialAdFailedEvent(this);
		}
		
		public void OnSPInterstitialErrorReceived(string message)
		{
			m_isInterstitialAvaliable = false;
			
			Debug.Log ("OnSPInterstitialErrorReceived! " + message);
			
			if(interstitialAdFailedEvent != null)
				interstitialAdFailedEvent(this);
		}
		
		public string Name()
		{
			return m_name;
		}
		
		public void Initialize(string name, Hashtable data)
		{
			m_name = name;
			// The as cast yields null when the key is missing or holds a non-string value, and
			// that null is passed on to the plugin's Start.
			m_appId = data["app_id"] as string;
			m_securityToken = data["token"] as string;
			
			Debug.Log ("<color=green>Fyber Module Initialized!</color>");
		}
		
		public bool IsActive()
		{
			return m_isActive;
		}

		public void ShowBannerAd(bool skipLBBanner = false)
		{
			m_isActive = false;
		}

		public void ShowMediumAd()
		{
			m_isActive = false;
		}

		public void CloseBannerAd()
		{
			m_isActive = false;
		}

		public bool HasBannerAdSupport()
		{
			return false;
		}

		/// <summary>
		/// Does nothing before Start has assigned the plugin. The result arrives later through
		/// OnSPInterstitialResponseReceived.
		/// </summary>
		public void RequestFullScreenAd()
		{
			if(!m_isInterstitialAvaliable)
			{
				if(sponsorPayPlugin != null)
				{
					sponsorPayPlugin.RequestInterstitialAds(m_credentialsToken);
				}
			}
			else
			{
				Debug.Log("Interstitial already Loaded! " + GetType().Name);
			}
		}
		
		/// <summary>
		/// The flag is not cleared here but by the close or status-error callback, so a second call
		/// made before either arrives tries to show the ad again.
		/// </summary>
		public bool DisplayFullScreenAd()
		{
			if(sponsorPayPlugin != null && m_isInterstitialAvaliable)
			{
				sponsorPayPlugin.ShowInterstitialAd();
			}
			
			return m_isInterstitialAvaliable;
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
		/// Unlike RequestFullScreenAd, this requests even when a video is already available; the
		/// answer sets the flag in OnSPBrandEngageResponseReceived.
		/// </summary>
		public void RequestVideoAd()
		{
			if(sponsorPayPlugin != null)
			{
				sponsorPayPlugin.RequestBrandEngageOffers(m_credentialsToken, null, true);
			}
		}

		public bool DisplayVideoAd()
		{
			if(sponsorPayPlugin != null && m_isVideoAdAavailable)
			{
				sponsorPayPlugin.StartBrandEngage();
			}
			
			return m_isVideoAdAavailable;
		}
		
		public bool HasVideoAdLoaded()
		{
			return m_isVideoAdAavailable;
		}

		public bool HasVideoAdSupport()
		{
			return true;
		}
		
		public void RequestOffer()
		{
		}

		public bool PresentOffer()
		{
			if(sponsorPayPlugin != null)
			{
				sponsorPayPlugin.LaunchOfferWall(null);
			}
			
			// Shown when the wall was launched and no native exception has been seen since start;
			// the flag is never reset.
			return sponsorPayPlugin != null && !m_hasAnyNativeError;
		}
		
		public bool HasOfferLoaded()
		{
			return true;
		}

		public bool HasOfferSupport()
		{
			return true;
		}
		
		void OnApplicationPause(bool pauseStatus)
		{
			// Cancelling first means that pausing before the delay elapses drops the check, and
			// repeated resumes leave only one check scheduled.
			CancelInvoke("CheckReward");
			
			if(!pauseStatus)
			{
				//check after 5 sec
				Invoke("CheckReward", 5f);
			}
		}
		
		/// <summary>
		/// Called by name through Invoke and CancelInvoke, so a rename must also change the strings
		/// in OnApplicationPause and OnSuccessfulCurrencyRequestReceived.
		/// </summary>
		void CheckReward()
		{
			if(sponsorPayPlugin != null)
			{
				Debug.Log("Checking reward!");
				sponsorPayPlugin.RequestNewCoins();
			}
		}
	}
}
