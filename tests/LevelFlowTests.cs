using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LevelFlowTests : Scene
{
    [Fact]
    public void Job19_LevelFlow_TheExitTriggerFadesOutAndLoadsTheNextLevel()
    {
        GameObject player = new GameObject("KenJi") { tag = "KenJi" };
        player.AddComponent<CharacterController>();
        GameObject fade = new GameObject("Fader");
        Fader fader = fade.AddComponent<Fader>();
        fader.img = fade.AddComponent<Image>();
        fader.img.color = Color.black;
        GameObject exit = new GameObject("Exit");
        exit.transform.position = new Vector3(10f, 0f, 0f);
        exit.AddComponent<BoxCollider>().isTrigger = true;
        LevelCompleate complete = exit.AddComponent<LevelCompleate>();
        complete.fader = fader;
        complete.particalFX = new GameObject("FX");
        complete.notificator = new GameObject("Notice");

        Frames(240);
        Assert.False(fader.img.enabled);
        Assert.Equal(States.none, fader.state);

        player.transform.position = new Vector3(10f, 0f, 0f);
        Frames(1);
        Assert.Equal(States.nextLevel, fader.state);
        Frames(240);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(player);
    }
}
