using UnityEngine;

/// <summary>
/// The last place where a camera or a laser saw the player.
/// </summary>
public class DoneLastPlayerSighting : MonoBehaviour
{
    public Vector3 position;
}
