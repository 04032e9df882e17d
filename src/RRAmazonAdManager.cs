using System;
using Prime31;


/// <summary>
/// Receives plugin messages by method name and raises them again as static events. An event with no
/// subscribers is skipped, not invoked on null.
/// </summary>
public class RRAmazonAdManager : AbstractManager
{
    // Fired when Ad was closed and user returns to app.
    public static event Action adCollapsedEvent;

    // Fired when Ad fails to load
    public static event Action<string> adFailedEvent;

    // Fired when Ad is received.
    public static event Action<string> adLoadSucceededEvent;

    // Fired when full screen view is dismissed.
    public static event Action adExpandedEvent;

    // Fired when interstitial ad gets loaded
    public static event Action interstitialLoadEvent;

    // Fired when interstitial ad fails
    public static event Action interstitialFailedEvent;

    // Fired when interstitial ad is closed
    public static event Action interstitialCloseEvent;

    // Fired when interstitial opens
    public static event Action interstitialOpenEvent;

    // Fired when interstitial closed and user returns to app.
    public static event Action interstitialCollapsedEvent;
    /// <summary>
    /// Registers this type with AbstractManager once, on first access to the class.
    /// </summary>
    static RRAmazonAdManager()
    {
        AbstractManager.initialize(typeof(RRAmazonAdManager));
    }

    /// <summary>
    /// The string parameter carries no data used here; the event is raised without arguments.
    /// </summary>
    public void onAdCollapsed(string empty)
    {
        if (adCollapsedEvent != null)
            adCollapsedEvent();
    }

    public void onAdFailedToLoad(string error)
    {
        if (adFailedEvent != null)
            adFailedEvent(error);
    }

    public void onAdLoaded(string adInfo)
    {
        if (adLoadSucceededEvent != null)
            adLoadSucceededEvent(adInfo);
    }

    /// <summary>
    /// As with onAdCollapsed, the incoming string is ignored.
    /// </summary>
    public void onAdExpanded(string empty)
    {
        if (adExpandedEvent != null)
            adExpandedEvent();
    }

    /// <summary>
    /// Interstitial handlers take no parameter, unlike the banner handlers above.
    /// </summary>
    public void onInterstitialLoaded()
    {
        if (interstitialLoadEvent != null)
            interstitialLoadEvent();
    }

    public void onInterstitialFailed()
    {
        if (interstitialFailedEvent != null)
            interstitialFailedEvent();
    }

    public void onInterstitialClosed()
    {
        if (interstitialCloseEvent != null)
            interstitialCloseEvent();
    }

    public void onInterstitialOpen()
    {
        if (interstitialOpenEvent != null)
            interstitialOpenEvent();
    }

    public void onInterstitialCollapsed()
    {
        if (interstitialCollapsedEvent != null)
            interstitialCollapsedEvent();
    }
}
