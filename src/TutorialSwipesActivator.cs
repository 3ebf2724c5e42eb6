/*
 * Hides this tutorial object at start unless the stored controller type is swipes.
 */
using UnityEngine;

public class TutorialSwipesActivator : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
        ControllerType type = Settings.GetControllerType();
        if (type != ControllerType.swipes) {
            gameObject.SetActive(false);
        }
	}
}
