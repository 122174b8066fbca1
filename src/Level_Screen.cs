/*
 * Drives the level-select screen. Shortly after Start it hides the lock overlay of each level that
 * data_utility marks as 1, then reactivates the object named by Game_Manager.next_level when
 * returning from a completed level. Load_level refuses a listed level that is still locked;
 * otherwise it shows the loading panel, records the choice in Store_Manager, requests an
 * interstitial, logs the name and loads that scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Level_Screen : MonoBehaviour {

    public GameObject[] _levels;
    public GameObject[] locked_level;
    public GameObject loadingPanel;

    public GameObject more_levels_text;

    string levelname=string.Empty;
	// Use this for initialization
	void Start () {

        // Both steps are delayed rather than run in Start, and the 0.11 s call always follows the
        // 0.1 s one.
        Invoke("get_unlocked_levels",0.1f);
        Invoke("level_selected", 0.11f);

    }

    void get_unlocked_levels()
    {
        
        // Overlay i belongs to level i+1, and any flag other than 1 leaves the overlay showing.
        if (data_utility.instance.level1 == 1)
            locked_level[0].SetActive(false);

        if (data_utility.instance.level2 == 1)
            locked_level[1].SetActive(false);

        if (data_utility.instance.level3 == 1)
            locked_level[2].SetActive(false);

        if (data_utility.instance.level4 == 1)
            locked_level[3].SetActive(false);

        if (data_utility.instance.level5 == 1)
            locked_level[4].SetActive(false);

        if (data_utility.instance.level6 == 1)
            locked_level[5].SetActive(false);

        if (data_utility.instance.level7 == 1)
            locked_level[6].SetActive(false);

        if (data_utility.instance.level8 == 1)
            locked_level[7].SetActive(false);

        if (data_utility.instance.level9 == 1)
            locked_level[8].SetActive(false);

        if (data_utility.instance.level10 == 1)
            locked_level[9].SetActive(false);

        if (data_utility.instance.level11 == 1)
            locked_level[10].SetActive(false);

        if (data_utility.instance.level12 == 1)
            locked_level[11].SetActive(false);

    }
    void level_selected()
    {
        // With no next level named (after Level12) nothing is looked up, and a next level that is
        // not active (the levels panel is closed) is left alone.
        if (Game_Manager.isLoadingADShow && Game_Manager.next_level != string.Empty)
        {
            GameObject next_level_obj = GameObject.Find(Game_Manager.next_level);
            if (next_level_obj)
                next_level_obj.SetActive(true);
        }
    }
    void hide_text()
    {
        if (more_levels_text)
            more_levels_text.SetActive(false);
    }

    public void Load_level(string level_name)
    {
        // Each listed name returns early while its flag is not 1; a name not in the list skips the
        // check and loads directly.
        switch (level_name)
        {
            case "Level1":
                if (data_utility.instance.level1 != 1)
                    return;
                break;
            case "Level2":
                if (data_utility.instance.level2 != 1)
                    return;
                break;
            case "Level3":
                if (data_utility.instance.level3 != 1)
                    return;
                break;
            case "Level4":
                if (data_utility.instance.level4 != 1)
                    return;
                break;
            case "Level5":
                if (data_utility.instance.level5 != 1)
                    return;
                break;
            case "Level6":
                if (data_utility.instance.level6 != 1)
                    return;
                break;
            case "Level7":
                if (data_utility.instance.level7 != 1)
                    return;
                break;
            case "Level8":
                if (data_utility.instance.level8 != 1)
                    return;
                break;
            case "Level9":
                if (data_utility.instance.level9 != 1)
                    return;
                break;
            case "Level10":
                if (data_utility.instance.level10 != 1)
                    return;
                break;
            case "Level11":
                if (data_utility.instance.level11 != 1)
                    return;
                break;
            case "Level12":
                if (data_utility.instance.level12 != 1)
                    return;
                // Level12 also flashes the more-levels text, which hide_text hides again 1 s
                // later.
                if (more_levels_text)
                {
                    more_levels_text.SetActive(true);
                }
                Invoke("hide_text",1);
                break;
        }

        if (loadingPanel)
            loadingPanel.SetActive(true);
        levelname = level_name;
        Store_Manager.selected_level = level_name;
        AdsManager.Instance.hideBanner_Medium();
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.LogEvent(level_name);
        // LoadScene takes effect at the end of the frame, so the lines below still run on this
        // screen.
        SceneManager.LoadScene(level_name);
        if (Game_Manager.isLoadingADShow)
        {
            Game_Manager.isLoadingADShow = false;
            Invoke("show_admob_int", 0.5f);
        }
        PlaySound.instance.PlayButtonSound();
    }
    void start_level()
    {
        
    }
    void show_admob_int()
    {
    }
}
