/*
 * Runs one level's play cycle: it picks and activates the player car, starts the countdown, and
 * polls current_Status each frame to move between the play, pause, revive, complete and failed
 * screens. Awake chooses the car, and Start resets the shared statics and schedules
 * find_player_car at 0.1 s; that method schedules remove_comp 2.4 s later, which captures the
 * Timer's start values and starts counting. Update turns Game_Complete or Game_Failed into Halt so
 * its branch runs once, shows the matching dialogue and freezes time shortly after. Banner,
 * interstitial and rewarded ads go through AdsManager at each screen change.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
public class Game_Manager : MonoBehaviour {

    /// <summary>
    /// Set in OnEnable so Timer and the other scripts reach the active manager through it.
    /// </summary>
    public static Game_Manager instance;

    public enum GameStatus {Game_Play, Game_Pause, Game_Failed, Game_Complete, Game_Revive, Halt}
    public static bool isPause;
    public GameStatus current_Status;
    /// <summary>
    /// Name of the level object that Level_Screen reactivates after a completion; it is emptied on
    /// each Start and reset.
    /// </summary>
    public static string next_level=string.Empty;
    public static bool isLevelShow;
    /// <summary>
    /// Set by level_completed, read by Level_Screen.level_selected and cleared by
    /// Level_Screen.Load_level.
    /// </summary>
    public static bool isLoadingADShow;


    public  GameObject gamePlayDialogue,pauseDialogue,completeDialogue,failedDialogue,respawnDialogue, respawn_Button, watchVideo_Button,button_bg_image;
   public Image control_switch_Button;
    public Sprite[] control_switch_sprites;
    public GameObject loading_panel;
    public static int score;
    /// <summary>
    /// Steering mode counter for switch_control; because it starts at 1, the first press selects
    /// accelerometer steering (2).
    /// </summary>
    int vehicle_control_number = 1;
   [HideInInspector] public GameObject current_car;
    public GameObject[] all_vehicles;

    [HideInInspector]
  public  int reset_chance=1;
   [HideInInspector] public bool isTimeBased;
   [HideInInspector] public bool isCount_Down;
   /// <summary>
   /// Blocks repeat calls to respawn_vehicle until isRespawnDelay sets it back to true.
   /// </summary>
   [HideInInspector] public bool isRespawn=true;
    /// <summary>
    /// Countdown values captured in remove_comp and restored by reset_time on a reset or revive.
    /// </summary>
    float start_min, start_Sec;
    public string menuLevelName = "menu";
    public Text loading_text;
    bool once;
    public GameObject RateUs;
    public GameObject[] RateUs_star;
    public GameObject RateUs_star_text;
    private void OnEnable()
    {
        instance = this;
        Screen.sleepTimeout=SleepTimeout.NeverSleep;
    }
    
    // Use this for initialization
	void Awake()
    {
        // The car is chosen in Awake so that current_car is set before Start schedules
        // find_player_car.
        enable_car();
        current_Status = GameStatus.Game_Play;
    }
    void Start()
    {
        // Time goes back to 1 because the Invoke delays below run on scaled time and would never
        // fire at 0.
        Time.timeScale = 1;
        isTimeBased = true;
        isPause = false;
        isLevelShow = false;
        isLoadingADShow = false;
        next_level = string.Empty;
        gamePlayDialogue.SetActive(false);
        pauseDialogue.SetActive(false);
        completeDialogue.SetActive(false);
        failedDialogue.SetActive(false);
        once = false;
        // Reads "scores" only when a score has been saved.
        if (PlayerPrefs.HasKey("scores"))
            score = PlayerPrefs.GetInt("scores");
        // find_player_car then schedules remove_comp, so the countdown starts about 2.5 s after
        // Start.
        Invoke("find_player_car",0.1f);
        hide_LargeBanner();
        AdsManager.Instance.showBanner();
        AdsManager.Instance.hideBanner_Medium();
    }

    public void RateUsRating(int rate)
    {
        // Clears every star, then lights the first rate of them, so a rate of 3 shows stars 0 to
        // 2; only a rate of 4 or 5 opens the store page for this app's identifier.
        for(int a=0; a< RateUs_star.Length;a++)
        {
            RateUs_star[a].SetActive(false);
        }
        for (int a = 0; a < rate; a++)
        {
            RateUs_star[a].SetActive(true);
        }
        RateUs_star_text.SetActive(true);
        if(rate==4|| rate == 5)
        {
            try
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            }
            catch (System.Exception e)
            {
                Debug.LogException(e, this);
            }
        }
    }

    public void ClearDialogbox()
    {
        RateUs.SetActive(false);
    }

    /// <summary>
    /// Puts the level back to its opening state without reloading: the statics and dialogues are
    /// reset, the spawn point goes back to StartCheckPoint, the free respawn is restored, the car
    /// is moved there and the countdown is reset to the captured start values.
    /// </summary>
    public void reset_all()
    {
        Time.timeScale = 1;
        isPause = false;
        isLevelShow = false;
        isLoadingADShow = false;
        next_level = string.Empty;
        gamePlayDialogue.SetActive(true);
        pauseDialogue.SetActive(false);
        completeDialogue.SetActive(false);
        failedDialogue.SetActive(false);
        respawnDialogue.SetActive(false);
        current_car.GetComponent<RCCCarControllerV2>().spawn_point = GameObject.Find("StartCheckPoint").transform;
        reset_chance = 1;
        current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint();
        // Starts the window of about 50 yields before respawn_vehicle accepts another call.
        StartCoroutine("isRespawnDelay");
        reset_time();
        current_Status = GameStatus.Game_Play;
        hide_LargeBanner();
    }

    void reset_time()
    {
        if (isTimeBased)
        {
            // Restores the minutes and seconds that remove_comp captured and restarts the
            // countdown.
            Timer.timer_instance.minutes = start_min;
            Timer.timer_instance.seconds = start_Sec;
            isCount_Down = true;
        }
    }
    void enable_car()
    {
        // A null entry in the selected vehicle slot falls back to the object tagged Player.
        if (all_vehicles[Store_Manager.current_vehicle_no])
            current_car = all_vehicles[Store_Manager.current_vehicle_no];
        else
            current_car = GameObject.FindGameObjectWithTag("Player");
    }
    void find_player_car()
    {
        current_car.SetActive(true);
        // The Animator is destroyed 2.4 s after activation, and the timer starts counting down and
        // the HUD shows at that point.
        Invoke("remove_comp", 2.4f);
        current_car.GetComponent<RCCCarControllerV2>().spawn_point = GameObject.Find("StartCheckPoint").transform;
    }
    void remove_comp()
    {
        if (isTimeBased)
        {
            // The Timer's starting values are captured here, when counting begins, so that
            // reset_time can restore them later.
            start_min = Timer.timer_instance.minutes;
            start_Sec = Timer.timer_instance.seconds;
            isCount_Down = true;
        }
        gameplaygui();
        Destroy(current_car.GetComponent<Animator>());
    }
    private void popUpAd_pause()
    {
        AdsManager.Instance.ShowUnityAdAndadmobIntertial();
    }
    private void popUpAd_failed()
    {
        AdsManager.Instance.ShowUnityAdAndadmobIntertial();
    }
    private void popUpAd_complete() {
        AdsManager.Instance.ShowInterstitial();
    }
    void Hide_smallBanner()
    {
        AdsManager.Instance.hideBanner();
    }
    void show_LargeBanner()
    {
        AdsManager.Instance.showBanner_Medium();
    }
    void hide_LargeBanner()
    {
        AdsManager.Instance.hideBanner_Medium();
    }
    /// <summary>
    /// Called by name through Invoke and cancelled by name in the resume, menu and restart
    /// handlers; time_scale does the same job for the complete and failed screens.
    /// </summary>
    void TimeScale()
    {
        Time.timeScale = 0;
    }
    void gameplaygui()
    {


        gamePlayDialogue.SetActive(true);
        

    }
    /// <summary>
    /// Becomes true once the HUD has been shown because of the GuiShow preference, which stops the
    /// per-frame PlayerPrefs lookup.
    /// </summary>
    bool GuiEnable;
    // Update is called once per frame
    void Update()
    {
        if(!GuiEnable)
        if(PlayerPrefs.GetInt("GuiShow")==1)
        {
            gamePlayDialogue.SetActive(true);
            GuiEnable = true;
        }
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape toggles pause only during play or pause. On the respawn dialogue it declines
            // the revive and sets Game_Failed, which the failed branch further down this same
            // Update then handles.
            if ((current_Status == GameStatus.Game_Play) || (current_Status == GameStatus.Game_Pause))
            {
                isPause = !isPause;
                if (isPause)
                {
                    isCount_Down = false;
                    current_Status = GameStatus.Game_Pause;
                    pauseDialogue.SetActive(true);
                    gamePlayDialogue.SetActive(false);
                    completeDialogue.SetActive(false);
                    failedDialogue.SetActive(false);
                    // The sound key is stored as 0 while the pause, complete or failed screen is
                    // up and as 1 on resume.
                    PlayerPrefs.SetInt("sound", 0);
                    PlayerPrefs.Save();
                    // The ad is requested at 0.1 s and time is frozen at 0.2 s; because Invoke
                    // runs on scaled time, the freeze must come last or the ad call would never
                    // fire.
                    Invoke("popUpAd_pause", 0.1f);
                    Invoke("TimeScale", 0.2f);
                    show_LargeBanner();
                    PlaySound.instance.PlayButtonSound();
                }
                else
                {
                    isCount_Down = true;
                    current_Status = GameStatus.Game_Play;
                    GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
                    PlayerPrefs.SetInt("sound", 1);
                    PlayerPrefs.Save();
                    // Cancels a freeze still pending from a pause made less than 0.2 s earlier,
                    // which would otherwise stop time right after resuming.
                    CancelInvoke("TimeScale");
                    Time.timeScale = 1;
                    pauseDialogue.SetActive(false);
                    gamePlayDialogue.SetActive(true);
                    completeDialogue.SetActive(false);
                    failedDialogue.SetActive(false);
                    hide_LargeBanner();
                    PlaySound.instance.PlayButtonSound();
                }
            }
            else if (respawnDialogue.activeInHierarchy)
            {
                respawnDialogue.SetActive(false);
                current_Status = GameStatus.Game_Failed;
                PlaySound.instance.PlayButtonSound();
            }
        }


        // Setting Halt below keeps the next frame from entering this branch again.
        if (current_Status == GameStatus.Game_Complete)
        {
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
            isCount_Down = false;
            // At half speed the 0.1 s and 0.2 s Invokes fire after about 0.2 and 0.4 real seconds,
            // so the ad comes first and then time_scale stops the game.
            Time.timeScale = 0.5f;
            current_Status = GameStatus.Halt;
            level_completed();
            level_reward();
            Invoke("popUpAd_complete", 0.1f);
            show_LargeBanner();
            Invoke("time_scale", 0.2f);
            AdsManager.Instance.LogEvent("levels_clear");
        }
        else if (current_Status == GameStatus.Game_Failed)
        {
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
            isCount_Down = false;
            Time.timeScale = 0.5f;
            current_Status = GameStatus.Halt;
            gamePlayDialogue.SetActive(false);
            Invoke("popUpAd_failed", 0.1f);
            failedDialogue.SetActive(true);
            show_LargeBanner();
            Invoke("time_scale", 0.2f);
            AdsManager.Instance.LogEvent("levels_Faild");
        }
        boost_counter();
    }
    void time_scale()
    {
        Time.timeScale = 0;
    }
    IEnumerator countScore()
    {
        yield return new WaitForSeconds(0.5f);

        PlayerPrefs.SetInt("scores", score);
    }
    void level_completed()
    {
        // Read by Level_Screen.level_selected and cleared by Level_Screen.Load_level.
        isLoadingADShow = true;
        if(data_utility.instance!=null)
        data_utility.instance.Unlock_Nextlevel(SceneManager.GetActiveScene().name);
        gamePlayDialogue.SetActive(false);
        completeDialogue.SetActive(true);

        // A missing key reads as 0, so the rating dialogue appears on the first completion and on
        // every third one after it (counts 0, 3, 6 and so on).
        if (PlayerPrefs.GetInt("GameCompleteInAppDialogbox") % 3 == 0)
        {
            RateUs.SetActive(true);
        }
        PlayerPrefs.SetInt("GameCompleteInAppDialogbox", PlayerPrefs.GetInt("GameCompleteInAppDialogbox") + 1);
        PlayerPrefs.Save();
    }

    void level_reward()
    {
        // Cash reward by scene name. A scene not listed adds nothing, but the data is still saved
        // and load_file is still called.
        switch (SceneManager.GetActiveScene().name)
        {
            case "Level1":
                data_utility.instance.total_cash += 5000;
                break;
            case "Level2":
                data_utility.instance.total_cash += 7000;
                break;
            case "Level3":
                data_utility.instance.total_cash += 10000;
                break;
            case "Level4":
                data_utility.instance.total_cash += 15000;
                break;
            case "Level5":
                data_utility.instance.total_cash += 20000;
                break;
            case "Level6":
                data_utility.instance.total_cash += 30000;
                break;
            case "Level7":
                data_utility.instance.total_cash += 50000;
                break;
            case "Level8":
                data_utility.instance.total_cash += 70000;
                break;
            case "Level9":
                data_utility.instance.total_cash += 100000;
                break;
            case "Level10":
                data_utility.instance.total_cash += 120000;
                break;
            case "Level11":
                data_utility.instance.total_cash += 150000;
                break;
            case "Level12":
                data_utility.instance.total_cash += 200000;
                break;
        }
        data_utility.instance.save_data();
        data_utility.instance.load_file();
    }
    public void onPauseClick()
    {
        // The status and countdown change on every click, but the pause screen, ad and freeze run
        // only when the toggle lands on paused.
        current_Status = GameStatus.Game_Pause;
        isCount_Down = false;
        isPause = !isPause;
        if (isPause)
        {
            pauseDialogue.SetActive(true);
            gamePlayDialogue.SetActive(false);
            completeDialogue.SetActive(false);
            failedDialogue.SetActive(false);
            PlayerPrefs.SetInt("sound", 0);
            PlayerPrefs.Save();
            Invoke("popUpAd_pause", 0.1f);
            Invoke("TimeScale", 0.2f);
            show_LargeBanner();
            AdsManager.Instance.LogEvent("Pause_menu");
        }
        PlaySound.instance.PlayButtonSound();
    }
    public void onResumeClick()
    {
        hide_LargeBanner();
        isCount_Down = true;
        current_Status = GameStatus.Game_Play;
        GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioListener>().enabled = true;
        PlayerPrefs.SetInt("sound", 1);
        PlayerPrefs.Save();
        // Cancels a freeze still pending from onPauseClick so that time stays at 1 after resuming.
        CancelInvoke("TimeScale");
        Time.timeScale = 1;
        isPause = false;
        pauseDialogue.SetActive(false);
        gamePlayDialogue.SetActive(true);
        completeDialogue.SetActive(false);
        failedDialogue.SetActive(false);
        PlaySound.instance.PlayButtonSound();
    }
    public void onMenuClick()
    {
        hide_LargeBanner();
        CancelInvoke("TimeScale");
        CancelInvoke("time_scale");
        Time.timeScale = 1;
        isLevelShow = true;
        if (loading_panel)
            loading_panel.SetActive(true);
        // The 3 s delay keeps the loading panel visible; timeScale is set back to 1 first, and a
        // pending freeze from the pause, complete or failed screen is cancelled, or Invoke would
        // never fire.
        Invoke("start_loading", 3);
        Hide_smallBanner();
        PlaySound.instance.PlayButtonSound();
    }
    void start_loading()
    {
        
        SceneManager.LoadScene(menuLevelName);
    }
    public void onNextClick()
    {
        hide_LargeBanner();
        CancelInvoke("TimeScale");
        CancelInvoke("time_scale");
        Time.timeScale = 1;
        isLevelShow = true;
        if (loading_panel)
            loading_panel.SetActive(true);
        // This is the same sequence as onMenuClick, so it also loads menuLevelName after 3 s.
        Invoke("start_loading", 3);
        Hide_smallBanner();
        PlaySound.instance.PlayButtonSound();
    }
    public void onRestartClick()
    {
        hide_LargeBanner();
        CancelInvoke("TimeScale");
        Time.timeScale = 1;
        // reset_all works on the current objects before LoadScene reloads the scene, and the load
        // takes effect at the end of the frame.
        reset_all();
        PlaySound.instance.PlayButtonSound();
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    public void fbShare()
    {
        Application.OpenURL("");
    }
    public void respawn_vehicle()
    {
        if (isRespawn)
        {
            // Halt keeps Update's outcome branches and the Escape pause toggle out while the
            // choice is on screen.
            isRespawn = false;
            isCount_Down = false;
            current_Status = GameStatus.Halt;
            // A reset_chance of 1 offers the free respawn, 0 offers only the video revive, and any
            // other value goes straight to failure.
            switch (reset_chance)
            {
                case 0:
                    Respawn_dialogue(true);
                    respawn_Button.SetActive(false);
                    watchVideo_Button.SetActive(true);
                    break;
                case 1:
                    Respawn_dialogue(true);
                    respawn_Button.SetActive(true);
                    watchVideo_Button.SetActive(false);
                    break;
                default:
                    Respawn_dialogue(false);
                    break;
            }
        }
    }
    IEnumerator isRespawnDelay()
    {
        // Adds 0.5 per yield up to 25, so isRespawn comes back after about 50 yields.
        float i = 0;
        while(i<25)
        {
            i += 0.5f;
            yield return new WaitForSeconds(0);
        }
       isRespawn = true;
    }
    public void switch_control()
    {
        // The cycle runs 2 (accelerometer), 3 (steering wheel, with the counter reset to 0), then
        // 1 (buttons) and repeats; sprites 1, 2 and 0 match these modes.
        vehicle_control_number += 1;
        switch (vehicle_control_number)
        {
            case 1:
                current_car.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                current_car.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                control_switch_Button.sprite = control_switch_sprites[0];
                 button_bg_image.SetActive(true);
                break;
            case 2:
                current_car.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = true;
                current_car.GetComponent<RCCCarControllerV2>().steeringWheelControl = false;
                control_switch_Button.sprite = control_switch_sprites[1];
                button_bg_image.SetActive(false);
                break;
            case 3:
                current_car.GetComponent<RCCCarControllerV2>().useAccelerometerForSteer = false;
                current_car.GetComponent<RCCCarControllerV2>().steeringWheelControl = true;
                vehicle_control_number = 0;
                control_switch_Button.sprite = control_switch_sprites[2];
                button_bg_image.SetActive(false);
                break;
        }
    }
    public void switch_Camera()
    {
        current_car.GetComponent<RCCCarCameraConfig>().switch_current_camera();
    }
    public void Respawn_dialogue(bool status)
    {
        // Stops isRespawnDelay and any loading text animation running on this component.
        StopAllCoroutines();
        if (status)
        {
            current_Status = GameStatus.Game_Revive;
            gamePlayDialogue.SetActive(false);
        }
        else
        {
            // Declining the revive or having no chance left sets Game_Failed, so the next Update
            // shows the failed screen.
            current_Status = GameStatus.Game_Failed;
            StopAllCoroutines();
            set_loading_text(loading_text, string.Empty);
        }
        respawnDialogue.SetActive(status);
    }
    public void watch_videoTo_Revice()
    {
        // Clears any earlier animation and delay before starting new ones, then asks for the
        // rewarded ad.
        StopAllCoroutines();
        set_loading_text(loading_text,string.Empty);
        StartCoroutine("loadingVideo_text");
        StartCoroutine("isRespawnDelay");
        AdsManager.Instance.ShowUnityAd_Rewarded();
        
    }
    public void grant_revive_reward()
    {
        // Moves the car to its current spawn point and resumes play; unlike Revive_chance, it
        // leaves reset_chance unchanged.
        current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint();
        respawnDialogue.SetActive(false);
        gamePlayDialogue.SetActive(true);
        reset_time();
        current_Status = GameStatus.Game_Play;
    }
    public void Revive_chance()
    {
        // Uses up the free respawn, so the next call to respawn_vehicle offers only the video.
        reset_chance = 0;
        StartCoroutine("isRespawnDelay");
        current_car.GetComponent<RCCCarControllerV2>().resetCar_at_CheckPoint();
        respawnDialogue.SetActive(false);
        gamePlayDialogue.SetActive(true);
        reset_time();
        current_Status = GameStatus.Game_Play;
    }
   
   
   
    void boost_counter()
    {
    }
    void boost_fill_amount()
    {
    }
    IEnumerator loadingVideo_text()
    {
        float i = 0;
        // Advances one step per yield: the dots cycle every 3 steps from step 1 to step 34, the
        // failure text shows at step 37 and is cleared at step 50, and the loop ends after step
        // 51.
        while (i <= 50)
        {
            i += 1f;
            if (i == 1)
            {
                set_loading_text(loading_text, "Loading");
            }
            else if (i == 4)
            {
                set_loading_text(loading_text, "Loading.");
            }
            else if (i == 7)
            {
                set_loading_text(loading_text, "Loading..");
            }
            else if (i == 10)
            {
                set_loading_text(loading_text, "Loading...");
            }
            else if (i == 13)
            {
                set_loading_text(loading_text, "Loading");
            }
            else if (i == 16)
            {
                set_loading_text(loading_text, "Loading.");
            }
            else if (i == 19)
            {
                set_loading_text(loading_text, "Loading..");
            }
            else if (i == 22)
            {
                set_loading_text(loading_text, "Loading...");
            }
            else if (i == 25)
            {
                set_loading_text(loading_text, "Loading");
            }
            else if (i == 28)
            {
                set_loading_text(loading_text, "Loading.");
            }
            else if (i == 31)
            {
                set_loading_text(loading_text, "Loading..");
            }
            else if (i == 34)
            {
                set_loading_text(loading_text, "Loading...");
            }
            else if (i == 37)
            {
                set_loading_text(loading_text, "Video Not Found!");
            }
            else if (i == 50)
            {
                set_loading_text(loading_text, string.Empty);
            }
            yield return new WaitForSeconds(0f);
        }
        // This also halts every other coroutine on this component, such as isRespawnDelay.
        StopAllCoroutines();
    }
    void set_loading_text(Text tex, string st)
    {
        if (tex.gameObject.activeInHierarchy)
            tex.text = st;
    }
}
