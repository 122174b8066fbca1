/*
 * Runs the main menu scene. On start it restores the sound, music and quality controls from
 * data_utility, picks one opening panel from saved PlayerPrefs keys and static flags, and shows
 * banner ads. The menu, levels, settings and quit panels open and close by playing their legacy
 * Animation clip forwards or backwards, and each later step is scheduled with a name-based Invoke
 * timed to the clip length. The shared isClickable flag starts false, and many handlers return
 * early while it is false, so clicks during the first second and during transitions are ignored.
 * Escape switches between the open panel and the quit dialogue, and isEscape tracks which
 * direction the next press takes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Menu_Manager : MonoBehaviour {

    /// <summary>
    /// Start reads this flag and clears it, so one request to open the levels panel is used only
    /// once.
    /// </summary>
    public static bool isLevelSelection = false;
    /// <summary>
    /// True after Escape has opened the quit path from the menu, so the next press closes the quit
    /// dialogue instead. The levels and settings branches and noButton set it back to false.
    /// </summary>
    private bool isEscape;
    public GameObject UnlockAllCars, UnlockAllLevels,ShareWithFrnd;
    public Text shareURL;
    public GameObject menu,quitDialogue,levelsDialogue,settingDialogue,settingBar,loading_panel;
    public GameObject soundOn, soundOff, musicOn, musicOff,car;
    public Dropdown quality_dropdown;
    /// <summary>
    /// Starts at 0 and changes only in Start and quality_Setting, so it holds the last quality
    /// index this script applied.
    /// </summary>
    private int current_quality_value;
    /// <summary>
    /// Starts false, and the Invoke at the end of Start sets it true after 1 second. Transitions
    /// clear it again for 1.9 seconds.
    /// </summary>
    private bool isClickable;
    public Text ShareScore;
    void Start () {
        // Invoke delays and legacy animations run on scaled time, so a timeScale left at 0 would
        // stop every scheduled panel change in this scene.
        Time.timeScale = 1;
        show_banner();
        AdsManager.Instance.showBanner();
        isEscape = false;
        // Only 1 and 0 are handled. Any other stored value leaves both music icons as the scene
        // set them, and the sound block below works the same way.
        if (data_utility.instance.music == 1)
        {
            musicOn.SetActive(true);
            musicOff.SetActive(false);
        }
        else if (data_utility.instance.music == 0)
        {
            musicOn.SetActive(false);
            musicOff.SetActive(true);
        }

        

        if (data_utility.instance.sound == 1)
        {
            soundOn.SetActive(true);
            soundOff.SetActive(false);
        }
        else if (data_utility.instance.sound == 0)
        {
            soundOn.SetActive(false);
            soundOff.SetActive(true);
        }
        // Only the first matching case runs, in this order: first launch, a pending share panel, a
        // level-selection request, and then the plain menu.
        if (!PlayerPrefs.HasKey("first"))
        {
            PlayerPrefs.SetInt("first", 1);
            levelsDialogue.SetActive(false);
            menu.SetActive(false);
            UnlockAllCars.SetActive(true);
        }
        else if(PlayerPrefs.GetInt("ShareWithFrnds") == 1)
        {
            PlayerPrefs.SetInt("ShareWithFrnds", 2);
            PlayerPrefs.Save();
            levelsDialogue.SetActive(false);
            menu.SetActive(false);
            UnlockAllCars.SetActive(false);
            ShareWithFrnd.SetActive(true);
            shareURL.text = "Total Share: " + PlayerPrefs.GetInt("SharedURL").ToString();
        }
        else if (Game_Manager.isLevelShow || isLevelSelection)
        {
            isLevelSelection = false;
            levelsDialogue.SetActive(true);
            menu.SetActive(false);
            UnlockAllCars.SetActive(false);
            ShareWithFrnd.SetActive(false);
            PlayerPrefs.SetInt("LevelSelectionCounter", PlayerPrefs.GetInt("LevelSelectionCounter") + 1);
            PlayerPrefs.Save();
            if (PlayerPrefs.GetInt("LevelSelectionCounter") % 3==0)
            {
                UnlockAllLevels.SetActive(true);
            }
            PlaySound.instance.PlayButtonSound();
            AdsManager.Instance.LogEvent("Level_menu");
        }
        else
        {
            menu.SetActive(true);
            levelsDialogue.SetActive(false);
            settingDialogue.SetActive(false);
            quitDialogue.SetActive(false);
            UnlockAllCars.SetActive(false);
            ShareWithFrnd.SetActive(false);
        }

        // The field is still 0 here, so the saved quality is applied and copied into the dropdown
        // only when the engine's current level is not 0.
        if (current_quality_value != QualitySettings.GetQualityLevel())
        {
            QualitySettings.SetQualityLevel(data_utility.instance.quality_value);
            current_quality_value = data_utility.instance.quality_value;
            quality_dropdown.value = current_quality_value;
        }

        Invoke("isClickable_setTrue", 1);

        // Stops the device screen from dimming or locking while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
    }
	void Update () {
	    // Escape is ignored while the loading panel is visible and while clicks are locked by a
	    // transition.
	    if (Input.GetKeyDown(KeyCode.Escape) && !loading_panel.activeInHierarchy && isClickable)
	    {
	        isEscape = !isEscape;
	        if (isEscape)
	        {
	            // From the levels panel, the levels clip plays in reverse, and the menu returns
	            // once that clip ends. isEscape is cleared because no quit dialogue was opened.
	            if (levelsDialogue.activeInHierarchy)
	            {
                    // The 1.9 second lock covers the reverse clip and the forward clip that
                    // follows, so a second press can't start overlapping transitions.
                    isClickable = false;
                    Invoke("isClickable_setTrue", 1.9f);
                    levels_animation(false);
	                Invoke("enable_menu",levelsDialogue.GetComponent<Animation>()["levels"].length);
                    isEscape = false;
	            }
	            else if (settingDialogue.activeInHierarchy)
	            {
	                // Settings close and the menu plays forward at the same time, with no delay,
	                // so clicks stay unlocked here.
	                setting_animation(false);
	                menu_animation(true);
	                menu.SetActive(true);
	                isEscape = false;
	            }
	            else
	            {
                    // From the menu, the promo panels are hidden and the menu plays in reverse.
                    // The quit dialogue opens after the menu clip length, and an interstitial ad
                    // is requested after 1.2 seconds.
                    UnlockAllCars.SetActive(false);
	                ShareWithFrnd.SetActive(false);
                    isClickable = false;
                    Invoke("isClickable_setTrue", 1.9f);
                    menu_animation(false);
	                Invoke("enable_quit",menu.GetComponent<Animation>()["menu"].length);
                    Invoke("quit_ad",1.2f);
	            }
	            PlaySound.instance.PlayButtonSound();
	        }
	        else
	        {
                isClickable = false;
                Invoke("isClickable_setTrue", 1.9f);
                // quit_animation(false) also schedules disable_quit, which plays the menu forward
                // as well, at the same delay as this enable_menu.
                quit_animation(false);
	            Invoke("enable_menu", quitDialogue.GetComponent<Animation>()["quit_panel"].length);
	            PlaySound.instance.PlayButtonSound();
	        }
	        
	    }
	}
    /// <summary>
    /// Puts the scene into the same state as the default branch of Start. Unlike most handlers it
    /// runs even while clicks are locked.
    /// </summary>
    public void ClosePanel_UnlockAllCars_ShareWithFrnds()
    {
        menu.SetActive(true);
        levelsDialogue.SetActive(false);
        settingDialogue.SetActive(false);
        quitDialogue.SetActive(false);
        UnlockAllCars.SetActive(false);
        ShareWithFrnd.SetActive(false);
        AdsManager.Instance.LogEvent("Buy_cars_close");
    }
    /// <summary>
    /// Hides only the popup and leaves the levels panel under it open.
    /// </summary>
    public void ClosePanel_UnlockLevels()
    {
        UnlockAllLevels.SetActive(false);
        AdsManager.Instance.LogEvent("Buy_Levels_close");
    }
    /// <summary>
    /// Called by string name through Invoke, so renaming it would silently stop clicks from ever
    /// being re-enabled.
    /// </summary>
    void isClickable_setTrue()
    {
        isClickable = true;
    }

    void isClickable_setFalse()
    {
        isClickable = false;
    }
    /// <summary>
    /// The forward path activates the panel and plays the clip from time 0. The reverse path sets
    /// speed to -1 and starts at the clip's end so it runs backwards, then deactivates the panel
    /// after the clip length. For example, a 0.5 second clip hides the menu 0.5 seconds later. The
    /// quit, levels and settings panels use the same pattern.
    /// </summary>
    private void menu_animation(bool isFWD)
    {
        Animation menuPanelAnimation = menu.GetComponent<Animation>();
        if (!isFWD)
        {
            menuPanelAnimation["menu"].speed = -1;
            menuPanelAnimation["menu"].time = menuPanelAnimation["menu"].length;
            menuPanelAnimation.Play("menu");
            Invoke("disable_menu", menuPanelAnimation["menu"].length);
        }
        else
        {
            menu.SetActive(true);
            menuPanelAnimation["menu"].speed = 1;
            menuPanelAnimation["menu"].time = 0;
            menuPanelAnimation.Play("menu");
        }
    }
    void disable_menu()
    {
        menu.SetActive(false);
    }
    void enable_menu()
    {
        menu_animation(true);
    }
    /// <summary>
    /// Closing the quit dialogue goes through disable_quit, which also brings the menu back. So
    /// every reverse quit animation ends with the menu playing forward.
    /// </summary>
    private void quit_animation(bool isFWD)
    {
        Animation quitPanelAnimation = quitDialogue.GetComponent<Animation>();
        if (!isFWD)
        {
            quitPanelAnimation["quit_panel"].speed = -1;
            quitPanelAnimation["quit_panel"].time = quitPanelAnimation["quit_panel"].length;
            quitPanelAnimation.Play("quit_panel");
            Invoke("disable_quit", quitPanelAnimation["quit_panel"].length);
        }
        else
        {
            quitDialogue.SetActive(true);
            quitPanelAnimation["quit_panel"].speed = 1;
            quitPanelAnimation["quit_panel"].time = 0;
            quitPanelAnimation.Play("quit_panel");
        }
    }
    void disable_quit()
    {
        quitDialogue.SetActive(false);
        menu_animation(true);
    }
    void enable_quit()
    {
        quit_animation(true);
    }
    private void levels_animation(bool isFWD)
    {
        Animation leveldialoguepanel_Animation = levelsDialogue.GetComponent<Animation>();
        if (!isFWD)
        {
            leveldialoguepanel_Animation["levels"].speed = -1;
            leveldialoguepanel_Animation["levels"].time = leveldialoguepanel_Animation["levels"].length;
            leveldialoguepanel_Animation.Play("levels");
            Invoke("disable_levels", leveldialoguepanel_Animation["levels"].length);
        }
        else
        {
            levelsDialogue.SetActive(true);
            leveldialoguepanel_Animation["levels"].speed = 1;
            leveldialoguepanel_Animation["levels"].time = 0;
            leveldialoguepanel_Animation.Play("levels");
        }
    }
    void disable_levels()
    {
        levelsDialogue.SetActive(false);
    }
    void enable_levels()
    {
        levels_animation(true);
    }
    void show_banner()
    {
        AdsManager.Instance.hideBanner_Medium();
        AdsManager.Instance.showBanner_Medium();
        AdsManager.Instance.LogEvent("Main_menu");
    }
    /// <summary>
    /// Scheduled by Update 1.2 seconds after Escape is pressed on the menu.
    /// </summary>
    void quit_ad()
    {
        AdsManager.Instance.ShowUnityAdAndadmobIntertial();
    }
    /// <summary>
    /// The menu starts its reverse clip and the medium banner is hidden before the Store scene
    /// loads.
    /// </summary>
    public void play()
    {
        if (!isClickable)
        {
            return;
        }
        else
        {
            isClickable = false;
            menu_animation(false);
            Invoke("isClickable_setTrue", 1.9f);
            PlaySound.instance.PlayButtonSound();
            AdsManager.Instance.hideBanner_Medium();
            Application.LoadLevel("Store");
        }      
    }

    public void more()
    {
        if (!isClickable)
            return;
        else
        {
            Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
            PlaySound.instance.PlayButtonSound();
        }       
    }

    public void rateUs()
    {
        if (!isClickable)
            return;
        else
        {
            // The link is built from Application.identifier, so it follows the bundle identifier
            // of the running build.
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
            PlaySound.instance.PlayButtonSound();
        }       
    }

    public void policy()
    {
        if (!isClickable)
            return;
        else
        {
            Application.OpenURL("https://policy.example/privacy");
            PlaySound.instance.PlayButtonSound();
        }
    }

    public void share()
    {
        if (!isClickable)
            return;
        else
        {
            SocialNetworks.ShareURL("US car Stunt", "https://play.google.com/store/apps/details?id=com.example.carstunts");
            PlaySound.instance.PlayButtonSound();
        }
    }

    /// <summary>
    /// Each share adds 1 to the saved SharedURL count. At 20 or more, 20 is subtracted and
    /// total_cash grows by 20%, rounded down by the int cast. For example, cash 1003 becomes 1003 +
    /// (int)200.6 = 1203, and a count of 20 returns to 0.
    /// </summary>
    public void shareWithFrnds()
    {
        if (!isClickable)
            return;
        else
        {
            SocialNetworks.ShareURL(Application.productName, "https://play.google.com/store/apps/details?id=" + Application.identifier);
            PlaySound.instance.PlayButtonSound();
            PlayerPrefs.SetInt("SharedURL", PlayerPrefs.GetInt("SharedURL") + 1);
            PlayerPrefs.Save();
            shareURL.text = "Total Share: " + PlayerPrefs.GetInt("SharedURL").ToString();
            if (PlayerPrefs.GetInt("SharedURL")>=20)
            {
                PlayerPrefs.SetInt("SharedURL", PlayerPrefs.GetInt("SharedURL") - 20);
                PlayerPrefs.Save();
                data_utility.instance.total_cash += (int) (0.2f * data_utility.instance.total_cash);
                data_utility.instance.save_data();
                ShareScore.text = "Total Score With 20% Bouns: "+data_utility.instance.total_cash;

            }
        }
    }

    public void fbShare()
    {
        
        Application.OpenURL("");
        PlaySound.instance.PlayButtonSound();
    }

    /// <summary>
    /// Clicks stay unlocked here, so a fast second press can start another transition while this
    /// one plays.
    /// </summary>
    public void setting()
    {
        if (!isClickable)
            return;
        else
        {
            menu_animation(false);
            setting_animation(true);
            PlaySound.instance.PlayButtonSound();
        }
       
    }
    
    /// <summary>
    /// Reverses both the levels and settings panels because it serves whichever one is open. Either
    /// way, the menu returns after the levels clip length.
    /// </summary>
    public void backToMenu()
    {
        if (!isClickable)
            return;
        else
        {
            levels_animation(false);
            Invoke("enable_menu",levelsDialogue.GetComponent<Animation>()["levels"].length);
            setting_animation(false);
            PlaySound.instance.PlayButtonSound();
        }
       
    }

    private void setting_animation(bool isFWD)
    {
        Animation settingAnimation = settingDialogue.GetComponent<Animation>();
        if (!isFWD)
        {
            settingAnimation["settingPanel"].speed = -1;
            settingAnimation["settingPanel"].time = settingAnimation["settingPanel"].length;
            settingAnimation.Play("settingPanel");
            // The Invoke string must match the capitalised method name Disable_settingPanel
            // exactly.
            Invoke("Disable_settingPanel", settingAnimation["settingPanel"].length);
        }
        else
        {
            settingDialogue.SetActive(true);
            settingAnimation["settingPanel"].speed = 1;
            settingAnimation["settingPanel"].time = 0;
            settingAnimation.Play("settingPanel");
        }  

    }
    void Disable_settingPanel()
    {
        settingDialogue.SetActive(false);
    }

    /// <summary>
    /// The promo panels are hidden before the click check, so they close even while clicks are
    /// locked. disable_quit later brings the menu back, and isEscape is cleared so the next Escape
    /// starts from the menu.
    /// </summary>
    public void noButton()
    {
        UnlockAllCars.SetActive(false);
        ShareWithFrnd.SetActive(false);
        if (!isClickable)
            return;
        else
        {
            isEscape = false;
            quit_animation(false);
            PlaySound.instance.PlayButtonSound();
        }
       
    }

    public void yesButton()
    {
        if (!isClickable)
            return;
        else
        {
            // The button sound after Quit may not be heard on a device. In the editor
            // Application.Quit does nothing.
            Application.Quit();
            PlaySound.instance.PlayButtonSound();
        } 
        
    }

    /// <summary>
    /// Writes the flag, saves and reloads data_utility, updates the icons and lets PlaySound pause
    /// or resume its sound sources. If a car is assigned, its controller is told to silence or
    /// re-create its sounds. PlayButtonSound checks the new flag, so the click is heard only when
    /// turning sound on.
    /// </summary>
    public void sound(bool status)
    {
        if (!status)
        {
            data_utility.instance.sound = 0;
            data_utility.instance.save_data();
            data_utility.instance.load_file();
            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlaySound.instance.soundCheck();
            if (car)
            {
                car.GetComponent<RCCCarControllerV2>().sound_off();
            }
        }
        else
        {
            data_utility.instance.sound = 1;
            data_utility.instance.save_data();
            data_utility.instance.load_file();
            soundOff.SetActive(!status);
            soundOn.SetActive(status);
            PlaySound.instance.soundCheck();
            if (car)
            {
                car.GetComponent<RCCCarControllerV2>().SoundsInitialize();
            }
        }
        PlaySound.instance.PlayButtonSound();
    }

    /// <summary>
    /// Works like sound, except that BgMusicCheck pauses or plays the background music sources. The
    /// click sound depends on the sound flag, not on music.
    /// </summary>
    public void music(bool status)
    {
        
        if (!status)
        {
            
            data_utility.instance.music = 0;
            data_utility.instance.save_data();
            data_utility.instance.load_file();
            PlaySound.instance.BgMusicCheck();
            musicOff.SetActive(!status);
            musicOn.SetActive(status);
        }
        else
        {
            data_utility.instance.music = 1;
            data_utility.instance.save_data();
            data_utility.instance.load_file();
            PlaySound.instance.BgMusicCheck();
            musicOff.SetActive(!status);
            musicOn.SetActive(status);
            
        }
        PlaySound.instance.PlayButtonSound();
    }

    /// <summary>
    /// Dropdown index n selects quality level n for indices 0 to 5. Any other index leaves the
    /// engine level unchanged but is still stored and saved as the chosen quality.
    /// </summary>
    public void quality_Setting()
    {
        switch (quality_dropdown.value)
        {
            case 0:
                QualitySettings.SetQualityLevel(0);
                break;
            case 1:
                QualitySettings.SetQualityLevel(1);
                break;
            case 2:
                QualitySettings.SetQualityLevel(2);
                break;
            case 3:
                QualitySettings.SetQualityLevel(3);
                break;
            case 4:
                QualitySettings.SetQualityLevel(4);
                break;
            case 5:
                QualitySettings.SetQualityLevel(5);
                break;
        }
        current_quality_value = quality_dropdown.value;
        data_utility.instance.quality_value = quality_dropdown.value;
        data_utility.instance.save_data();
        data_utility.instance.load_file();
        PlaySound.instance.PlayButtonSound();
    }

}
