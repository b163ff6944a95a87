/*
 * Keeps one persistent AdMob controller that loads, shows, hides and tracks a banner and an
 * interstitial through AdmobAd, and updates its state from AdmobAdAgent's static events. Each ad
 * has ready, loading, visible and show-when-ready flags: a show request made before the ad arrives
 * is stored and then served by the receive callback, and a failed load is retried after a pause.
 * Init reads a persisted disable switch and, when ads are on, passes the platform's ad IDs and
 * starts both loads. While an interstitial is on screen, game audio and time are paused; dismissal
 * restores them and requests the next interstitial.
 */
using System.Collections;
using System.Linq;
using UnityEngine;

public class AdmobManager : MonoBehaviour {

	/// <summary>
	/// Banner size and screen placement, passed unchanged to every banner load request.
	/// </summary>
	public AdmobAd.BannerAdType BannerAdType;
	public AdmobAd.AdLayout BannerAdPosition;
	
	/// <summary>
	/// Ad unit IDs per platform; InitAdMob picks one pair, and the Android pair is also used for
	/// any other platform, the editor included.
	/// </summary>
	public string BannerIdAndroid = "ADMOB_BANNER_ID_ANDROID";
	public string InterstitialIdAndroid = "ADMOB_INTERSTITIAL_ID_ANDROID";
	
	public string BannerIdIOS = string.Empty;
	public string InterstitialIdIOS = string.Empty;

    public string BannerIdWP = string.Empty;
    public string InterstitialIdWP = string.Empty;

    /// <summary>
    /// When set, every ad callback prints its name to the console, and the two failure callbacks
    /// also print the error text.
    /// </summary>
    public bool debug = false;
	
	/// <summary>
	/// The first manager to awake; later duplicates destroy themselves in Awake.
	/// </summary>
	public static AdmobManager Instance = null;

    #region Hidden variables | Properties

    bool _isInterstitialReady = false;
    public bool isInterstitialReady
    {
        get { return _isInterstitialReady; }
        private set { _isInterstitialReady = value; }
    }

    bool _isInterstitialLoading = false;
    public bool isInterstitialLoading
    {
        get { return _isInterstitialLoading; }
        private set { _isInterstitialLoading = value; }
    }

    bool _isInterstitialVisible = false;
    public bool isInterstitialVisible
    {
        get { return _isInterstitialVisible; }
        private set { _isInterstitialVisible = value; }
    }

    /// <summary>
    /// Set when ShowInterstitial is called before an interstitial has arrived;
    /// OnReceiveAdInterstitial then shows the ad and clears it.
    /// </summary>
    bool _showIfInterstitialReady = false;
    public bool showIfInterstitialReady
    {
        get { return _showIfInterstitialReady; }
        private set { _showIfInterstitialReady = value; }
    }



    bool _isBannerReady = false;
    public bool isBannerReady
    {
        get { return _isBannerReady; }
        private set { _isBannerReady = value; }
    }

    bool _isBannerLoading = false;
    public bool isBannerLoading
    {
        get { return _isBannerLoading; }
        private set { _isBannerLoading = value; }
    }

    bool _isBannerVisible = false;
    public bool isBannerVisible
    {
        get { return _isBannerVisible; }
        private set { _isBannerVisible = value; }
    }

    bool _showIfBannerReady = false;
    public bool showIfBannerReady
    {
        get { return _showIfBannerReady; }
        private set { _showIfBannerReady = value; }
    }




    /// <summary>
    /// Kept as an int because it is stored in PlayerPrefs under AdmobDisabled; the property reads 1
    /// as disabled and any other value as enabled.
    /// </summary>
    int _isAdvertsDisabled = 0;
    public bool isAdvertsDisabled
    {
        get { return _isAdvertsDisabled == 1; }
        private set { _isAdvertsDisabled = value ? 1 : 0; }
    }

