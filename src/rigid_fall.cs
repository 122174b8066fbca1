/*
 * Holds an object frozen until something tagged Player stays in contact with it, then turns on
 * gravity and removes all constraints so that it falls. reset_transform puts it back at the local
 * position x, y, z with no rotation and freezes it again.
 */
using UnityEngine;

public class rigid_fall : MonoBehaviour {

    int delay;

    public float x;
    public float y;
    public float z;
    void OnCollisionExit(Collision col)
    {
        if (col.gameObject.tag == "Player")
        {
            delay = 0;
        }
    }
    void OnCollisionStay(Collision coll)
    {
        Debug.Log("coll");
        if (coll.gameObject.tag == "Player")
        {
            fall_obj();
        }
    }
    void fall_obj()
    {
        gameObject.GetComponent<Rigidbody>().useGravity = true;
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
    }
    public void reset_transform()
    {
        gameObject.GetComponent<Rigidbody>().useGravity = false;
        transform.localPosition = new Vector3(x, y, z);
        transform.localRotation = Quaternion.identity;
        freez_rig();
    }
    void freez_rig()
    {
        gameObject.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;

    }
}
