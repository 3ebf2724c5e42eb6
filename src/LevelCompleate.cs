/*
 * When the KenJi-tagged object enters this trigger, moves particalFX to that object, activates the
 * notificator and particalFX, sets the fader state to nextLevel and disables this component.
 */
using UnityEngine;

public class LevelCompleate : MonoBehaviour 
{
    public GameObject particalFX;
    public Fader fader;
    public GameObject notificator;
	
	void Start () 
    {
	}

	void Update () 
    {
	
	}

    void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.tag == KeyTags.Base.KenJi)
        {
            particalFX.transform.position = c.gameObject.transform.position;
            notificator.SetActive(true);
            particalFX.SetActive(true);
            fader.state = States.nextLevel;
            this.enabled = false;
        }
    }
}