    /// <summary>
    /// Passed by reference to AdmobAdAgent.RetainGameObject; being static, it is one value shared
    /// by every manager.
    /// </summary>
    static bool _instanceFound = false;

    /// <summary>
    /// The AudioSources that the shown interstitial muted, to be enabled again when it closes.
    /// </summary>
    AudioSource[] mutedAudios = new AudioSource[0];

    #endregion

    #region Unity lifecycle

    void Awake() {

		// Unity's bool conversion of Instance is false both for null and for a destroyed object,
		// so a manager whose object was destroyed is replaced.
		if( !Instance ) {

			Instance = this;
            DontDestroyOnLoad(this);

        } else {

			// Destroy takes effect at the end of the frame, so the rest of Awake still runs for
			// the duplicate.
			Destroy(gameObject);
			Debug.LogWarning("You have duplicate AdMob Managers in your scene!");
		}

        // Retain AdManager game object during scene switches or special events
        AdmobAdAgent.RetainGameObject(ref _instanceFound, gameObject);

        AdmobAd.Instance();
    }

    void OnEnable() {

		// Each handler added here is removed in OnDisable, so a disabled or destroyed manager gets
		// no callbacks and re-enabling does not register a handler twice.
		AdmobAdAgent.OnReceiveAd 						+= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd 				+= OnFailedToReceiveAd;

		AdmobAdAgent.OnReceiveAdInterstitial 			+= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial 	+= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial 		+= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial 		+= OnDismissScreenInterstitial;

        AdmobAdAgent.OnAdShown                          += OnAdShown;
        AdmobAdAgent.OnAdHidden                         += OnAdHidden;

        AdmobAdAgent.OnLeaveApplicationInterstitial     += OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication                 += OnLeaveApplication;
	}

	void OnDisable() {
		
		AdmobAdAgent.OnReceiveAd                -= OnReceiveAd;
		AdmobAdAgent.OnFailedToReceiveAd        -= OnFailedToReceiveAd;

		AdmobAdAgent.OnReceiveAdInterstitial    -= OnReceiveAdInterstitial;
		AdmobAdAgent.OnFailedToReceiveAdInterstitial -= OnFailedToReceiveAdInterstitial;
		AdmobAdAgent.OnPresentScreenInterstitial -= OnPresentScreenInterstitial;
		AdmobAdAgent.OnDismissScreenInterstitial -= OnDismissScreenInterstitial;

        AdmobAdAgent.OnAdShown                  -= OnAdShown;
        AdmobAdAgent.OnAdHidden                 -= OnAdHidden;

        AdmobAdAgent.OnLeaveApplicationInterstitial -= OnLeaveApplicationInterstitial;
        AdmobAdAgent.OnLeaveApplication             -= OnLeaveApplication;
	}

    /// <summary>
    /// Initialise all necessary objects
    /// </summary>
    public void Init(bool showBanner = false, bool showInterstitial = false)
    {
        // On the first run the key is created with 0, so ads start enabled until DisableAllAds
        // stores 1.
        if (PlayerPrefs.HasKey("AdmobDisabled")) {

            _isAdvertsDisabled = PlayerPrefs.GetInt("AdmobDisabled");

        } else {

            _isAdvertsDisabled = 0;
            PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
        }

		if( !isAdvertsDisabled ) {

            // The IDs reach AdmobAd before either load is requested.
            InitAdMob();

			LoadBanner(showBanner);
			LoadInterstitial(showInterstitial);
		}
	}
	
	public void InitAdMob(){

        // Any platform other than iOS and Windows Phone 8, the editor and desktop included, uses
        // the Android IDs.
        if (Application.platform == RuntimePlatform.IPhonePlayer) {


            AdmobAd.Instance().Init(BannerIdIOS, InterstitialIdIOS);

        } else if (Application.platform == RuntimePlatform.WP8Player) {

            AdmobAd.Instance().Init(BannerIdWP, InterstitialIdWP);
        
        } else {

			AdmobAd.Instance().Init(BannerIdAndroid, InterstitialIdAndroid);
		}
    }

