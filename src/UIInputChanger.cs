using UnityEngine;
using UnityEngine.UI;

public class UIInputChanger : MonoBehaviour 
{
    public Toggle swipes;
    public Toggle virtualButtons;
    public Toggle xBox360Controller;
    private Toggle[] t;

    // Use this for initialization
    void Start () 
    {
        // Order sets the index IsPressed receives: 0 swipes, 1 virtual buttons, 2 controller.
        t = new Toggle[] { swipes, virtualButtons, xBox360Controller };
    }

    // Update is called once per frame
    void Update () 
    {
    }

    public void IsPressed(int j)
    {
        // Only toggle j stays on, so the three act as radio buttons.
        for (int i = 0; i < t.Length; i++) {
            if (i == j) {
                t[i].isOn = true;
            } else {
                t[i].isOn = false;
            }
        }
        Settings.SetControllerType(j);
    }
}
