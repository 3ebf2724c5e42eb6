/*
 * Awake resets Values.layerZ to startValue. A KenJi-tagged entry sets it to value and deactivates
 * this object, so it switches only once.
 */
using UnityEngine;

public class SwitchLayer : MonoBehaviour
{
    public float startValue = 0;
    public float value = -5;

    void Awake()
    {
        Values.layerZ = startValue;
    }
    void OnTriggerEnter(Collider guest)
    {
        if (guest.tag == KeyTags.Base.KenJi)
            SwitchLayerNumber();
    }

    void SwitchLayerNumber()
    {
        Values.layerZ = value;
        this.gameObject.SetActive(false);
    }

}
