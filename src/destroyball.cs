/*
 * Removes this object once it falls below a height of -60.
 */
using UnityEngine;

public class destroyball : MonoBehaviour {

	void Update () {
	if (transform.position.y < -60)
		{
			Destroy(gameObject);}
	}
}
