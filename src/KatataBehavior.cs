using UnityEngine;

/// <summary>
/// The katana in the player's hand.
/// </summary>
public class KatataBehavior : MonoBehaviour
{
    /// <summary>
    /// Lets the katana go from the hand: it leaves its parent and falls as a physics body.
    /// </summary>
    public void ReliseKatana()
    {
        transform.parent = null;
        rigidbody.isKinematic = false;
        rigidbody.useGravity = true;
    }
}
