using UnityEngine;

/// <summary>
/// Applies the stored quality level through the Settings reference set in the Inspector.
/// </summary>
public class SetGPU : MonoBehaviour 
{
    public Settings settings;
    // Use this for initialization
    void Start () 
    {
        settings.SetQualityGPU();
    }
}
