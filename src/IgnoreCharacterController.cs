/*
 * Each frame, tells physics to ignore collisions between this object's CharacterController and
 * every enabled collider on it or its children, as gathered at Start.
 */
using UnityEngine;

public class IgnoreCharacterController : MonoBehaviour
 {
	 CharacterController charController;
     Collider[] col;
	
	void Start () 
    {
		charController = GetComponent<CharacterController>();
       
		col = gameObject.GetComponentsInChildren<Collider>();
    }
	
	void Update ()
    {
		foreach(Collider c  in col)
        {
		    if(c != charController && c.enabled && charController.enabled)
            {
                Physics.IgnoreCollision(charController, c);
            }
        }
    }
}
