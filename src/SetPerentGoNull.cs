/*
 * When a KenJi-tagged collider enters, unparents that object and destroys this one a second later.
 */
using UnityEngine;

public class SetPerentGoNull : MonoBehaviour 
{

    void OnTriggerEnter(Collider c)
    {
        if (c.tag == KeyTags.Base.KenJi)
        {
            c.gameObject.transform.parent = null;
            Destroy(gameObject,1f);
        }
    }
}
