/*
 * Animates an object in one of three modes chosen by obj_status. Rotate spins it at x, y and z
 * degrees per second; move bobs its height between center_val and center_val plus ping_pong_val;
 * move_once eases its height toward y once move_once_ is true.
 */
using UnityEngine;

public class rotate_ : MonoBehaviour {

    public float x, y, z;
    float delta_val;

    public float ping_pong_val;

    public float center_val;

    public status obj_status;

    public  enum status { rotate, move ,move_once };

    public float speed;
   [HideInInspector] public bool move_once_ ;
    void Start()
    {
        move_once_ = false;
    }
    void Update()
    {
        delta_val = Time.deltaTime;
        if (obj_status == status.rotate)
        {
            transform.Rotate(x * delta_val, y * delta_val, z * delta_val);
        }
        else if (obj_status == status.move)
        {
            // With a ping_pong_val of 2, the offset climbs from 0 to 2 in about 1.67 s and then
            // falls back.
            transform.position = new Vector3(transform.position.x, center_val + Mathf.PingPong(Time.time * 1.2f, ping_pong_val), transform.position.z);

        }
        else if ((obj_status == status.move_once) && (move_once_))
        {
            transform.position = Vector3.Lerp(transform.position, new Vector3(transform.position.x, y, transform.position.z),delta_val*speed);
        }
    }
    }
