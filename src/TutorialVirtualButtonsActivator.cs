/*
 * Deactivates this tutorial object in Start unless Settings reports the virtual-buttons controller
 * type.
 */
using UnityEngine;

public class TutorialVirtualButtonsActivator : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        ControllerType type = Settings.GetControllerType();
        if (type != ControllerType.virtualButtons) {
            gameObject.SetActive(false);
        }
    }
}
