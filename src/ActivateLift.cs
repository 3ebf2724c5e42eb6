/*
 * Raises the lift when a KenJi-tagged collider enters its trigger.
 */
using UnityEngine;

public class ActivateLift : MonoBehaviour {

	public Animator liftAnimator;

	private void OnTriggerEnter(Collider c){
		if(c.tag == KeyTags.Base.KenJi){
			// Parenting carries the object along as the lift moves.
			c.gameObject.transform.parent = this.gameObject.transform;
			liftAnimator.SetTrigger("Up");
		}
	}

}
