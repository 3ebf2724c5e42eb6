/*
 * Checks that the controller type round-trips through `Settings`, that a built level shows only
 * the stored scheme's components, menus, toggle and tutorial, and that quality and vibration
 * persist through `PlayerPrefs`. Switching schemes through the input changer updates all of these
 * together after a couple of frames.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class SettingsTests : Scene
{
    [Fact]
    public void Job18_SettingsAndControlScheme_StoresTheControllerTypeAndReadsItBack()
    {
        Settings.SetControllerType(0);
        Assert.Equal(ControllerType.swipes, Settings.GetControllerType());
        Settings.SetControllerType(2);
        Assert.Equal(ControllerType.xbox360real, Settings.GetControllerType());
        // The index 7 is past the known schemes and reads back as `virtualButtons`.
        Settings.SetControllerType(7);
        Assert.Equal(ControllerType.virtualButtons, Settings.GetControllerType());
    }

    [Fact]
    public void Job18_OneSchemeShowsAtATimeWithItsTutorialAndTheStoredQuality()
    {
        // Quality is stored before the level is built so that `SetGPU` picks it up on start.
        PlayerPrefs.SetInt(KeyTags.Settings.QualityGPU, 3);
        Level level = Level.Build();
        level.settings.gameObject.AddComponent<SetGPU>().settings = level.settings;
        GameObject swipeTutorial = new GameObject("SwipeTutorial");
        swipeTutorial.AddComponent<TutorialSwipesActivator>();
        GameObject buttonsTutorial = new GameObject("ButtonsTutorial");
        buttonsTutorial.AddComponent<TutorialVirtualButtonsActivator>();
        // With no controller type stored, the level comes up on virtual buttons.
        level.Run(2);
        Assert.Equal(3, QualitySettings.GetQualityLevel());
        Assert.True(level.virtualButtons.enabled);
        Assert.False(level.swipes.enabled || level.gamepad.enabled);
        Assert.True(level.visibility.gamePadVirtual.activeSelf && level.visibility.gameArrowsVirtual.activeSelf);
        Assert.False(level.visibility.xBox360.activeSelf);
        Assert.True(level.virtualToggle.isOn);
        Assert.False(level.swipeToggle.isOn || level.xboxToggle.isOn);
        Assert.False(swipeTutorial.activeSelf);
        Assert.True(buttonsTutorial.activeSelf);

        // Index 2 selects the Xbox scheme, the same mapping that `SetControllerType(2)` uses.
        level.inputChanger.IsPressed(2);
        level.Run(2);
        Assert.True(level.gamepad.enabled);
        Assert.False(level.swipes.enabled || level.virtualButtons.enabled);
        Assert.True(level.visibility.xBox360.activeSelf && level.visibility.xBox360ControllerMenu.activeSelf);
        Assert.False(level.visibility.gamePadVirtual.activeSelf || level.visibility.virtualButtonsMenu.activeSelf);
        Assert.True(level.xboxToggle.isOn);
        Assert.False(level.swipeToggle.isOn || level.virtualToggle.isOn);

        // The slider value 1.6 is stored as 1, so the value is truncated rather than rounded.
        level.settings.qualitySlider.value = 1.6f;
        level.settings.ChangeQuality();
        Assert.Equal(1, PlayerPrefs.GetInt(KeyTags.Settings.QualityGPU));
    }

    [Fact]
    public void TheSwipeTutorialShowsOnlyForSwipes()
    {
        Settings.SetControllerType(0);
        GameObject swipeTutorial = new GameObject("SwipeTutorial");
        swipeTutorial.AddComponent<TutorialSwipesActivator>();
        GameObject buttonsTutorial = new GameObject("ButtonsTutorial");
        buttonsTutorial.AddComponent<TutorialVirtualButtonsActivator>();
        Frames(1);
        Assert.True(swipeTutorial.activeSelf);
        Assert.False(buttonsTutorial.activeSelf);
    }

    [Fact]
    public void TheFurthestLevelIsKeptAndLevelsBelowThreeDoNotCount()
    {
        int[] played = { 2, 5, 4 };
        // Level 2 is below three and leaves 0. Level 5 is stored, and the later level 4 is lower,
        // so 5 is kept.
        int[] kept = { 0, 5, 5 };
        for (int i = 0; i < played.Length; i++)
        {
            Application.LoadLevel(played[i]);
            Frames(1);
            // `Settings` is created after the load so that it sees the current level.
            new GameObject("Settings").AddComponent<Settings>();
            Frames(1);
            Assert.Equal(kept[i], PlayerPrefs.GetInt(KeyTags.MainMenu.LastPlayerLevel));
        }
    }

    [Fact]
    public void VibrationIsOnUntilTheCheckBoxStoresItInverted()
    {
        // With nothing stored, vibration reads as on.
        Assert.True(Settings.GetVibrationCheckBoxValue());
        Settings settings = new GameObject("Settings").AddComponent<Settings>();
        settings.vibrationCheckBox = settings.gameObject.AddComponent<Toggle>();
        Frames(1);
        Assert.True(settings.vibrationCheckBox.isOn);
        settings.vibrationCheckBox.isOn = false;
        settings.VibrationCheckBoxChanged();
        // Unchecking stores 1, so the saved value is the inverse of the check box.
        Assert.Equal(1, PlayerPrefs.GetInt(KeyTags.Settings.Vibrate));
        Assert.False(Settings.GetVibrationCheckBoxValue());
        Assert.True(Settings.VibrationIsChanged(true));
    }
}
