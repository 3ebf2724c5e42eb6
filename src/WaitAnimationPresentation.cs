using UnityEngine;

public class WaitAnimationPresentation : MonoBehaviour 
{
	public Animator thisAnimator;
    public Animator cameraAnimator;

    bool once;
	// Use this for initialization
	void Start () 
    {
		// Kept off until cameraAnimator is first seen disabled or inactive; checked only until
		// then.
		thisAnimator.enabled = false;
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (once)
            return;
		
        if (!cameraAnimator.isActiveAndEnabled) {
            once = true;
            thisAnimator.enabled = true;
        }
	}
}
