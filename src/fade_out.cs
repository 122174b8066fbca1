/*
 * Each time it is enabled, drains this object's Image fill from 1 by 0.003 per step, about 334
 * steps, then calls Respawn_dialogue with false.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class fade_out : MonoBehaviour {
	Image img;
	float fill_amount=1.0f;

	void OnEnable(){
		fill_amount = 1.0f;
		img = GetComponent<Image>();
		img.fillAmount = fill_amount;
		StartCoroutine("_Update");
	}

	IEnumerator _Update () {

		while(fill_amount > 0.0f)
		{
			fill_amount -= 0.003f;
			img.fillAmount = fill_amount;
			yield return new WaitForSeconds(0f);
		}
		Game_Manager.instance.Respawn_dialogue (false);
		StopAllCoroutines ();
	}
}
