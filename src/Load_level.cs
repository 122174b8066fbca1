/*
 * Each time the object is enabled, advances the slider by 0.01 per step until it reaches 1, then
 * opens the scene named level_name or logs an error if that name is empty.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class Load_level : MonoBehaviour {

    public Slider loading_slider;
	public string level_name=string.Empty;


    void OnEnable()
    {
        StartCoroutine("loading_animation");
    }

    void Start () {
        AdsManager.Instance.FB_ShowBanner ();
    }
	
	// This Function allow AutoLoad if level (open the scene)
	void load_level_ () {

		if(level_name!=string.Empty)
		{
			Application.LoadLevel (level_name);
		}
		else
		{
			Debug.LogError ("level_name Not Found!");
		}
	}


	IEnumerator loading_animation () {

		float val=0;

		while(val<1)
		{
			val+=0.01f;

			if (loading_slider) {
				loading_slider.value = val;
			}

			// Pauses until a later frame between steps.
			yield return new WaitForSeconds (0f);
		}

		load_level_ ();

	}
}
