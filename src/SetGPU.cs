using UnityEngine;

/// <summary>
/// Holds a Settings reference set in the Inspector; Start does nothing.
/// </summary>
public class SetGPU : MonoBehaviour 
{
    public Settings settings;
    // Use this for initialization
    void Start () 
    {
    }
}
