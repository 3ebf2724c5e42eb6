/*
 * On a hit, puts the parent RagdollHelper into ragdoll mode and pushes one rigidbody for a quarter
 * second; ReturnToAnimation clears the ragdoll flag only once two seconds have passed.
 */
using UnityEngine;

public class StairDismount : MonoBehaviour 
{
    float impactEndTime;
    Rigidbody impactTarget;
    Vector3 impact;
    RagdollHelper helper;
    float timer;
    // Use this for initialization
    void Start () 
    {
        helper = gameObject.GetComponentInParent<RagdollHelper> ();
    }

    internal void SetImpact(Rigidbody rigb, Vector3 direction) 
    {
        helper.ragdolled = true;
        impactTarget = rigb;
        impact = direction * 2;
        impactEndTime = Time.time + 0.25f;
        timer = Time.time + 2f;
        helper.SetValues ();
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.time < impactEndTime) 
        {
            // VelocityChange ignores mass, and the push is added again every frame until
            // impactEndTime.
            impactTarget.AddForce (impact, ForceMode.VelocityChange);
        }
    }

    internal void ReturnToAnimation()
    {
        if (helper.ragdolled && timer < Time.time)         
            helper.ragdolled = false;
        
    }
}
