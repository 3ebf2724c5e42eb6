/*
 * Makes the three controller toggles mutually exclusive and forwards the chosen index to Settings.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIInputChanger : MonoBehaviour 
{
    public Toggle swipes;
    public Toggle virtualButtons;
    public Toggle xBox360Controller;
    private Toggle[] toggles;

    // Use this for initialization
    void Start () 
    {
        // This order defines the index IsPressed expects: 0 swipes, 1 virtual buttons, 2 Xbox 360
        // controller.
        toggles = new Toggle[] { swipes, virtualButtons, xBox360Controller };
    }

    // Update is called once per frame
    void Update () 
    {
    }

    public void IsPressed(int j)
    {
        // An out-of-range j clears all toggles.
        for (int i = 0; i < toggles.Length; i++) {
            if (i == j) {
                toggles[i].isOn = true;
            } else {
                toggles[i].isOn = false;
            }
        }
        Settings.SetControllerType(j);
    }
}
