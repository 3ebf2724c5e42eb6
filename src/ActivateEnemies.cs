/*
 * The first time a KenJi-tagged object enters the trigger, a coroutine enables the listed enemies
 * in array order, waiting activateSpeed seconds before each one, including the first.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class ActivateEnemies : MonoBehaviour
{
    public Enemies[] enemies;
    public float activateSpeed;

    bool once;

    void OnTriggerEnter(Collider c)
    {
        if (!once && c.tag == KeyTags.Base.KenJi)
        {
            once = true;
            StartCoroutine("StartActivator");
        }
    }

    IEnumerator StartActivator()
    {
        foreach (Enemies en in enemies)
        {
            yield return new WaitForSeconds(activateSpeed);
            en.enabled = true;
        }
    }
}
