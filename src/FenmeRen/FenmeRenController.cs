/*
 * Routes banner, medium, interstitial, video and offer-wall requests through ordered lists of
 * mediator components, one list per kind. When a mediator reports failure, it moves to the next
 * one and, for banner, medium and interstitial, finally to RRAdSystemOld if InitializeOldSystem
 * created one. Start seeds a default name order per kind, and AddMediator creates and subscribes
 * the mediators. StartMediation builds the lists from names matching a registered mediator that
 * supports the kind, then fetches server JSON that can replace those orders, set test ids and the
 * reward amount. Requests reset their kind's cursor to the list head, and the failure handlers
 * move it along.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DorbeBex;

namespace FenmeRen
{
    public class FenmeRenController : MonoBehaviour
    {
        /// <summary>
        /// Assigned in Start rather than Awake, so it stays null until this component's first
        /// frame; a second controller's Start would overwrite it.
        /// </summary>
        public static FenmeRenController INSTANCE = null;

        //full version of app
        public static bool IsFullVersion = false;

        //Reward Amount of video offers
        private int m_amount = 250;

        /// <summary>
        /// Defaults to 250 and may be replaced by the server's extra.reward_amount;
        /// rewardReceivedEvent forwards the mediator's amount, not this value.
        /// </summary>
        public int RewardAmount
        {
            get { return m_amount; }
            set { m_amount = value; }
        }

        //Triggered when a video Ad is ready to play.
        public event System.Action videoAdReadyEevent;
        //Triggered when failed to load any Ad from mediation list for video ad.
        public event System.Action videoAdRequestFailedEevent;
        //Triggered when failed to load any Ad from mediation list for offer wall.
        public event System.Action offerRequestFailedEevent;
        //Triggered when receive reward 
        public event System.Action<int> rewardReceivedEvent;

        /// <summary>
        /// True from any mediator's banner-loaded event until any banner-closed event. While true,
        /// ShowBannerAd skips new requests unless forceClose is set.
        /// </summary>
        private bool m_hasBannerAd = false;
        /// <summary>
        /// Set by CloseBannerAd and cleared at the start of ShowBannerAd. While set,
        /// HandleBannerAdFailed stops walking the banner list, so the fallback chain does not
        /// request again a banner the user closed.
        /// </summary>
        private bool m_forcedBannerAdClose = false;

        //Current mediator for Banner, Medium, Offer, Video and Fulscreen Ad.
        private LinkedListNode<IFenmeRen> m_currentBannerMediator;
        /// <summary>
        /// Each cursor is a node of the matching priority list, or null when that list is empty or
        /// was never read. UpdatePriorityList does not move cursors, so after a server rebuild they
        /// keep their old nodes until the next request for that kind resets them.
        /// </summary>
        private LinkedListNode<IFenmeRen> m_currentMediumMediator;
        private LinkedListNode<IFenmeRen> m_currentVideoMediator;
        private LinkedListNode<IFenmeRen> m_currentOfferMediator;
        private LinkedListNode<IFenmeRen> m_currentInterstitialMediator;

        /// <summary>
        /// Every mediator that AddMediator created, in add order; a priority name becomes a list
        /// entry only if FindMediator finds it here.
        /// </summary>
        private List<IFenmeRen> m_mediatorList = new List<IFenmeRen>();
        //Static Mediation Priority List, will be overrided by server in runtime!
        private Dictionary<string, string[]> m_mediatorPriority = new Dictionary<string, string[]>();

        /// Priority List of Ad Type for mediators, Linked in Order!
        /// will be controlled by m_mediatorPriority.
        private LinkedList<IFenmeRen> m_bannerPriorityList = new LinkedList<IFenmeRen>();
        /// <summary>
        /// Rebuilt by UpdatePriorityList in the order of the name arrays. A name repeated in an
        /// array puts the same mediator in the list twice, so it is asked again after failing.
        /// </summary>
        private LinkedList<IFenmeRen> m_mediumPriorityList = new LinkedList<IFenmeRen>();
        private LinkedList<IFenmeRen> m_interstitialPriorityList = new LinkedList<IFenmeRen>();
        private LinkedList<IFenmeRen> m_videoPriorityList = new LinkedList<IFenmeRen>();
        private LinkedList<IFenmeRen> m_offerPriorityList = new LinkedList<IFenmeRen>();

        /// <summary>
        /// Joined without any separator in CheckServerConfig; for example, a URL ending in "?id="
        /// plus the id "42" gives "...?id=42".
        /// </summary>
        private string m_serverURL = string.Empty;
        private string m_serverPubId = string.Empty;

        /// <summary>
        /// Set by InitializeOldSystem; until then every fallback to it is skipped.
        /// </summary>
        private RRAdSystemOld oldAdSystem;

        /// Checking IsVaild before using of the FenmeRenController
        public static bool IsVaild()
        {
            // False before Start has run and once IsFullVersion is set. Of the instance methods,
            // only RequestInterstitialAd tests IsFullVersion itself.
            return (INSTANCE != null && !IsFullVersion);
        }

        private void Start()
        {
            Debug.Log("FenmeRenController --->>>>>");
            INSTANCE = this;
            // Mediators and RRAdSystemOld are added as components of this same GameObject, so
            // keeping it across scene loads keeps them too.
            DontDestroyOnLoad(gameObject);

            // Keys and names are lowercased enum names, e.g. eMediatorAdType.Banner becomes
            // "banner", matching the keys CheckServerConfig reads from the server. Names are later
            // matched to mediators without regard to case.
            m_mediatorPriority.Add(eMediatorAdType.Banner.ToString().ToLower(),
                                   new string[] { eMediator.AdMob.ToString().ToLower(),
                                                  eMediator.RRMed.ToString().ToLower(),
                                                  eMediator.TestMed.ToString().ToLower() });

            m_mediatorPriority.Add(eMediatorAdType.Medium.ToString().ToLower(),
                                   new string[] { eMediator.AdMob.ToString().ToLower(),
                                                  eMediator.RRMed.ToString().ToLower(),
                                                  eMediator.TestMed.ToString().ToLower() });

            // Video and offer wall start with one network each, so unless the server adds more, a
            // failure there goes straight to the failed event.
            m_mediatorPriority.Add(eMediatorAdType.Video.ToString().ToLower(),
                                   new string[] { eMediator.Fyber.ToString().ToLower() });

            m_mediatorPriority.Add(eMediatorAdType.Offer.ToString().ToLower(),
                                   new string[] { eMediator.Fyber.ToString().ToLower() });
            
            // Interstitial starts with four names: the banner's three, behind one extra network.
            m_mediatorPriority.Add(eMediatorAdType.Interstitial.ToString().ToLower(),
                                   new string[] { eMediator.Fyber.ToString().ToLower(),
                                                  eMediator.AdMob.ToString().ToLower(),
                                                  eMediator.RRMed.ToString().ToLower(),
                                                  eMediator.TestMed.ToString().ToLower() });
        }

        /// Mediation for Pro version of apps!
        public void StartMediation(string serverUrl, string appPubId)
        {
            // Lists are built now from whatever priorities exist; the server fetch runs later and
            // may rebuild them.
            m_serverURL = serverUrl;
            m_serverPubId = appPubId;

            // UpdatePriorityList reads all five keys with the dictionary indexer, which throws
            // KeyNotFoundException for a missing key, so Start must have run first. Mediators must
            // already be added through AddMediator, because the lists include only registered
            // mediators.
            UpdatePriorityList();

            //Move the iterator to first node at initializtion
            m_currentBannerMediator = m_bannerPriorityList.First;
            // The medium cursor is not set here; ShowMediumAd sets it on each call.
            m_currentOfferMediator = m_offerPriorityList.First;
            m_currentVideoMediator = m_videoPriorityList.First;
            m_currentInterstitialMediator = m_interstitialPriorityList.First;

            // Runs as a coroutine on this component, so the config is applied frames later, after
            // the download completes.
            StartCoroutine(CheckServerConfig());
        }

        public void InitializeOldSystem(string request, Dictionary<ePlacementIdOld, string> oldPlacement)
        {
            // Each call adds another RRAdSystemOld component and replaces the reference, leaving
            // the earlier one on the object.
            oldAdSystem = gameObject.AddComponent<RRAdSystemOld>();
            oldAdSystem.Initialize(request, oldPlacement);
            Debug.Log("Old mediation system Initialized!");
        }

        public void AddMediator(eMediator mediator, Hashtable data)
        {
            // Only four enum values create a component here; any other value, such as
            // eMediator.RRMed, reaches the error branch and registers nothing.
            IFenmeRen mediation = null;

            if (mediator == eMediator.AdMob)
                mediation = gameObject.AddComponent<RRAndroidAdSystem>();

            if (mediator == eMediator.Fyber)
                mediation = gameObject.AddComponent<RRFyber>();

            if (mediator == eMediator.TestMed)
                mediation = gameObject.AddComponent<RRAndroidTestModule>();
            
            if (mediator == eMediator.AndroidAdmob)
                mediation = gameObject.AddComponent<RRAndroidAdmobSystem>();

            if (mediation != null)
            {
                // Initialize runs before the handlers below are attached, so this controller does
                // not see events that it raises synchronously.
                mediation.Initialize(mediator.ToString(), data);

                //event handling for each mediator
                mediation.bannerAdLoadedEvent += HandleBannerLoaded;
                mediation.mediumAdLoadedEvent += HandleMediumLoaded;
                mediation.interstitialAdLoadedEvent += HandleInterstitialLoaded;
                mediation.videoLoadedEvent += HandleVideoLoaded;
                mediation.offerRequestAdLoadedEvent += HandleOfferLoaded;

                mediation.bannerAdFailedEvent += HandleBannerAdFailed;
                mediation.mediumAdFailedEvent += HandleMediumAdFailed;
                mediation.interstitialAdFailedEvent += HandleInterstitialAdFailed;
                mediation.videoFailedEvent += HandleVideoAdFailed;
                mediation.offerRequestAdFailedEvent += HandleOfferRequestFailed;
                mediation.adSystemBlockedEvent += HandleAdSystemBlocked;

                mediation.bannerAdClosed += HandleBannerAdClosed;

                mediation.rewardReceivedEvent += HandlerewardReceivedEvent;
                
                // A mediator added after StartMediation joins no priority list until
                // UpdatePriorityList runs again, which happens only when a server response carries
                // a "priority" object.
                m_mediatorList.Add(mediation);
            }
            else
            {
                Debug.LogError(mediator + " <color=red>Fatal error:</color> Mediation network not defined yet!");
            }
        }

        /// For banner Add
        public void ShowBannerAd (bool forceClose=false, bool skipLBBanner = false)
        {
            // Offline calls return without touching any flag or cursor.
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;
            
            // Cleared first, so a previous CloseBannerAd no longer stops the failure handler from
            // trying the next mediator.
            m_forcedBannerAdClose = false;

            /// Forcibly close banner is required, to call 'CloseBannerAd'
            if (forceClose && m_currentBannerMediator != null)
            {
                // Closes whichever mediator the cursor points at, which after fallbacks may be a
                // later node rather than the head.
                m_currentBannerMediator.Value.CloseBannerAd();
            }

            /// If there is no banner ad currently showing 
            /// or forced to close and showing new banner!
            if (!m_hasBannerAd || forceClose)
            {
                //Reset the iterator to first node!
                m_currentBannerMediator = m_bannerPriorityList.First;

                /// Mediators are ready to serve!
                if(m_currentBannerMediator != null)
                {
                    // skipLBBanner goes only to the head; mediators reached through
                    // HandleBannerAdFailed get false.
                    m_currentBannerMediator.Value.ShowBannerAd(skipLBBanner);
                }
                else
                {
                    Debug.Log("There is no mediator to request banner ad!");

                    // The old system is tried here only when the banner list is empty; otherwise
                    // it is reached only after every listed mediator fails.
                    if (oldAdSystem != null)
                    {
                        oldAdSystem.ShowBannerAd(skipLBBanner);
                    }
                }
            }
            else
            {
                Debug.Log("Skipping Banner request: " + m_hasBannerAd + " forceClose: " + forceClose);
            }
        }

        public void CloseBannerAd()
        {
            // If showing banner ad, user forcefully close any banner ad
            m_forcedBannerAdClose = true;

            // m_hasBannerAd is not cleared here; it drops only when a mediator raises its
            // banner-closed event.
            if (m_currentBannerMediator != null)
            {
                // Currently using mediator, have to close banner ad
                m_currentBannerMediator.Value.CloseBannerAd();
            }
            else
            {
                Debug.Log("No Mediator selected to close banner ad!");
            }

            /// For backup to close banner!
            if (oldAdSystem != null)
            {
                // Hidden whenever the old system exists, even if a listed mediator was showing the
                // banner.
                oldAdSystem.HideBannerAd();
            }
        }
        /// For banner Add

        /// Offer Wall
        public void RequestOffer()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Offline, the failed event is raised at once and no mediator is asked.
                if (offerRequestFailedEevent != null)
                    offerRequestFailedEevent();

                return;
            }

            //Reset the iterator to first node!
            m_currentOfferMediator = m_offerPriorityList.First;

            /// Mediators are ready to serve!
            if (m_currentOfferMediator != null)
            {
                // Later failures move the cursor on in HandleOfferRequestFailed, so the loaded
                // offer may come from any listed mediator.
                m_currentOfferMediator.Value.RequestOffer();
            }
            // No mediator to serve, failed to request offerwall
            else
            {
                Debug.Log("No offer mediator to request!");

                if (offerRequestFailedEevent != null)
                    offerRequestFailedEevent();
            }
        }

        public bool ShowOffer()
        {
            /// Currently Offer mediator is selected and Having offer loaded
            if (m_currentOfferMediator != null && m_currentOfferMediator.Value.HasOfferLoaded())
            {
                // Only the cursor's mediator is checked, and offers have no old-system fallback;
                // the result is whatever PresentOffer returns.
                return m_currentOfferMediator.Value.PresentOffer();
            }

            return false;
        }
        /// Offer Wall

        ///Rich media for video and interstitial
        public void RequestRichMedia()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                // Offline, only the video failed event is raised and no interstitial request is
                // made.
                if (videoAdRequestFailedEevent != null)
                    videoAdRequestFailedEevent();

                return;
            }
            
            // With an empty video list, RequestVideoAd raises the failed event and requests an
            // interstitial itself. HasVideoAdSupport below is then false, so the interstitial is
            // not requested twice.
            RequestVideoAd();

            // With a non-empty video list, both kinds are requested. If every video mediator then
            // fails, HandleVideoAdFailed requests the interstitial again, restarting its cursor.
            if (HasVideoAdSupport())
            {
                RequestInterstitialAd();
            }
        }

        public bool IsVideoAdLoaded()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;

            // Looks only at the cursor's mediator, the one that last got the video request.
            if (m_currentVideoMediator != null && m_currentVideoMediator.Value.HasVideoAdLoaded())
            {
                return true;
            }

            return false;
        }

        public void ShowVideoAd()
        {
            // Does nothing when nothing is loaded; there is no network check or result here.
            if (m_currentVideoMediator != null && m_currentVideoMediator.Value.HasVideoAdLoaded())
            {
                m_currentVideoMediator.Value.DisplayVideoAd();
            }
        }

        public bool ShowFullScreenAd()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;

            // Listed mediators are checked through the cursor only, not the whole list.
            if (m_currentInterstitialMediator != null && m_currentInterstitialMediator.Value.HasInterstitialLoaded())
            {
                Debug.Log("Displaying Interstitial from: " + m_currentInterstitialMediator.Value.Name());
                
                m_currentInterstitialMediator.Value.DisplayFullScreenAd();
                return true;
            }
            
            // The mediator path returns true without reading DisplayFullScreenAd's result; the
            // old-system path returns true only if its DisplayFullScreenAd does.
            if (oldAdSystem != null && oldAdSystem.DisplayFullScreenAd())
            {
                Debug.Log("Displaying Interstitial from Old mediation!");
                
                return true;
            }

            return false;
        }

        public void ShowFullScreenMediumAd ()
		{
            // Public entry point to ShowMediumAd, which restarts the medium chain from its head.
            ShowMediumAd();
        }

        /// Close the fulscreen or medium ads
        public void CloseFullScreenAd()
        {
            // Only the interstitial cursor's mediator is told to close; the medium cursor and
            // RRAdSystemOld are not touched.
            if (m_currentInterstitialMediator != null)
            {
                //Currently using mediator, have to close full screen ad
                m_currentInterstitialMediator.Value.CloseFullScreenAd();
            }
        }

        /// <summary>
        /// True while online with at least one video or offer mediator listed, whether or not an ad
        /// has loaded.
        /// </summary>
        public bool HasRewardSupport()
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return false;

            /// If any video or offer mediator found
            if (m_videoPriorityList.Count > 0 || m_offerPriorityList.Count > 0)
                return true;
            
            return false;
        }
        ///Rich media for video and interstitial

        /// For outside of FenmeRen classes
        public IFenmeRen CurrentBannerMediator
        {
            // Null before StartMediation and whenever the banner list is empty.
            get { return m_currentBannerMediator != null ? m_currentBannerMediator.Value : null; }
        }

        /// Mediation operations

        /// Logical stuffs for mediation show new ads!
        /// For medium size ad i.e. 320x480
        private void ShowMediumAd()
        {
            Debug.Log("Medium Ad has triggerd!");
            
            //Reset the iterator to first node!
            m_currentMediumMediator = m_mediumPriorityList.First;

            //Mediators are ready to serve so start request medium size ad from mediator
            if (m_currentMediumMediator != null)
                 m_currentMediumMediator.Value.ShowMediumAd();
            else
            {
                // With no medium mediator, the old system is asked instead; RequestFullScreenAd
                // gets true on the medium paths and false on the interstitial paths.
                Debug.Log("No mediator to show medium size ad!");

                //Mediator not found, finally try to serve by self mediation
                if (oldAdSystem != null)
                    oldAdSystem.RequestFullScreenAd(true);
            }
        }
        /// For interstitial Ad
        private void RequestInterstitialAd()
        {
            /// Never show interstitial, if it is full version
            if (IsFullVersion)
                return;
            
            // Restarts the interstitial chain at its head, discarding the progress of any earlier
            // request.
            m_currentInterstitialMediator = m_interstitialPriorityList.First;

            //Mediators are ready to serve so start request interstitial ad from mediator
            if (m_currentInterstitialMediator != null)
                m_currentInterstitialMediator.Value.RequestFullScreenAd();
            else
            {
                Debug.Log("No mediator to request interstitial ad!");

                //Mediator not found, finally try to serve by self mediation
                if (oldAdSystem != null)
                    oldAdSystem.RequestFullScreenAd(false);
            }
        }

        private bool DisplayInterstitialAd()
        {
            // Unlike ShowFullScreenAd, this passes the mediator's own display result through and
            // has no old-system fallback.
            if (m_currentInterstitialMediator != null && m_currentInterstitialMediator.Value.HasInterstitialLoaded())
                return m_currentInterstitialMediator.Value.DisplayFullScreenAd();

            return false;
        }

        private void CloseInterstitialAd()
        {
			if (m_currentInterstitialMediator != null)
			{
				m_currentInterstitialMediator.Value.CloseFullScreenAd();
			}
        }
        /// Interstitial Ad

        /// Video Ad
        private void RequestVideoAd()
        {
            //Reset the iterator to first node!
            m_currentVideoMediator = m_videoPriorityList.First;

            //Mediators are ready to serve
            if (m_currentVideoMediator != null)
            {
                // Failures advance from here in HandleVideoAdFailed.
                m_currentVideoMediator.Value.RequestVideoAd();
            }
            else
            {
                //error Event, no mediator found!
                if (videoAdRequestFailedEevent != null)
                    videoAdRequestFailedEevent();

                // An empty video list falls back to an interstitial, the same path taken when
                // every video mediator fails.
                RequestInterstitialAd();
            }
        }

        private bool HasVideoAdSupport()
        {
            LinkedListNode<IFenmeRen> node = m_videoPriorityList.First;
       
            // Tests the list itself, not the cursor, so it stays true after the cursor has moved
            // or the last video mediator failed.
            return (node != null);
        }

        private bool DisplayVideoAd()
        {
            if (m_currentVideoMediator != null && m_currentVideoMediator.Value.HasVideoAdLoaded())
                return m_currentVideoMediator.Value.DisplayVideoAd();

            return false;
        }
        /// Video Ad

        /// Mediator Interface function     
        private IFenmeRen FindMediator(string mediator)
        {
            foreach (IFenmeRen med in m_mediatorList)
            {
                // Linear match on Name() that ignores case, e.g. "TestMed" matches "testmed". The
                // first registered mediator wins if two share a name, and null makes
                // UpdatePriorityList skip the name.
                if (med.Name().ToLower() == mediator.ToLower())
                    return med;
            }

            return null;
        }

        /// Update Priority list by mediator network passed by array list!
        /// And make sure the mediator has support for certain type!
        private void UpdatePriorityList()
        {
            //Banner
            //Remove all exist medition in priority list
            m_bannerPriorityList.Clear();

            // A null or empty array leaves that kind's list empty; CheckServerConfig only
            // overwrites keys, so all five stay present.
            string[] prioritySettings = m_mediatorPriority[eMediatorAdType.Banner.ToString().ToLower()];
            if (prioritySettings != null && prioritySettings.Length > 0)
            {
                foreach (string med in prioritySettings)
                {
                    IFenmeRen medClass = FindMediator(med);
                    // For example, names ["x","testmed","y"] with only TestMed registered and
                    // supporting banners give a one-node list. Names without a match or without
                    // support are dropped silently.
                    if (medClass != null && medClass.HasBannerAdSupport())
                        m_bannerPriorityList.AddLast(medClass);
                }
            }

            /// Medium ad size
            m_mediumPriorityList.Clear();
            prioritySettings = m_mediatorPriority[eMediatorAdType.Medium.ToString().ToLower()];
            if (prioritySettings != null && prioritySettings.Length > 0)
            {
                foreach (string med in prioritySettings)
                {
                    IFenmeRen medClass = FindMediator(med);
                    // The medium list is filtered by HasBannerAdSupport as well.
                    if (medClass != null && medClass.HasBannerAdSupport())
                        m_mediumPriorityList.AddLast(medClass);
                }
            }
            /// Medium ad size

            //Interstitial
            m_interstitialPriorityList.Clear();
            prioritySettings = m_mediatorPriority[eMediatorAdType.Interstitial.ToString().ToLower()];
            if (prioritySettings != null && prioritySettings.Length > 0)
            {
                foreach (string med in prioritySettings)
                {
                    IFenmeRen medClass = FindMediator(med);
                    if (medClass != null && medClass.HasInterstitialSupport())
                        m_interstitialPriorityList.AddLast(medClass);
                }
            }

            //Video
            m_videoPriorityList.Clear();
            prioritySettings = m_mediatorPriority[eMediatorAdType.Video.ToString().ToLower()];
            if (prioritySettings != null && prioritySettings.Length > 0)
            {
                foreach (string med in prioritySettings)
                {
                    IFenmeRen medClass = FindMediator(med);
                    if (medClass != null && medClass.HasVideoAdSupport())
                        m_videoPriorityList.AddLast(medClass);
                }
            }

            //Offer
            m_offerPriorityList.Clear();
            prioritySettings = m_mediatorPriority[eMediatorAdType.Offer.ToString().ToLower()];
            if (prioritySettings != null && prioritySettings.Length > 0)
            {
                foreach (string med in prioritySettings)
                {
                    IFenmeRen medClass = FindMediator(med);
                    if (medClass != null && medClass.HasOfferSupport())
                        m_offerPriorityList.AddLast(medClass);
                }
            }
            
            //Debug
            string netPriorityList = string.Empty;
            // Each log line lists names with a trailing comma; for example, mediators named A and
            // B give "A,B,".
            foreach (IFenmeRen med in m_bannerPriorityList)
                netPriorityList += med.Name() + ",";

            Debug.Log("Banner Priority List: " + netPriorityList);

            netPriorityList = string.Empty;
            foreach (IFenmeRen med in m_mediumPriorityList)
                netPriorityList += med.Name() + ",";

            Debug.Log("Medium Priority List: " + netPriorityList);

            netPriorityList = string.Empty;
            foreach (IFenmeRen med in m_interstitialPriorityList)
                netPriorityList += med.Name() + ",";

            Debug.Log("Interstitial Priority List: " + netPriorityList);

            netPriorityList = string.Empty;
            foreach (IFenmeRen med in m_videoPriorityList)
                netPriorityList += med.Name() + ",";

            Debug.Log("Video Priority List: " + netPriorityList);

            netPriorityList = string.Empty;
            foreach (IFenmeRen med in m_offerPriorityList)
                netPriorityList += med.Name() + ",";

            Debug.Log("Offer wall Priority List: " + netPriorityList);
        }
        /// Mediation operations

        ///Mediation Configuration Settings From Server
        IEnumerator CheckServerConfig()
        {
            if (string.IsNullOrEmpty(m_serverURL))
            {
                // Without a URL no request is made; the coroutine still reaches its final yield.
                Debug.LogError("Server Config URL is empty!");
                yield return 0;
            }
            else
            {
                // A new request is started on every call, including each resume from
                // OnApplicationPause.
                string url = m_serverURL + m_serverPubId;
				WWW www = new WWW(url);

                // Yielding the WWW suspends the coroutine until the download finishes or fails.
                yield return www;

				// An empty body is skipped without a log. Anything thrown while applying is caught
				// below, and steps applied before the throw, such as test ids, stay applied.
				if (www != null && !(string.IsNullOrEmpty(www.text)))
				{
					try
					{
                        Hashtable statusData = www.text.hashtableFromJson();

                        if (statusData.ContainsKey("appinfo"))
                        {
                            Hashtable appinfoData = statusData["appinfo"] as Hashtable;

                            if (appinfoData.ContainsKey("test_id"))
                            {
                                string testIds = (string)appinfoData["test_id"];

                                string[] ids = testIds.Split(',');
                                // Exactly five comma-separated ids are required: "1,2,3,4,5"
                                // passes, while four or six ids are ignored without a log.
                                if (ids.Length == 5)
                                {
                                    //got valid test ids

                                    //Add Test Mediator with partner id, banner id, interstitial id, video id and offer id
                                    IFenmeRen testModule = FindMediator(eMediator.TestMed.ToString());
                                    if (testModule != null)
                                    {
                                        ArrayList idList = new ArrayList(ids);
                                        Hashtable testData = new Hashtable();
                                        testData.Add("ids", idList);

                                        // Initializes the already registered test module again
                                        // with the new ids on every fetch; it is not re-added or
                                        // re-subscribed.
                                        testModule.Initialize(eMediator.TestMed.ToString(), testData);
                                    }
                                    else
                                    {
                                        Debug.Log("<color=red>Test Module not found!</color>");
                                    }
                                }
                            }
                        }
                        
                        /// If mediator list updated
                        if (statusData.ContainsKey("priority"))
                        {
                            Hashtable priorityData = statusData["priority"] as Hashtable;

                            // strList and dataList are reused for all five keys, and dataList is
                            // cleared before each one.
                            string[] strList = new string[0];

                            ArrayList dataList = new ArrayList();

                            /// Priority list for mediator network banner type!
                            string key = eMediatorAdType.Banner.ToString().ToLower();
                            if (priorityData.ContainsKey(key))
                            {
                                // A value that is not a string becomes null and Split throws, so
                                // the catch skips the remaining keys and the rebuild below.
                                strList = (priorityData[key] as string).Split(',');

                                dataList.Clear();

                                foreach(string str in strList)
                                {
                                    // Empty entries are dropped, e.g. "a,,b," gives ["a","b"]; a
                                    // value with no names gives an empty array, which empties that
                                    // kind's list.
                                    if (!string.IsNullOrEmpty(str))
                                        dataList.Add(str);
                                }

                                // Kinds missing from the response keep their previous names.
                                m_mediatorPriority[key] = dataList.ToArray(typeof(string)) as string[];
                            }

                            /// Priority list for mediator network Medium size ad type!
                            key = eMediatorAdType.Medium.ToString().ToLower();
                            if (priorityData.ContainsKey(key))
                            {
                                strList = (priorityData[key] as string).Split(',');

                                dataList.Clear();

                                foreach (string str in strList)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                        dataList.Add(str);
                                }

                                m_mediatorPriority[key] = dataList.ToArray(typeof(string)) as string[];
                            }

                            /// Priority list for mediator network Video type!
                            key = eMediatorAdType.Video.ToString().ToLower();
                            if (priorityData.ContainsKey(key))
                            {
                                strList = (priorityData[key] as string).Split(',');
                                dataList.Clear();

                                foreach (string str in strList)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                        dataList.Add(str);
                                }

                                m_mediatorPriority[key] = dataList.ToArray(typeof(string)) as string[];
                            }

                            /// Priority list for mediator network offerwall type!
                            key = eMediatorAdType.Offer.ToString().ToLower();
                            if (priorityData.ContainsKey(key))
                            {
                                strList = (priorityData[key] as string).Split(',');
                                dataList.Clear();

                                foreach (string str in strList)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                        dataList.Add(str);
                                }

                                m_mediatorPriority[key] = dataList.ToArray(typeof(string)) as string[];
                            }

                             /// Priority list for mediator network Interstitial type!
                            key = eMediatorAdType.Interstitial.ToString().ToLower();
                            if (priorityData.ContainsKey(key))
                            {
                                strList = (priorityData[key] as string).Split(',');
                                dataList.Clear();

                                foreach (string str in strList)
                                {
                                    if (!string.IsNullOrEmpty(str))
                                        dataList.Add(str);
                                }

                                m_mediatorPriority[key] = dataList.ToArray(typeof(string)) as string[];
                            }


                            /// Notify about change in priority lists!
                            UpdatePriorityList();
                        }

                        /// Extra Settings if any
                        if (statusData.ContainsKey("extra"))
                        {
                            // If "extra" is not an object, extraData is null and the indexer
                            // throws; the catch below logs the exception.
                            Hashtable extraData = statusData["extra"] as Hashtable;

                            string amount = extraData["reward_amount"] as string;
                            // A missing or non-numeric "reward_amount" keeps the current amount.
                            int parsedAmount;
                            // For example, "300" sets 300, while "3.5" fails to parse and keeps
                            // the old value.
                            if (int.TryParse(amount, out parsedAmount))
                                m_amount = parsedAmount;
                        }

                        Debug.Log("<color=green>Mediation list updated by server!</color>");
                            
					}
					catch(System.Exception exp)
					{
						// Only the message is logged; the coroutine then reaches its final yield
						// and ends.
						Debug.Log(exp.Message);
					}
				}
            }

            yield return 0;
        }

        private void PrintStrArray(string[] array)
        {
            string s = string.Empty;

            foreach(string str in array)
            {
                // The trailing comma stays, so {"a","b"} logs "a,b,".
                s += str + ",";
            }

            Debug.Log(s);
        }
        /// Mediation Configuration Settings From Server

        private void OnApplicationPause(bool pauseStatus)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
                return;

            // Fetches the config again on each resume while online, so server priorities can
            // change mid-session. Before StartMediation sets a URL, the fetch only logs an error.
            if (pauseStatus == false)
                StartCoroutine(CheckServerConfig());
        }

        ///Mediation event handling
        private void HandleBannerLoaded(IFenmeRen mediator)
        {
            // Any mediator's banner load sets the flag, not only the cursor's.
            m_hasBannerAd = true;

            Debug.Log("Banner ad loaded by: " + mediator.Name());
        }

        private void HandleMediumLoaded(IFenmeRen mediator)
        {
            Debug.Log("Medium ad loaded by: " + mediator.Name());
        }

        private void HandleInterstitialLoaded(IFenmeRen mediator)
        {
            Debug.Log("Interstitial ad loaded by: " + mediator.Name());
        }

        private void HandleVideoLoaded(IFenmeRen mediator)
        {
            Debug.Log("Video ad loaded by: " + mediator.Name());

            // Raised for whichever video mediator reported the load; the handler does not compare
            // it with the cursor.
            if (videoAdReadyEevent != null)
                videoAdReadyEevent();
        }

        private void HandleOfferLoaded(IFenmeRen mediator)
        {
            Debug.Log("Offer loaded by: " + mediator.Name());
        }

        private void HandleBannerAdFailed(IFenmeRen mediator)
        {
            Debug.Log("Banner ad failed to load by: " + mediator.Name());

            // The failing mediator is not compared with the cursor; the handler always advances
            // from the cursor. For example, with list [A,B,C] and A failing, it asks B with
            // skipLBBanner false, then C, then the old system if online.
            if (!m_forcedBannerAdClose)
            {
                if (m_currentBannerMediator.Next != null)
                {
                    //move to next priority mediator!
                    m_currentBannerMediator = m_currentBannerMediator.Next;
                    m_currentBannerMediator.Value.ShowBannerAd(false);
                }
                else
                {
                    Debug.Log("There is no more mediator to request banner ad in prority list!");

                    if (Application.internetReachability != NetworkReachability.NotReachable)
                    {
                        if (oldAdSystem != null)
                        {
                            oldAdSystem.ShowBannerAd(false);
                        }
                    }
                }
            }
            else
            {
                Debug.Log("m_forcedBannerAdClose is true!");
            }
        }

        private void HandleMediumAdFailed(IFenmeRen mediator)
        {
            Debug.Log("Medium size ad failed to load by: " + mediator.Name());

            // Same walk as for banners but without the forced-close guard; at the end, and only
            // while online, the old system gets a medium request (true).
            if (m_currentMediumMediator.Next != null)
            {
                //move to next priority mediator mediator to request medium size ad!
                m_currentMediumMediator = m_currentMediumMediator.Next;
                m_currentMediumMediator.Value.ShowMediumAd();
            }
            else
            {
                Debug.Log("There is no more mediator to request medium size ad in priority list!");

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (oldAdSystem != null)
                    {
                        oldAdSystem.RequestFullScreenAd(true);
                    }
                }
            }
        }

        private void HandleInterstitialAdFailed(IFenmeRen mediator)
        {
            Debug.Log("Interstitial ad failed to load by: " + mediator.Name());

            // At the end of the list, and only while online, the old system gets an interstitial
            // request (false).
            if (m_currentInterstitialMediator.Next != null)
            {
                //move to next priority mediator to request interstitial ad!
                m_currentInterstitialMediator = m_currentInterstitialMediator.Next;
                m_currentInterstitialMediator.Value.RequestFullScreenAd();
            }
            else
            {
                Debug.Log("There is no more meditor to request Interstitial ad!");

                if (Application.internetReachability != NetworkReachability.NotReachable)
                {
                    if (oldAdSystem != null)
                    {
                        oldAdSystem.RequestFullScreenAd(false);
                    }
                }
            }
        }

        private void HandleVideoAdFailed(IFenmeRen mediator)
        {
            Debug.Log("Video ad failed to load by: " + mediator.Name());

            // At the end of the video list there is no connectivity check: the failed event fires
            // and RequestInterstitialAd restarts the interstitial chain from its head.
            if (m_currentVideoMediator.Next != null)
            {
                //move to next priority mediator mediator to request video ad!
                m_currentVideoMediator = m_currentVideoMediator.Next;
                m_currentVideoMediator.Value.RequestVideoAd();
            }
            else
            {
                //no more priority mediator found, raise the its event
                if (videoAdRequestFailedEevent != null)
                    videoAdRequestFailedEevent();

                //failed to reques video add so trying for interstitial as default ad
                RequestInterstitialAd();
            }
        }

        private void HandleOfferRequestFailed(IFenmeRen mediator)
        {
            Debug.Log("Offer request failed by : " + mediator.Name());

            // Offers have no old-system fallback; the end of the list only raises
            // offerRequestFailedEevent.
            if (m_currentOfferMediator.Next != null)
            {
                //move to next offer!
                m_currentOfferMediator = m_currentOfferMediator.Next;
                m_currentOfferMediator.Value.RequestOffer();
            }
            else
            {
                Debug.Log("There is no mediator to reqeut offer wall!");

                if (offerRequestFailedEevent != null)
                    offerRequestFailedEevent();
            }
        }

        private void HandleAdSystemBlocked(IFenmeRen mediator)
        {
            // A blocked mediator is only logged; the cursor does not advance and no fallback runs.
            Debug.Log("Ad request blocked by: " + mediator.Name());
        }

        private void HandleBannerAdClosed(IFenmeRen mediator)
        {
            // Any mediator's close clears the flag, so the next ShowBannerAd requests again.
            m_hasBannerAd = false;
            Debug.Log("Banner Ad closed by: " + mediator.Name());
        }

        private void HandlerewardReceivedEvent(IFenmeRen mediator, int amount)
        {
            Debug.Log("User should receive reward of " + amount + " from " + mediator.Name());

            // Forwards the mediator's amount; RewardAmount is not applied here.
            if (rewardReceivedEvent != null)
                rewardReceivedEvent(amount);
        }
        /// Mediation event handling
    }
}
