/*
 * Counts the level's time down from the inspector minutes and seconds while
 * Game_Manager.isCount_Down is set, and shows it as mm:ss in the object named timer_text. At 0:00
 * it stops the count and sets Game_Failed. At 0:40 it raises the main camera's audio pitch to 1.5
 * and puts it back to 1 on failure.
 */
using UnityEngine;
using UnityEngine.UI;
public class Timer : MonoBehaviour {

    public static Timer timer_instance;
   [HideInInspector] public Text timer_text;
    public float minutes=5;
    public float seconds;
    /// <summary>
    /// Runs down from 100 by deltaTime*100, so each step of the clock takes one second.
    /// </summary>
    float miliseconds;

   AudioSource main_camera_audio;
    // Use this for initialization
    void Start()
    {
        timer_instance = this;
        Game_Manager.instance.isTimeBased = true;
        timer_text = GameObject.Find("timer_text").GetComponent<Text>();
      main_camera_audio=GameObject.FindGameObjectWithTag("MainCamera").GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Game_Manager.instance.isCount_Down)
        {
            // For example, 1:00 becomes 0:59 on the next tick (a minute is taken and seconds are
            // set to 59); from 0:00 the next tick fails the level.
            if (miliseconds <= 0)
            {
                if (seconds <= 0)
                {
                    if (minutes <= 0)
                    {

                        Game_Manager.instance.isCount_Down = false;
                        Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Failed;
                        if(main_camera_audio)
                        main_camera_audio.pitch = 1;
                        return;
                    }
                    else
                    {
                        minutes -= 1;
                        seconds = 59;
                    }
                }
                else if (seconds >= 0)
                {
                    seconds -= 1;
                    if(main_camera_audio)
                    if((minutes == 0)&&(seconds==40))
                        {
                            main_camera_audio.pitch = 1.5f;
                        }
                }
                miliseconds = 100;
            }
            miliseconds -= Time.deltaTime * 100;


            if (timer_text)
                timer_text.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            else
            {
                Game_Manager.instance.isCount_Down = false;
                Debug.Log("timer_text not Found!");
            }
        }
    }
}
