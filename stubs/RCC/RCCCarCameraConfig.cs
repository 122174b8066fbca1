// Stand-in for the car-physics asset's camera settings: switching moves to the next of its camera views.
using UnityEngine;

public class RCCCarCameraConfig : MonoBehaviour
{
    const int views = 3;
    int current_view;

    public void switch_current_camera()
    {
        current_view = (current_view + 1) % views;
        Debug.Log("camera view " + current_view);
    }
}
