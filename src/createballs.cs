/*
 * Every five seconds after a two-second delay, spawns a randomly coloured ball prefab near this
 * object, but only while the stored "carspeed" setting exceeds 12.
 */
using UnityEngine;

public class createballs : MonoBehaviour {

	public Transform ballBlue;
	public Transform ballRed;
	public Transform ballWhite;
	public Transform ballYellow;
	
	private Transform ball;
	private float randpos_X;
	private float randpos_Z;
	private float ballnumber;


	void Start () {
		InvokeRepeating("CreateIns", 2f, 5f);
	}
	
	void CreateIns() {
		if(PlayerPrefs.GetInt("carspeed") > 12)
        {
			// Casting truncates the float to 1–4; a rare result of exactly 5 falls to the blue
			// default.
			ballnumber =(int)Random.Range(1f,5f);
			if (ballnumber == 1) {ball =ballBlue;}
			else if (ballnumber == 2) {ball =ballRed;}
			else if (ballnumber == 3) {ball =ballWhite;}
			else if (ballnumber == 4) {ball =ballYellow;}
			else{ball=ballBlue;}
			
			randpos_X = Random.Range(-2.2f, 2.3f);
			randpos_Z = Random.Range (-80f, -20f);
			if (ball != null) {Instantiate(ball, new Vector3(transform.position.x + randpos_X, transform.position.y+3, transform.position.z + randpos_Z), Quaternion.identity);}
		}
		
	}
}