    #endregion

    #region Public Interface

    public void LoadInterstitial(bool showInterstitial=false)
    {
        // A request is sent only when none is pending and no loaded ad is waiting, so repeated
        // calls do not queue several interstitials.
        if (!isInterstitialLoading && !isInterstitialReady)
        {
            AdmobAd.Instance().LoadInterstitialAd(true);
            isInterstitialLoading = true;
        }

        // ShowInterstitial either shows at once or leaves a flag for OnReceiveAdInterstitial; for
        // example, Init(false, true) on a fresh start sends the request, finds nothing ready and
        // sets showIfInterstitialReady.
        if (showInterstitial)
        {
            ShowInterstitial();
        }
    }

    public void ShowInterstitial() 
    {
        if (isInterstitialReady) {

            AdmobAd.Instance().ShowInterstitialAd();

        } else {

            showIfInterstitialReady = true;
        }
    }

    public void LoadBanner(bool showBanner = false) 
    {
        if (!isBannerLoading && !isBannerReady) 
        {
            // The three branches make the same call; the check only limits requests to Android,
            // iOS and Windows Phone 8.
            if (Application.platform == RuntimePlatform.Android)
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);
            else if (Application.platform == RuntimePlatform.WP8Player)
                AdmobAd.Instance().LoadBannerAd(BannerAdType, BannerAdPosition, true);

            isBannerLoading = true;
        }

