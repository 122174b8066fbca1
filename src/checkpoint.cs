/*
 * When a collider tagged PlayerCollider enters, the car controller above it takes near_Checkpoint
 * as its spawn point for later resets.
 */
using UnityEngine;

public class checkpoint : MonoBehaviour {

    public Transform near_Checkpoint;

    void OnTriggerEnter(Collider trig)
    {
        if (trig.gameObject.tag == "PlayerCollider")
        {
            trig.gameObject.GetComponentInParent<RCCCarControllerV2>().spawn_point = near_Checkpoint;
        }
    }
}
