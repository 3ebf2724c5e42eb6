/*
 * When the Fader reaches state none, flag lets the timer start only once, and after waitTime
 * seconds the Fader's state becomes nextLevel. RequireComponent guarantees the GetComponent
 * fallback finds a Fader.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(Fader))]
public class WaitHere : MonoBehaviour
{
    public Fader fader;
    public float waitTime = 3;

    public bool flag = false;

    void Awake()
    {
        if (fader == null)
            fader = GetComponent<Fader>();
    }

    void Update()
    {
        if (fader.state == States.none && !flag)
        {
            flag = true;
            StartCoroutine(WaitTimer());
        }
    }

    IEnumerator WaitTimer()
    {
        yield return new WaitForSeconds(waitTime);
        fader.state = States.nextLevel;
    }
}
