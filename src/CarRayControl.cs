/*
 * Reacts to collisions at most once per half second of level time: a collider whose name contains
 * "Finish" completes the game, and any other hit spawns a particle at each contact point, removed
 * after two seconds.
 */
using UnityEngine;

public class CarRayControl : MonoBehaviour {
	
	public GameObject car;
    public bool carInAir; 
	public Animator Playeranimator;
    public float minx, maxX;
    // for the movement on air
    private float movementonAir;
    public GameObject hitParticlePrefab;
    private float moveHorizontal;
	private float lastOpenTime;
	private float lastHitSoundTime;

	void Start () {		
		
	}
	
	

	void OnCollisionEnter (Collision info) {

		// Finish contacts also restart this half-second window, because the time is stored before
		// the name check.
		if (Time.timeSinceLevelLoad - lastHitSoundTime > 0.5f) {
			lastHitSoundTime = Time.timeSinceLevelLoad;
			if (info.collider.name.Contains ("Finish")) {

				Game_Manager.instance.current_Status = Game_Manager.GameStatus.Game_Complete;
				return;

			}
        	
        
        for (int i = 0; i < info.contacts.Length; i++)
        {
            ContactPoint contact = info.contacts[i];
            GameObject hit_effect = Instantiate(hitParticlePrefab.gameObject, contact.point, Quaternion.identity)as GameObject;
            Destroy(hit_effect, 2);
        }
		}

	}
}
