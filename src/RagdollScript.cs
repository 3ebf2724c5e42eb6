/*
 * Holds all child rigidbodies kinematic from Start, then on Space releases them to physics and
 * turns the Animator off.
 */
using UnityEngine;

public class RagdollScript : MonoBehaviour 
{
    private void SetKinematic(bool newValue)
    {
        Rigidbody[] bodies = GetComponentsInChildren<Rigidbody>();
        foreach (Rigidbody rb in bodies)
        {
           rb.isKinematic = newValue;
        }
    }

    // Use this for initialization
    void Start () 
    {
        SetKinematic(true);
    }
	
    void Update () 
    {
        if (Input.GetKeyDown (KeyCode.Space)) 
        {
            SetKinematic(false);
            // Disabling it stops animation from posing the freed bones.
            GetComponent<Animator>().enabled = false;
        }
    }
}
