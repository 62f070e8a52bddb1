/*
 * Drives interstitial, banner and rewarded-video ads through MoPubUniversal for non-premium
 * players, and passes ad results on to AdColonyManager, AdColonyInstantVideo and LoadingOverlay.
 * One instance is created in Awake and survives scene loads. Game screens call its static entry
 * points (EnteredLoader, EnteredMenu, ShowBanner, GameWillRestart and the rest) when they change.
 * A caller that passes an onClose action gets it back through onAdClose when the interstitial
 * closes or fails to show, or at once when no ad is shown. Failed banner and interstitial loads
 * retry after 30 seconds, failed video loads after 10.
 */
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public static AdManager instance;

    public static string entryInterstitial = "YOUR_ENTRY_INTERSTITIAL_AD_UNIT_ID";
    public static string gameInterstitial = "YOUR_GAME_INTERSTITIAL_AD_UNIT_ID";

    /// <summary>
    /// Unit that ShowInterstitialAfterDelay shows: EnteredLoader sets it to entryInterstitial and
    /// Req switches it to gameInterstitial.
    /// </summary>
    public static string interstitialID = string.Empty;

    public static string videoAdUnitId = "YOUR_VIDEO_AD_UNIT_ID";

    public static string banner = string.Empty;

    private float timeLimit = 5f;
    private float timePassed;

    public TextMesh timeDisplay;

    private bool once;

    public TextMesh timeWaitingForInterstitial;

    private string _bannerPhoneAdUnitId = "YOUR_PHONE_BANNER_AD_UNIT_ID";
    private string _bannerTabletAdUnitId = "YOUR_TABLET_BANNER_AD_UNIT_ID";

    public GameObject snr;

    private bool locked;

    public static bool entryShown;

    /// <summary>
    /// Holds one pending callback. A later ShowInterstitialAfterDelay or GameWillRestart overwrites
    /// it. It is never cleared after it runs, so a later close or show failure calls it again.
    /// </summary>
    private System.Action onAdClose;

    /// <summary>
    /// True from ShowBanner until HideBanner. Late banner loads and retries check it, so a banner
    /// that arrives after HideBanner is destroyed and not kept.
    /// </summary>
    private static bool bannerEnable;

    private bool pause;

    private void Awake()
    {
        DontDestroyOnLoad(gameObject);
        // EnteredMenu and GameWillRestart dereference instance, so this Awake must run before
        // either is called.
        instance = this;
        // PlayerData is loaded before premiumVersion is read below. Premium players never reach
        // Init, so no SDK events are subscribed for them.
        PlayerData.Load();
        PlayerData.PremiumUnlockedEvent += AdsDisabled;

        // The tablet banner unit is used only when the screen is over 6 inches and MoPubUniversal
        // reports that a tablet banner fits; otherwise the phone unit is used.
        if (IsTablet())
            banner = _bannerTabletAdUnitId;
        else
            banner = _bannerPhoneAdUnitId;

        if (!PlayerData.premiumVersion)
            Init();
    }

    private void OnApplicationPause(bool d)
    {
        pause = d;
    }

    private void IntenetChanged(bool online)
    {
    }

    private bool IsTablet()
    {
        return MoPubUniversal.GetScreenInchSize() > 6f && MoPubUniversal.CanFitTabletBanner();
    }

    public void Init()
    {
        MoPubUniversal.Init();
        
        MoPubUniversal.BannerReceiveFailedEvent += BannerReceiveFailed;
        MoPubUniversal.BannerReceivedEvent += BannerReceivedEvent;
        MoPubUniversal.InterstitialReceiveFailedEvent += InterstitialReceiveFailed;
        MoPubUniversal.InterstitialReceivedEvent += InterstitialAdReceived;
        MoPubUniversal.InterstitialClosedEvent += InterstitialAdClosed;
        MoPubUniversal.InterstitialShowFailedEvent += InterstitialShowFailedEvent;
        MoPubUniversal.VideoInterstitialReceivedEvent += VideoAdReceived;
        MoPubUniversal.VideoInterstitialReceiveFailedEvent += VideoAdReceiveFailed;
        MoPubUniversal.VideoInterstitialClosedEvent += VideoInterstitialAdClosed;
        MoPubUniversal.VideoAdFinishedEvent += VideoAdFinished;
        MoPubUniversal.ForceAdColonyRequestEvent += ForceAdColonyRequest;

        MoPubUniversal.ConnectionAvailableStateEvent += HandleConnectionAvailableStateEvent;

        // The entry interstitial is requested at once, and the first video request follows 2
        // seconds later.
        EnteredLoader();
        Invoke("RequestVideoAd", 2f);
    }

    private void HandleConnectionAvailableStateEvent(string obj)
    {
    }

    private void InterstitialShowFailedEvent()
    {
        if (onAdClose != null)
            onAdClose();
    }

    private void VideoAdReceiveFailed()
    {
        // Retries every 10 seconds until a video loads.
        Invoke("RequestVideoAd", 10f);
    }

    private void VideoAdReceived()
    {
        AdColonyManager.AdAvailabilityChange(true, string.Empty);
    }

    private void VideoInterstitialAdClosed()
    {
        // A new video is requested as soon as one closes, and availability is reported as false
        // until VideoAdReceived reports true again.
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
        AdColonyManager.AdAvailabilityChange(false, string.Empty);
    }

    private void RefreshVideoAd()
    {
        if (AdColonyInstantVideo.instance != null)
            AdColonyInstantVideo.instance.SetHasAd(MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId));
    }

    private void VideoAdFinished(string status)
    {
        // Only the exact string "true" counts as a finished view; any other status, including
        // other casing, reports failure.
        bool success = false;
        if (status.Equals("true"))
            success = true;

        AdColonyManager.V4VCResult(success, string.Empty, 0);
    }

    public static bool IsVideoReady()
    {
        return MoPubUniversal.IsVideoInterstitialReady(videoAdUnitId);
    }

    private void ForceAdColonyRequest()
    {
        RequestVideoAd();
    }

    private void ShowOrderReceived(string param)
    {
    }

    private void RequestVideoAd()
    {
        MoPubUniversal.RequestVideoInterstitial(videoAdUnitId);
    }

    private void BannerReceivedEvent()
    {
        if (bannerEnable == false)
        {
            MoPubUniversal.DestroyBanner();
        }
    }

    private void BannerReceiveFailed()
    {
        // A failed banner is retried after 30 seconds, and only if bannerEnable is still set by
        // then.
        Invoke("RequestBannerAgain", 30f);
    }

    private void RequestBannerAgain()
    {
        if (bannerEnable)
            MoPubUniversal.CreateStandardBanner(banner, MoPubAdPos.Center | MoPubAdPos.Bottom);
    }

    private void InterstitialReceiveFailed()
    {
        Invoke("RequestInterstitialAgain", 30f);
    }

    private void RequestInterstitialAgain()
    {
        // Skips the request when an ad is already loaded, so repeated closes do not stack
        // requests.
        if (MoPubUniversal.IsInterstitialReady(gameInterstitial) == false)
            MoPubUniversal.RequestInterstitial(gameInterstitial);
    }

    private void InterstitialAdReceived()
    {
    }

    private void InterstitialAdClosed()
    {
        RequestInterstitialAgain();
        // Two seconds later, RefreshVideoAd pushes the current video readiness to
        // AdColonyInstantVideo, if one exists.
        Invoke("RefreshVideoAd", 2f);

        // A loading overlay that is still active is removed when the ad closes, except in the
        // scene named "Main".
        if (LoadingOverlay.instance != null && Application.loadedLevelName.Equals("Main") == false)
            if (LoadingOverlay.instance.isLoading)
                LoadingOverlay.instance.DestroyOverlay();

        if (onAdClose != null)
            onAdClose();
    }

    private void AdsDisabled()
    {
        HideBanner();
    }

    private void OnDestroy()
    {
        PlayerData.PremiumUnlockedEvent -= AdsDisabled;
    }

    public static void EnteredLoader()
    {
        if (PlayerData.premiumVersion)
            return;

        interstitialID = entryInterstitial;
        MoPubUniversal.RequestInterstitial(interstitialID);
    }

    public static void EnteredMenu(bool showInterstitial, System.Action onClose)
    {
        // Readiness is checked on entryInterstitial, while the unit shown is whatever
        // interstitialID holds at that moment.
        if (showInterstitial && MoPubUniversal.IsInterstitialReady(entryInterstitial))
        {
            entryShown = false;
            instance.ShowInterstitialAfterDelay(onClose);
        }
        else
        {
            if (onClose != null)
                onClose();
        }
    }

    public static void ShowBanner()
    {
        if (PlayerData.premiumVersion)
            return;

        bannerEnable = true;

        MoPubUniversal.CreateStandardBanner(banner, MoPubAdPos.Center | MoPubAdPos.Bottom);
    }

    private static void HideBanner()
    {
        bannerEnable = false;
        MoPubUniversal.DestroyBanner();
    }

    public void ShowInterstitialAfterDelay(System.Action onClose)
    {
        if (PlayerData.premiumVersion)
        {
            if (onClose != null)
                onClose();

            return;
        }

        pause = false;
        onAdClose = onClose;

        MoPubUniversal.ShowInterstitial(interstitialID);
    }

    public void RequestAgain()
    {
        // locked merges repeated calls during the 30-second wait into a single Req.
        if (locked)
            return;

        locked = true;
        Invoke("Req", 30f);
    }

    private void Req()
    {
        if (!PlayerData.premiumVersion)
        {
            interstitialID = gameInterstitial;
            MoPubUniversal.RequestInterstitial(interstitialID);
        }

        // The lock is released even for premium players, so later RequestAgain calls still
        // schedule.
        locked = false;
    }

    public static void EnteredShop()
    {
        HideBanner();
    }

    public static void LeftShop()
    {
        ShowBanner();
    }

    public static void GameWillStart()
    {
        HideBanner();
    }

    public static void GameWillRestart(System.Action onClose)
    {
        if (MoPubUniversal.IsInterstitialReady(gameInterstitial) && PlayerData.premiumVersion == false)
        {
            MoPubUniversal.ShowInterstitial(gameInterstitial);
            // onAdClose is set after ShowInterstitial; InterstitialAdClosed reads it when the
            // close event arrives.
            instance.onAdClose = onClose;
        }
        else
        {
            if (onClose != null)
                onClose();
        }
    }

    public static void ShowVideo()
    {
        MoPubUniversal.ShowVideoInterstitial(videoAdUnitId);
    }
}
