/*
 * Statically batches this object's child meshes once at Start.
 */
using UnityEngine;

public class MeshCombiner : MonoBehaviour {
	
	void Start()
	{
		StaticBatchingUtility.Combine(gameObject);
	}
}
