/*
 * Switches an optional particle object on or off; an unassigned one is skipped.
 */
using UnityEngine;

public class boost_effect : MonoBehaviour {
	public GameObject boost_particles;
	

	
	public void boost_enable(bool status)
	{
		if (boost_particles) {
			boost_particles.SetActive (status);
		}
	}
}
