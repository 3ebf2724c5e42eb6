/*
 * Plays the alarm the first time a collider whose tag matches KeyTags.Base.KenJi enters this
 * trigger; onlyOnce blocks repeats.
 */
using UnityEngine;

public class SetAlarm : MonoBehaviour 
{

    bool onlyOnce;
    
    public AudioSource audioSource;

    void OnTriggerEnter(Collider c)
    {
        if (onlyOnce) {
            return;
        }
        
        if (c.tag == KeyTags.Base.KenJi)
            {
            onlyOnce = true;
            audioSource.Play();
        }
    }
}
