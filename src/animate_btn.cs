/*
 * Pulses the object's scale by easing it each frame toward 1.1 or 1. The target flips every 0.5 s,
 * starting 1 s after Start.
 */
using UnityEngine;

public class animate_btn : MonoBehaviour {


    bool isOut=true;
    // Use this for initialization
    void Start () {
        InvokeRepeating("set_isOut", 1, 0.5f);

    }
	
	// Update is called once per frame
	void Update () {

        if (isOut)
        {
            transform.localScale = Vector3.Lerp(transform.localScale, new Vector3(1.1f, 1.1f, 1f), Time.deltaTime * 5);
        }
        else
        {
            transform.localScale = Vector3.Lerp(transform.localScale,  new Vector3(1f, 1f, 1f), Time.deltaTime * 5);
        }
    }
    void set_isOut()
    {
        isOut = !isOut;
    }
}
