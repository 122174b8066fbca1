/*
 * Each frame, eases the camera until the target sits at viewport point (x, y).
 */
using UnityEngine;

public class SmoothCamera2D : MonoBehaviour
{
	public Transform target;
	public float x; 
	public float y; 
	public float dampTime = 0.15f; 
	private Vector3 velocity = Vector3.zero;
	public float z = 0.5f; 

	void Start ()
	{
		gameObject.transform.parent = null; 
	}
	
	void Update ()
	{
		if (target)
		{
			// Gap between the target and the world point at viewport (x, y), z ahead of the
			// camera; adding it to the camera position closes that gap.
			Vector3 point = target.position - GetComponent<Camera> ().ViewportToWorldPoint (new Vector3 (x, y, z));
			Vector3 delta = transform.position + point; 

			transform.position = Vector3.SmoothDamp(transform.position, delta, ref velocity, dampTime);
		}
	}
}
