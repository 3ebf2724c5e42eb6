/*
 * This shows one input scheme at a time (swipes, virtual buttons or an Xbox 360 pad) by switching
 * its UI objects, its script and its menu toggle. Restart takes the choice from
 * Settings.GetControllerType. Update re-runs Restart whenever Settings reports that the current
 * type differs from the one last applied.
 */
using UnityEngine.UI;
using UnityEngine;

public class SetControllerVisibility : MonoBehaviour
{

    public GameObject gamePadVirtual;
    public GameObject gameArrowsVirtual;
    public GameObject standartButtons;
    public GameObject xBox360;

    public SwipeDetector swipeDetector;
    public X_Box360Controller x_Box360Controller;
    public VirtualButtons virtualButtons;

    public GameObject swipeMenu;
    public GameObject virtualButtonsMenu;
    public GameObject xBox360ControllerMenu;

    public Toggle swipeToggle;
    public Toggle virtualToggle;
    public Toggle xboxToggle;

    Toggle[] toggles;
    GameObject[] all;
    MonoBehaviour[] allSkr;

    ControllerType startControllerType;

    public void Awake()
    {
        // toggles must be filled before ClearTogglesCheckMarks, which iterates over it.
        toggles = new Toggle[3] { swipeToggle, virtualToggle, xboxToggle};

        ClearTogglesCheckMarks();

        all = new GameObject[7] { gamePadVirtual, gameArrowsVirtual, standartButtons, xBox360,
            swipeMenu, virtualButtonsMenu, xBox360ControllerMenu};

        allSkr = new MonoBehaviour[3] { swipeDetector, x_Box360Controller, virtualButtons };

        Restart();
    }

    void ClearTogglesCheckMarks()
    {
        foreach (Toggle toggle in toggles)
            toggle.isOn = false;
    }

    public void Restart()
    {
        startControllerType = Settings.GetControllerType();

        // A type that matches none of the cases leaves every object, script and toggle as it was.
        switch (startControllerType)
        {
            case ControllerType.swipes:
                Swipes();
                break;
            case ControllerType.virtualButtons:
                VirtualButtons();
                break;
            case ControllerType.xbox360real:
                Xbox360();
                break;
        }
    }

    void Update()
    {
        if (Settings.ControllerTypeIsChanged(startControllerType))
        {
            Restart();
            Debug.Log("Controller is Changed");
        }
    }

    void Swipes()
    {
        SetActive(standartButtons, swipeDetector);

        swipeMenu.SetActive(true);
        swipeToggle.isOn = true;
    }

    void VirtualButtons()
    {
        SetActive(gamePadVirtual, virtualButtons);

        // Virtual buttons also need the standard buttons and the arrows; they are activated after
        // SetActive because SetActive turns everything off first.
        standartButtons.SetActive(true);
        gameArrowsVirtual.SetActive(true);

        virtualButtonsMenu.SetActive(true);
        virtualToggle.isOn = true;
    }

    void Xbox360()
    {
        SetActive(xBox360, x_Box360Controller);

        xBox360ControllerMenu.SetActive(true);
        xboxToggle.isOn = true;
    }

    void SetActive(GameObject obj, MonoBehaviour skr)
    {
        // This resets everything first: all seven objects, all three scripts and all check marks.
        // Only the chosen object and script are on when it returns.
        foreach (GameObject go in all)
            go.SetActive(false);

        foreach (MonoBehaviour m in allSkr)
            m.enabled = false;

        ClearTogglesCheckMarks();

        obj.SetActive(true);
        skr.enabled = true;
    }

    internal void DiasbleUI()
    {
        // This hides the objects only; the input scripts keep their enabled state.
        foreach (GameObject go in all)
            go.SetActive(false);
    }
}
