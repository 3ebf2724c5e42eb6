/*
 * Player options are kept in PlayerPrefs, and vibration and controller type are mirrored in static
 * fields that VibrationIsChanged and ControllerTypeIsChanged compare against. Start syncs the
 * quality slider, records the furthest level reached and loads both statics. The public instance
 * methods are UI callbacks that write to storage.
 */
using UnityEngine.UI;
using UnityEngine;

public class Settings : MonoBehaviour
{
    public Slider qualitySlider;
    public Toggle vibrationCheckBox;

    static bool currentVibration;
    static ControllerType currentControllerType;

    void Start()
    {
        SetQualitySlider();
        SetLastPlayedLevel();

        currentControllerType = GetControllerType();

        if (vibrationCheckBox != null)
        {
            bool b = GetVibrationCheckBoxValue();

            vibrationCheckBox.isOn = b;
            currentVibration = b;
        }
    }

    public void SetQualityGPU()
    {
        if (PlayerPrefs.HasKey(KeyTags.Settings.QualityGPU))
            QualitySettings.SetQualityLevel(PlayerPrefs.GetInt(KeyTags.Settings.QualityGPU));
    }

    void SetLastPlayedLevel()
    {
        // Scene indices below 3 are never recorded, and a level is stored only if it is higher
        // than the saved one; e.g. with 4 saved, loading 6 stores 6 and loading 5 keeps 4.
        if (Application.loadedLevel < 3)
            return;

        if (Application.loadedLevel > GetLastPlayedLevel())
            PlayerPrefs.SetInt(KeyTags.MainMenu.LastPlayerLevel, Application.loadedLevel);
    }

    int GetLastPlayedLevel()
    {
        if (PlayerPrefs.HasKey(KeyTags.MainMenu.LastPlayerLevel))
            return PlayerPrefs.GetInt(KeyTags.MainMenu.LastPlayerLevel);
        else
            return 0;
    }

    public static bool VibrationIsChanged(bool value)
    {
        if (currentVibration == value)
            return false;
        else
            return true;
    }

    /// <summary>
    /// Returns true when value differs from the type last set or loaded; SetControllerVisibility
    /// polls this every frame.
    /// </summary>
    public static bool ControllerTypeIsChanged(ControllerType value)
    {
        if (currentControllerType == value)
            return false;
        else
            return true;
    }

    public void VibrationCheckBoxChanged()
    {
        // Storage is inverted: checked is saved as 0 and unchecked as 1. This matches
        // GetVibrationCheckBoxValue, which treats 0 or a missing key as on.
        int setValue = vibrationCheckBox.isOn ? 0 : 1;
        currentVibration = vibrationCheckBox.isOn;

        PlayerPrefs.SetInt(KeyTags.Settings.Vibrate, setValue);
    }

    public static bool GetVibrationCheckBoxValue()
    {
        if (PlayerPrefs.HasKey(KeyTags.Settings.Vibrate))
            return PlayerPrefs.GetInt(KeyTags.Settings.Vibrate) == 0;
        else
            return true;
    }

    public static void SetControllerType(int result)
    {
        // The static field and PlayerPrefs are updated together, so ControllerTypeIsChanged and
        // GetControllerType agree for 0, 1 and 2.
        if (result == 0)
            currentControllerType = ControllerType.swipes;
        if (result == 1)
            currentControllerType = ControllerType.virtualButtons;
        if (result == 2)
            currentControllerType = ControllerType.xbox360real;

        PlayerPrefs.SetInt(KeyTags.Settings.ControllerType, result);
    }

    public void SetControllerT(int result)
    {
        if (result == 0)
            currentControllerType = ControllerType.swipes;
        if (result == 1)
            currentControllerType = ControllerType.virtualButtons;
        if (result == 2)
            currentControllerType = ControllerType.xbox360real;

        PlayerPrefs.SetInt(KeyTags.Settings.ControllerType, result);
    }

    public static ControllerType GetControllerType()
    {
        if (PlayerPrefs.HasKey(KeyTags.Settings.ControllerType))
        {
            int result = PlayerPrefs.GetInt(KeyTags.Settings.ControllerType);

            if (result == 0)
                return ControllerType.swipes;
            if (result == 1)
                return ControllerType.virtualButtons;
            if (result == 2)
                return ControllerType.xbox360real;

            // A stored value other than 0, 1 or 2, like a missing key, falls back to
            // virtualButtons.
            return ControllerType.virtualButtons;
        }

        return ControllerType.virtualButtons;
    }

    public void ChangeQuality()
    {
        // This only stores the slider level; SetQualityGPU is what applies a stored level.
        int qualityLevel = (int)qualitySlider.value;
        PlayerPrefs.SetInt(KeyTags.Settings.QualityGPU, qualityLevel);
    }

    void SetQualitySlider()
    {
        if (qualitySlider != null)
            qualitySlider.value = QualitySettings.GetQualityLevel();
    }
}
