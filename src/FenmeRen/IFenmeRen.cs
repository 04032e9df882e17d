/*
 * Contract for one ad network wrapper. Initialize takes a name and a Hashtable. The wrapper then
 * requests, checks and shows banners, medium ads, interstitials, videos and offers. Results come
 * back through the loaded, failed, blocked, closed and reward events.
 */
using System;
using System.Collections;

namespace FenmeRen
{
	/// <summary>
	/// Every event carries an IFenmeRen argument; only rewardReceivedEvent adds an int.
	/// </summary>
	public interface IFenmeRen
	{
		/// Ad Events
		event Action<IFenmeRen> bannerAdLoadedEvent;
		event Action<IFenmeRen> mediumAdLoadedEvent;
		event Action<IFenmeRen> interstitialAdLoadedEvent;
		event Action<IFenmeRen> videoLoadedEvent;
		event Action<IFenmeRen> offerRequestAdLoadedEvent;
		
		/// <summary>
		/// Each failed event pairs with the loaded event of the same ad kind above.
		/// </summary>
		event Action<IFenmeRen> bannerAdFailedEvent;
		event Action<IFenmeRen> mediumAdFailedEvent;
		event Action<IFenmeRen> interstitialAdFailedEvent;
		event Action<IFenmeRen> videoFailedEvent;
		event Action<IFenmeRen> offerRequestAdFailedEvent;
		
		event Action<IFenmeRen> adSystemBlockedEvent;
		
		event Action<IFenmeRen> bannerAdClosed;
		event Action<IFenmeRen, int> rewardReceivedEvent;
		
		string Name();
		void Initialize( string name, Hashtable data );
		bool IsActive();
		
		void ShowBannerAd( bool skipLBBanner = false ); // Pass true to not show a LB static banner on a phone
		void ShowMediumAd();
		void CloseBannerAd();
		bool HasBannerAdSupport();
		
		/// <summary>
		/// Interstitials, videos and offers share one shape: a Request call, a Has...Loaded check,
		/// a bool-returning show call and a Has...Support query; interstitials also have a close
		/// call.
		/// </summary>
		void RequestFullScreenAd();
		bool DisplayFullScreenAd();
		void CloseFullScreenAd();
		bool HasInterstitialLoaded();
		bool HasInterstitialSupport();
		
		void RequestVideoAd();
		bool DisplayVideoAd();
		bool HasVideoAdLoaded();
		bool HasVideoAdSupport();
		
		void RequestOffer();
		
		bool PresentOffer();
		bool HasOfferLoaded();
		bool HasOfferSupport();
	}
}
