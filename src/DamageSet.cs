/*
 * Damages enemy-tagged colliders that stay in the trigger at most once per setWaitTime, with a
 * random hit part.
 */
using UnityEngine;

public class DamageSet : MonoBehaviour {

	private float timer;
	public float setWaitTime = 0.5f;

	private string[] strings;

	void Start () {
		strings = new string[]{
			KeyTags.Enemy.HitLeg,
			KeyTags.Enemy.HitCore,
			KeyTags.Enemy.HitHead
		};

		timer = Time.time + setWaitTime;
	}
	void Update () {

	
	}

	private void OnTriggerStay(Collider other){
		if(other.tag  == KeyTags.Enemy.IsEnemy){
			// The timer is shared, so with several enemies inside, only one is hit per interval.
			if(timer<Time.time){
				timer = Time.time+setWaitTime;
				// The integer Random.Range excludes 3, giving index 0, 1 or 2.
				other.GetComponent<Enemies>().GetDamage(5f,4f,strings[Random.Range(0,3)]);
			}
		}
	}
}
