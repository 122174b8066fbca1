/*
 * Runs the game's ads and analytics from one object that survives scene loads. Start sets up the
 * mobile ads SDK, with a top banner, a medium rectangle and an interstitial, and Unity Ads, then
 * sets up Firebase Analytics. Each of these two setups sits in its own try block, so a failure in
 * one doesn't stop the other. Other scripts call the show and hide methods; every show method
 * except the rewarded one does nothing unless the PlayerPrefs key "Removeads" is 0. Rewarded Unity
 * ads report back through AdCallbackhandler, which grants a reward through the store or game
 * manager depending on the loaded scene.
 */
using UnityEngine;
using UnityEngine.Advertisements;

using GoogleMobileAds.Api;
using System;
using Firebase;
using Firebase.Analytics;

public class AdsManager : MonoBehaviour
{
    /// <summary>
    /// Gates only the Firebase and LogEvent messages; the ad handlers' print and Debug.Log calls
    /// always run.
    /// </summary>
    public bool isDebugLog = false;
    static AdsManager _instance = null;
    /// <summary>
    /// Returns the instance that Awake set. If read before any Awake has run, it searches the scene
    /// for an AdsManager and keeps that one across scene loads.
    /// </summary>
    public static AdsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<AdsManager>();
                DontDestroyOnLoad(_instance.gameObject);
            }
            return _instance;
        }
    }

    
    
    

    /// <summary>
    /// When Test_Ads is set, Start overwrites this with a fixed test id before initializing the
    /// SDK.
    /// </summary>
    public string Admob_app_Id = string.Empty;

    [SerializeField]
    private string AdmobBanner = string.Empty;

    [SerializeField]
    private string AdmobInterital = string.Empty;

    [SerializeField]
    private string AdmobRewardedVideo = string.Empty ;

    [SerializeField]
    private string UnityID = string.Empty;

    [SerializeField]
    private string HeyzapID = string.Empty ;

    [SerializeField]
    private string AdmobBannerRectangle = string.Empty ;


    /// <summary>
    /// When true, Start and each Initialize method replace the serialized ids with fixed test ids,
    /// and Unity Ads is initialized in test mode.
    /// </summary>
    public bool Test_Ads = true;
    BannerView bannerView;
    BannerView bannerViewMedium;

    InterstitialAd interstitial;
    

    RewardBasedVideoAd rewardBasedVideo;
    

    void Awake()
    {
        // Any value other than 1, including a missing key (read as 0), is reset to 0, so the show
        // methods' == 0 checks pass. For example, a stored 2 becomes 0, while 1 is kept.
        if (PlayerPrefs.GetInt("Removeads") != 1)
        {
            PlayerPrefs.SetInt("Removeads", 0);
            PlayerPrefs.Save();
        }
        

        // Reset on every launch; nothing in this class reads it back.
        PlayerPrefs.SetInt("admobclosed", 0);
        PlayerPrefs.Save();

        // The first instance keeps itself. Any later copy, such as one in a reloaded scene,
        // destroys its whole GameObject so only one manager handles ads.
        if (_instance == null)
        {
            _instance = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            if (this != _instance)
                Destroy(this.gameObject);
        }
    }



    /// <summary>
    /// Written from the Firebase continuation; it stays UnavailableOther until the dependency check
    /// finishes.
    /// </summary>
    private DependencyStatus dependencyStatus = DependencyStatus.UnavailableOther;
    // Use this for initialization
    public void Start()
    {
        if (Test_Ads)
        {
            Admob_app_Id = "ca-app-pub-3940256099942544~3347511713";
        }

        // MobileAds.Initialize must come before the ad objects are built. An exception at any step
        // skips the remaining steps in this block, leaving those fields null, but Firebase setup
        // below still runs.
        try
        {
            MobileAds.Initialize(Admob_app_Id);
            InitializeBanner();
            InitializeBannerMedium();
            InitializeAdmobInterstitial();
            InitializeUnityadd();
        }
        catch(Exception ex)
        {
            Debug.LogException(ex, this);
        }
       
            


        try
        {
            FireBaseInitilization();
        }
        catch(Exception ex)
        {

            if (isDebugLog)
            {
                Debug.Log("Exception Generated" + ex);
            }
        }
    }



    public void InitializeBanner()
    {
        if (Test_Ads)
        {
            AdmobBanner = "ca-app-pub-3940256099942544/6300978111";
        }

      
       
        // The banner is loaded and then hidden at once, so showBanner only has to make it visible.
        bannerView = new BannerView(AdmobBanner, AdSize.Banner, AdPosition.Top);

        AdRequest request = new AdRequest.Builder().Build();

        bannerView.LoadAd(request);
        bannerView.Hide();
    }



    public void InitializeBannerMedium()
    {
        if (Test_Ads)
        {
            AdmobBannerRectangle = "ca-app-pub-3940256099942544/6300978111";
        }

        // The offsets are in dp: screen pixels divided by the density (dpi / 160), truncated to
        // int. For a 1080x1920 screen at 480 dpi, x = 180 and y = 57 (57.6 truncated).
        bannerViewMedium = new BannerView(AdmobBannerRectangle, AdSize.MediumRectangle, (int)(Screen.width * 0.5f / (Screen.dpi / 160f)), (int)(Screen.height  * 0.09f / (Screen.dpi / 160f)));

        AdRequest request = new AdRequest.Builder().Build();

        bannerViewMedium.LoadAd(request);
        // Stays hidden until showBanner_Medium is called.
        bannerViewMedium.Hide();
    }


    /// <summary>
    /// If Start's try block stopped before InitializeBanner, bannerView is null; the exception from
    /// Show is logged instead of thrown.
    /// </summary>
    public void showBanner()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            try
            {
                bannerView.Show();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex, this);
            }
        }
    }

    /// <summary>
    /// Doesn't check Removeads, so a banner shown before ads were removed can still be hidden.
    /// </summary>
    public void hideBanner()
    {
        try
        {
            bannerView.Hide();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex, this);
        }
    }



    public void showBanner_Medium()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            try
            {
                bannerViewMedium.Show();
            }
            catch (Exception ex)
            {
                Debug.LogException(ex, this);
            }
        }
    }

    public void hideBanner_Medium()
    {
        try
        {
            bannerViewMedium.Hide();
        }
        catch (Exception ex)
        {
            Debug.LogException(ex, this);
        }
    }

    public void InitializeAdmobInterstitial()
    {
        if (Test_Ads)
        {
            AdmobInterital = "ca-app-pub-3940256099942544/1033173712";
        }

        // Every call builds a new InterstitialAd, destroying the previous one. Failed loads and
        // closes call this again, so a fresh ad is always requested.
        if (interstitial != null)
            interstitial.Destroy();
        interstitial = new InterstitialAd(AdmobInterital);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleOnAdLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleOnAdOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleOnAdClosed;
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }
    public void HandleOnAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received");


    }

    public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);
        // Each failure starts a new request at once, with no delay or limit on attempts.
        InitializeAdmobInterstitial();
    }

    public void HandleOnAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    public void HandleOnAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");



        // Requests the next ad right after a close, so a later ShowInterstitial can find one
        // loaded.
        InitializeAdmobInterstitial();
    }

    public void HandleOnAdLeavingApplication(object sender, EventArgs args)
    {
        print("HandleAdLeavingApplication event received");
    }


    public void ShowInterstitial()
    {
        try
        {


            // When no ad has loaded yet, the call does nothing; it doesn't wait or queue.
            if (PlayerPrefs.GetInt("Removeads") == 0 && interstitial.IsLoaded())
            {
                interstitial.Show();
            }
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex, this);
        }
    }

    public void HideAdmobInterstitial()
    {
        try
        {
            // No new ad is requested here, so ShowInterstitial shows nothing until
            // InitializeAdmobInterstitial runs again.
            interstitial.Destroy();
        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex, this);
        }
    }


    /// <summary>
    /// The FB_ methods only set flags in PlayerPrefs and save them; nothing in this class reads
    /// these keys.
    /// </summary>
    public void FB_ShowBanner()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("LoadfbBanner", 1);
            PlayerPrefs.Save();

        }
    }

    public void FB_HideBanner()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("DestroyefbBanner", 1);
            PlayerPrefs.Save();
        }
    }


    public void FB_ShowBanner_Rectangle()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("LoadfbBannerMedium", 1);
            PlayerPrefs.Save();
        }
    }

    public void FB_HideBanner_Rectangle()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("DestroyefbBanner", 1);
            PlayerPrefs.Save();


        }
    }


    public void FB_showIntertial()
    {

        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("FB_Inter", 1);
            PlayerPrefs.Save();


        }
    }

    public void FB_HideIntertial()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {
            PlayerPrefs.SetInt("FB_InterDestroye", 1);
            PlayerPrefs.Save();
        }
    }

    public void InitializeUnityadd()
    {
        // Unity Ads is set up only on supported platforms; the second argument turns on test mode,
        // following Test_Ads.
        if (Advertisement.isSupported)
        {
            Advertisement.Initialize(UnityID, Test_Ads);
        }
    }



    public void ShowUnityAd()
    {
        if (PlayerPrefs.GetInt("Removeads") == 0)
        {

            {
                try
                {


                    // The empty id is turned into null, so IsReady and Show use the default
                    // placement.
                    string myPlacementId = string.Empty;
                    if (string.Equals(myPlacementId, string.Empty))
                    {
                        myPlacementId = null;
                    }


                    var options = new ShowOptions { resultCallback = AdCallbackhandler };

                    // When the ad isn't ready, nothing is shown and AdCallbackhandler is never
                    // called.
                    if (Advertisement.IsReady(myPlacementId))
                    {
                        Advertisement.Show(myPlacementId, options);
                    }



                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex, this);
                }
            }
        }
    }





    /// <summary>
    /// Plays the default Unity ad when ready, otherwise falls back to ShowInterstitial, which makes
    /// its own Removeads and IsLoaded checks.
    /// </summary>
    public void ShowUnityAdAndadmobIntertial()
    {



        if (PlayerPrefs.GetInt("Removeads") == 0)
        {

            {
                try
                {
                    string myPlacementId = string.Empty;
                    if (string.Equals(myPlacementId, string.Empty))
                    {
                        myPlacementId = null;
                    }

                    if (Advertisement.IsReady(myPlacementId))
                    {

                        // Shown without ShowOptions, so no result callback runs and no reward is
                        // granted.
                        Advertisement.Show();

                    }
                    else
                    {
                        ShowInterstitial();

                    }


                }
                catch (System.Exception ex)
                {
                    Debug.LogException(ex, this);
                }
            }
        }
    }




    /// <summary>
    /// Has no Removeads check, so rewarded ads still play after ads are removed. When the placement
    /// isn't ready, reward_failed runs straight away.
    /// </summary>
    public void ShowUnityAd_Rewarded()
    {
        try
        {
            string myPlacementId = "rewardedVideo";
            // The id is the non-empty "rewardedVideo", so this branch is skipped and that
            // placement is used.
            if (string.Equals(myPlacementId, string.Empty))
            {
                myPlacementId = null;
            }


            var options = new ShowOptions { resultCallback = AdCallbackhandler };

            if (Advertisement.IsReady(myPlacementId))
            {
                Advertisement.Show(myPlacementId, options);

            }
            else
            {
                reward_failed();
            }

        }
        catch (System.Exception ex)
        {
            Debug.LogException(ex, this);
        }
    }

    /// <summary>
    /// Finished grants the reward, Failed goes to reward_failed, and Skipped grants nothing.
    /// </summary>
    void AdCallbackhandler(ShowResult result)
    {


        switch (result)
        {

            case ShowResult.Finished:
                Debug.Log("Ad Finished. Rewarding player...");
                reward_successful();

                break;
            case ShowResult.Skipped:
                Debug.Log("Ad skipped. Son, I am dissapointed in you");
                break;
            case ShowResult.Failed:
                Debug.Log("I swear this has never happened to me before");
                reward_failed();
                break;

        }
    }
    



 


    void reward_successful()
    {
        // The scene name picks the receiver: in "Store" the store manager grants the reward; in
        // any other scene the game manager grants a revive.
        if (Application.loadedLevelName == "Store")
        {
            Store_Manager.st_manager.grant_reward();
        }
        else
        {
            Game_Manager.instance.grant_revive_reward();

        }
    }

    void reward_failed()
    {

    }



    /// <summary>
    /// Saves the time scale, sets it to 0 while a Unity ad is showing, then restores it. The first
    /// yield gives the ad a frame to start before isShowing is checked. yield return null still
    /// resumes every frame at a time scale of 0, so the loop keeps polling.
    /// </summary>
    System.Collections.IEnumerator WaitForAd()
    {
        float currentTimeScale = Time.timeScale;
        Time.timeScale = 0f;

        yield return null;

        while (Advertisement.isShowing)
            yield return null;

        Time.timeScale = currentTimeScale;
    }





    public void RateUS()
    {

        // The store page address is built from the app's own bundle identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
    }


    public void ShareURL()
    {
        // Passes the product name and the same store page address as RateUS.
        SocialNetworks.ShareURL(Application.productName,
         "https://play.google.com/store/apps/details?id=" + Application.identifier
        );
    }

    private void FireBaseInitilization()
    {
        // One user id per install, made here on the main thread, where PlayerPrefs can be used.
        if (!PlayerPrefs.HasKey("user_id"))
        {
            PlayerPrefs.SetString("user_id", Guid.NewGuid().ToString());
            PlayerPrefs.Save();
        }
        // The id is read here and captured by the lambda, because the continuation may run off the
        // main thread.
        string user_id = PlayerPrefs.GetString("user_id");

        // Analytics is configured only when the dependency check reports Available. Otherwise the
        // only effect is an error log, and only when isDebugLog is set.
        FirebaseApp.CheckAndFixDependenciesAsync().ContinueWith(task =>
        {
            dependencyStatus = task.Result;
            if (dependencyStatus == Firebase.DependencyStatus.Available)
            {

                if (isDebugLog)
                {
                    Debug.Log("Enabling data collection.");
                }
                FirebaseAnalytics.SetAnalyticsCollectionEnabled(true);

                if (isDebugLog)
                {
                    Debug.Log("Set user properties.");
                }
                FirebaseAnalytics.SetUserProperty(
                              FirebaseAnalytics.UserPropertySignUpMethod,
                              "Google");
                FirebaseAnalytics.SetUserId(user_id);
                // A session counts only after 10 seconds of activity and ends after 30 minutes in
                // the background.
                FirebaseAnalytics.SetMinimumSessionDuration(new TimeSpan(0, 0, 10));
                FirebaseAnalytics.SetSessionTimeoutDuration(new TimeSpan(0, 30, 0));
            }
            else
            {
                if (isDebugLog)
                {
                    Debug.LogError(
                      "Could not resolve all Firebase dependencies: " + dependencyStatus);
                }
            }
        });
    }


    /// <summary>
    /// Any exception from logging is caught, and it is printed only when isDebugLog is set, so a
    /// failed event never reaches the caller.
    /// </summary>
    public void LogEvent(string name)
    {
        try
        {
            FirebaseAnalytics.LogEvent(name);
            if (isDebugLog)
            {
                Debug.Log("Logging an Event: " + name);
            }
        }
        catch(Exception ex)
        {
            if (isDebugLog)
            {
                Debug.Log("Exception Generated" + ex);
            }
        }
    }
    
    }
