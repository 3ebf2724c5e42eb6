using UnityEngine;

/// <summary>
/// Switches a body between the animator and a ragdoll of its child rigidbodies.
/// </summary>
public class RagdollHelper : MonoBehaviour
{
    public enum RagdolState
    {
        animatedFromRagdoll,
        ragdolled
    }

    public RagdolState state = RagdolState.animatedFromRagdoll;

    /// <summary>
    /// True hands the child rigidbodies to physics; false gives them back to the animator.
    /// </summary>
    public bool ragdolled
    {
        get { return state == RagdolState.ragdolled; }
        set
        {
            state = value ? RagdolState.ragdolled : RagdolState.animatedFromRagdoll;
            SetValues();
        }
    }

    /// <summary>
    /// Applies the current state to every child rigidbody: kinematic while animated.
    /// </summary>
    public void SetValues()
    {
        foreach (Rigidbody rb in GetComponentsInChildren<Rigidbody>())
        {
            rb.isKinematic = !ragdolled;
        }
    }
}
