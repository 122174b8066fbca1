/*
 * Keeps a static instance set in Start. reset_position puts each listed rigid_fall back to its
 * starting pose and skips empty slots.
 */
using UnityEngine;

public class reset_rigid_positions : MonoBehaviour {

   public static reset_rigid_positions instance;
    public GameObject[] fall_objs;
    void Start()
    {
        instance = this;
    }
    public void reset_position()
    {
        foreach (GameObject falling in fall_objs)
        {
            if (falling)
                falling.GetComponent<rigid_fall>().reset_transform();
        }
    }
}