        if (showBanner)
            ShowBanner();
	}

    public void ShowBanner() 
    {
        if (isBannerReady) {

            AdmobAd.Instance().ShowBannerAd();

        } else {

            showIfBannerReady = true;
        }
    }

    /// <summary>
    /// Clearing the pending show means a banner that arrives after this call is kept ready but not
    /// displayed.
    /// </summary>
    public void HideBanner()
    {
        // Visibility is cleared at once instead of waiting for OnAdHidden.
        isBannerVisible = false;
        showIfBannerReady = false;

		AdmobAd.Instance().HideBannerAd();
	}

    public void RefreshBanner()
    {
        AdmobAd.Instance().RefreshBannerAd();
    }

    public void DestroyBanner()
    {
        // Clearing readiness lets the next LoadBanner request a new banner.
        isBannerReady = false;
        AdmobAd.Instance().DestroyBannerAd();
    }

    public void DisableAllAds() 
    {
		// The value is stored, so Init in later sessions skips InitAdMob and both loads.
		AdmobAd.Instance().DisableAd();

        isAdvertsDisabled = true;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
	}

    public void EnableAllAds() 
    {
		// Stores the enabled state but starts no load; ads are fetched again only through a later
		// Init or Load call.
		AdmobAd.Instance().EnableAd();

        isAdvertsDisabled = false;
        PlayerPrefs.SetInt("AdmobDisabled", _isAdvertsDisabled);
    }

    #endregion

    #region Ad callbacks

    private void OnReceiveAd() 
    {
        if (debug)
            print(GetType() + " - OnReceiveAd() Fired.");

        // While this banner is ready LoadBanner requests no other; DestroyBanner clears it.
        isBannerReady = true;
        isBannerLoading = false;

        // Show Ad immediately if flag is set
        if (showIfBannerReady) {

            // isBannerReady is already true, so ShowBanner takes its show branch; the flag is
            // cleared afterwards so the next banner is not shown automatically.
            ShowBanner();
            showIfBannerReady = false;
        }
    }

    private void OnFailedToReceiveAd(string error) 
    {
        if (debug)
            print(GetType() + " - OnFailedToReceiveAd() Fired. Error: " + error);

        // Clearing loading before the retry lets the delayed LoadBanner send a new request.
        isBannerLoading = false;

        // Retries after a pause while ads are enabled, keeping any pending show request.
        if (!isAdvertsDisabled)
            StartCoroutine(RetryLoad(() => LoadBanner(showIfBannerReady)));
    }

    private void OnAdShown()
    {
        if (debug)
            print(GetType() + " - OnAdShown() Fired.");

        // Visibility follows the agent's events rather than the Show and Hide calls.
        isBannerVisible = true;
    }

    private void OnAdHidden()
    {
        if (debug)
            print(GetType() + " - OnAdHidden() Fired.");

        isBannerVisible = false;
    }

    private void OnLeaveApplication()
    {
        if (debug)
            print(GetType() + " - OnLeaveApplication() Fired.");

        // Each banner click that leaves the app is logged as an analytics event.
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Banner clicked", string.Empty, 0);
    }

    private void OnReceiveAdInterstitial() 
    {
        if (debug)
            print(GetType() + " - OnReceiveAdInterstitial() Fired.");

        // Ready stays true until the ad is presented, which keeps LoadInterstitial from sending
        // further requests.
        isInterstitialReady = true;
        isInterstitialLoading = false;

        // Show Interstitial immediately if flag is set
        if (showIfInterstitialReady) {

            // Ready was set first, so ShowInterstitial shows the ad instead of setting the flag
            // again.
            ShowInterstitial();
            showIfInterstitialReady = false;
        }
    }

    private void OnFailedToReceiveAdInterstitial(string error) 
    {
        if (debug)
            print(GetType() + " - OnFailedToReceiveAdInterstitial() Fired. Error: " + error);

		isInterstitialLoading = false;
		// Retries after a pause, like the banner path, unless ads were turned off meanwhile.
		StartCoroutine(RetryLoad(() => LoadInterstitial(showIfInterstitialReady)));
    }

    /// <summary>
    /// Waits before a failed load is sent again, so a missing network does not loop requests.
    /// </summary>
    IEnumerator RetryLoad(System.Action load)
    {
        // WaitForSeconds counts scaled time, so the pause does not elapse while Time.timeScale is
        // 0; ads are checked after the wait, so disabling them during the pause cancels the retry.
        yield return new WaitForSeconds(10F);
        if (!isAdvertsDisabled)
            load();
    }

    private void OnPresentScreenInterstitial() 
    {
        if (debug)
            print(GetType() + " - OnPresentScreenInterstitial() Fired.");

        // Mutes every enabled AudioSource and freezes game time while the full-screen ad covers
        // the game; OnDismissScreenInterstitial undoes both.
        mutedAudios = GameObject.FindObjectsOfType<AudioSource>().Where(aus => aus.enabled).ToArray();
        // Only sources enabled at this moment are recorded, so sources the game had switched off
        // stay off after the ad.
        foreach (AudioSource aus in mutedAudios) {

            aus.enabled = false;
        }

        Time.timeScale = 0.0F;

        // The shown ad is used up; clearing ready lets LoadInterstitial request the next one after
        // dismissal.
        isInterstitialReady = false;
        isInterstitialVisible = true;
    }

    private void OnDismissScreenInterstitial() 
    {
        if (debug)
            print(GetType() + " - OnDismissScreenInterstitial() Fired.");

        isInterstitialVisible = false;

        // Those of a scene unloaded meanwhile are gone.
        foreach (AudioSource aus in mutedAudios) {

            if (aus) aus.enabled = true;
        }

        // Sets the scale back to 1 regardless of the value in effect before the ad.
        Time.timeScale = 1.0F;

        // Ready and loading are both false here, so this sends the next request at once.
        LoadInterstitial();
    }

    private void OnLeaveApplicationInterstitial()
    {
        if (debug)
            print(GetType() + " - OnLeaveApplicationInterstitial() Fired.");

        // Each interstitial click that leaves the app is logged as an analytics event.
        GoogleAnalytics.Instance.LogEvent("AdMob Clicks", "Interstitial clicked", string.Empty, 0);
    }

    #endregion
}
