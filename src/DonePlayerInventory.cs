using UnityEngine;

/// <summary>
/// What the player carries.
/// </summary>
public class DonePlayerInventory : MonoBehaviour
{
    public bool hasKey;
}
