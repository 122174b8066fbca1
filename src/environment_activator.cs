using UnityEngine;

public class environment_activator : MonoBehaviour {

    public GameObject disable_objects;
    public GameObject upcoming_objects;
	
	 /// <summary>
	 /// This needs a trigger collider. Only an object tagged "Player" switches on the upcoming
	 /// scenery and switches off the passed scenery.
	 /// </summary>
	 void OnTriggerEnter(Collider coll){

		if(coll.gameObject.tag == "Player")
        {

			if(upcoming_objects)
                upcoming_objects.SetActive (true);
			if(disable_objects)
                disable_objects.SetActive (false);

        }
    }
}
