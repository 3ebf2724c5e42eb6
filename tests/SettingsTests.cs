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
        Settings.SetControllerType(7);
        Assert.Equal(ControllerType.virtualButtons, Settings.GetControllerType());
    }
}
