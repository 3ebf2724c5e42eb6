/*
 * Sets a tense mood when something is close ahead. Each frame, a remembered target within 2 units
 * keeps the narrow field of view and both ambient flags on, and the raycast is skipped. Otherwise
 * a forward raycast of up to 4 units picks a new Enemy or Cube target, and a miss clears the
 * target and relaxes both view and sound.
 */
using UnityEngine;

public class Ayes : MonoBehaviour {

	public CameraFX camFX;
	public AmbientSound ambientSound;
	public AmbientMusic ambientMusic;
			private RaycastHit hit;
			private Transform thisTransform;
			private Transform target;
			private Vector3 rayOrigin;
			private Vector3 direction;
	void Start () {
		thisTransform = GetComponent <Transform>();
	}

	void Update () {
		if(HasTargetNear(target))
			return;
	FindByRay();
	
	}

	bool HasTargetNear (Transform target)
	{
			if (target != null) {

						if (Vector3.Distance (thisTransform.position, target.position) < 2) {
								camFX.ChangeFov (-2f);
								ambientSound.extreamSituation = true;
								ambientMusic.extreamSituation = true;
								return true;
						} 
						return false;
						

				}

		return false;
	}

	void FindByRay ()
	{
		// The ray starts from this object's world position, 0.2 above it.
		rayOrigin = thisTransform.position;
			rayOrigin.y += 0.2f;
			direction = transform.TransformDirection (Vector3.forward) * 4;
			Debug.DrawRay (rayOrigin, direction);
			if (Physics.Raycast (rayOrigin, direction, out hit, 4)) {
			if (hit.collider != null) {
				if (hit.collider.tag == "Enemy" || hit.collider.tag == "Cube") {
				
						target = hit.collider.transform;
						camFX.ChangeFov (-2f);
						ambientSound.extreamSituation = true;
						ambientMusic.extreamSituation = true;
						return;
						
						}
				}
			}
		// This is reached on any miss, including when a remembered target moved beyond 2 units and
		// the ray no longer hits it.
		target = null;
			
			camFX.ChangeFov (-6f);
			ambientSound.extreamSituation = false;
			ambientMusic.extreamSituation = false;
			
			
	}
}
