/*
 * Moves a projectile. Each time the object is enabled, it gets a velocity of speed toward the
 * player's facing side and an expiry aliveTime seconds later. Update deactivates it once expired,
 * and disabling it restores the power ball button.
 */
using UnityEngine;

public class EreikiController : MonoBehaviour {

	public float speed = 1f;
	public float aliveTime = 5f;
	public PowerBall buttonPowerBall;
	public MyCharecterController playerCharController;
	private Transform thisTransform;
	private float timer;
	// Use this for initialization
	void Start () {
		thisTransform = transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(timer <  Time.time)
				{
				gameObject.SetActive (false);
		}
	
	}

	void OnEnable ()
	{
			if (playerCharController.moveDirection == MoveDirection.right) {
				rigidbody.velocity =  Vector3.right*speed;
					
				} else
			rigidbody.velocity =  -Vector3.right*speed;
		timer = aliveTime + Time.time;
	}
	void OnDisable () {
		buttonPowerBall.Restore ();
	}
}
