/*
 * Whenever enabled, makes physics ignore collisions between every enabled collider under aGO and
 * every enabled collider under bGO, skipping a collider paired with itself.
 */
using UnityEngine;

public class IgnoreCharacters : MonoBehaviour 
{
    public GameObject aGO;
    public GameObject bGO;

    void Apply(Collider[] a, Collider[] b)
    {
        foreach (Collider at in a)
        {
            foreach (Collider bt in b)
            {
                if (at == bt || !at.enabled || !bt.enabled)
                    continue;
                Physics.IgnoreCollision(at, bt);
            }
        }
    }

    void OnEnable()
    {
        Apply(aGO.GetComponentsInChildren<Collider>(), bGO.GetComponentsInChildren<Collider>());
    }
}
