// Stand-in for the car-physics asset's car controller: the members the game's scripts call, without the driving.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    public Transform spawn_point;
    public bool useAccelerometerForSteer;
    public bool steeringWheelControl;

    // Puts the car at spawn_point, stopped, and the level's fallen platforms back.
    public void resetCar_at_CheckPoint()
    {
        transform.position = spawn_point.position;
        transform.rotation = spawn_point.rotation;
        GetComponent<Rigidbody>().velocity = Vector3.zero;
        if (reset_rigid_positions.instance)
            reset_rigid_positions.instance.reset_position();
    }

    public void sound_off() { GetComponent<AudioSource>().Pause(); }

    public void SoundsInitialize() { GetComponent<AudioSource>().Play(); }
}
