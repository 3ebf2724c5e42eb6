/*
 * Builds small scenes from bare GameObjects to test the scripts that move the game between levels,
 * the triggers placed in a level, pausing and ads. Fader, Player and Trigger create a fader with a
 * black image, a KenJi-tagged player with a CharacterController, and an object with a trigger
 * BoxCollider plus the requested component. Level changes go through Application.LoadLevel and are
 * checked with loadedLevel. Printed output from the ad scripts is counted with CountOf.
 */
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

        // The image starts black, and after 240 frames it is expected to be turned off with the
        // fader idle.
        Frames(240);
        Assert.False(fader.img.enabled);
        Assert.Equal(States.none, fader.state);

        // Stepping into the exit trigger sets the fader to nextLevel, and 240 frames later level 1
        // is loaded and the player reads as false because it no longer exists.
        player.transform.position = new Vector3(10f, 0f, 0f);
        Frames(1);
        Assert.Equal(States.nextLevel, fader.state);
        Frames(240);
        Assert.Equal(1, Application.loadedLevel);
        Assert.False(player);
    }

    static Fader Fader()
    {
        GameObject fade = new GameObject("Fader");
        Fader fader = fade.AddComponent<Fader>();
        fader.img = fade.AddComponent<Image>();
        fader.img.color = Color.black;
        return fader;
    }

    static GameObject Player()
    {
        GameObject player = new GameObject("KenJi") { tag = "KenJi" };
        player.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        // The player starts at x -10, away from the triggers the tests place at x 0 and 10, so
        // none fires before a test moves it.
        player.transform.position = new Vector3(-10f, 0f, 0f);
        return player;
    }

    /// <summary>
    /// Names the object after the component type and adds the trigger collider before the
    /// component.
    /// </summary>
    static T Trigger<T>(Vector3 at) where T : Component
    {
        GameObject go = new GameObject(typeof(T).Name);
        go.transform.position = at;
        go.AddComponent<BoxCollider>().isTrigger = true;
        return go.AddComponent<T>();
    }

    [Fact]
    public void TheSplashWaitsThenLoadsTheNextLevelWhileKeptObjectsSurviveAndProgressIsStored()
    {
        Application.LoadLevel(4);
        Frames(1);
        Fader fader = Fader();
        fader.gameObject.AddComponent<WaitHere>().waitTime = 1f;
        GameObject music = new GameObject("Music");
        music.AddComponent<Undestructable>();
        // One frame after loading level 4, SetLevelIncrement stores 5, one more than the loaded
        // index.
        new GameObject("Progress").AddComponent<SetLevelIncrement>();
        Frames(1);
        Assert.Equal(5, PlayerPrefs.GetInt(KeyTags.MainMenu.LastPlayerLevel));
        // WaitHere's 1 second keeps level 4 for at least 200 frames, and level 5 is loaded by 350.
        // The music object survives the load and the fader does not.
        Frames(200);
        Assert.Equal(4, Application.loadedLevel);
        Frames(150);
        Assert.Equal(5, Application.loadedLevel);
        Assert.True(music);
        Assert.False(fader);
        // A new SetLevelIncrement in level 5 stores 6.
        new GameObject("Progress").AddComponent<SetLevelIncrement>();
        Frames(1);
        Assert.Equal(6, PlayerPrefs.GetInt(KeyTags.MainMenu.LastPlayerLevel));
    }

    [Fact]
    public void EndGameLoadsTheMainMenuByName()
    {
        // With these names, EndGame loads index 0 and its name is "MainMenu".
        Application.levels = new string[] { "MainMenu", "Level1" };
        Application.LoadLevel(1);
        Frames(1);
        Fader fader = Fader();
        Frames(1);
        fader.EndGame();
        Frames(1);
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void Job20_EnemiesWakeOneByOneAndASecondEntryStartsNoNewRun()
    {
        Level level = Level.Build();
        foreach (Level.Foe f in level.enemies) f.enemy.enabled = false;
        // Both enemies are disabled first, so only the trigger can wake them, with activateSpeed
        // 0.5 between them.
        ActivateEnemies wake = Trigger<ActivateEnemies>(new Vector3(2f, 1f, 0f));
        wake.enemies = new Enemies[] { level.enemies[0].enemy, level.enemies[1].enemy };
        wake.activateSpeed = 0.5f;
        level.Run(2);
        Assert.False(level.enemies[0].enemy.enabled);

        level.player.transform.position = new Vector3(2f, 0f, 0f);
        // 32 frames after entry only the first enemy is awake.
        level.Run(32);
        Assert.True(level.enemies[0].enemy.enabled);
        Assert.False(level.enemies[1].enemy.enabled);
        // The first enemy is turned off again and the player leaves and re-enters. The second
        // enemy still wakes, and the first stays off 60 frames later, so re-entry does not start a
        // new run.
        level.enemies[0].enemy.enabled = false;
        level.player.transform.position = new Vector3(-5f, 0f, 0f);
        level.Run(2);
        level.player.transform.position = new Vector3(2f, 0f, 0f);
        level.Run(30);
        Assert.True(level.enemies[1].enemy.enabled);
        level.Run(60);
        Assert.False(level.enemies[0].enemy.enabled);
    }

    [Fact]
    public void Job20_TheLaneDepthChangesAndTheLiftCarriesAndReleasesThePlayer()
    {
        GameObject player = Player();
        // The depth trigger moves Values.layerZ from startValue 0 to -5 on entry and then
        // deactivates itself.
        SwitchLayer layer = Trigger<SwitchLayer>(Vector3.zero);
        layer.startValue = 0f;
        layer.value = -5f;
        GameObject lift = new GameObject("Lift");
        lift.AddComponent<BoxCollider>().isTrigger = true;
        lift.transform.position = new Vector3(10f, 1f, 0f);
        ActivateLift carry = lift.AddComponent<ActivateLift>();
        carry.liftAnimator = lift.AddComponent<Animator>();
        SetPerentGoNull top = Trigger<SetPerentGoNull>(new Vector3(10f, 5f, 0f));
        Frames(1);
        Assert.Equal(0f, Values.layerZ);

        player.transform.position = Vector3.zero;
        Frames(1);
        Assert.Equal(-5f, Values.layerZ);
        Assert.False(layer.gameObject.activeSelf);

        // Entering the lift parents the player to it and sets Up. Moving the lift from y 1 to y 5
        // moves the player with it from 0 to 4 at once, because the child keeps its offset.
        player.transform.position = new Vector3(10f, 0f, 0f);
        Frames(1);
        Assert.Equal(lift.transform, player.transform.parent);
        Assert.True(carry.liftAnimator.GetBool("Up"));
        lift.transform.position = new Vector3(10f, 5f, 0f);
        Assert.Equal(4f, player.transform.position.y, 3);
        // The top trigger at y 5 unparents the player on the next frame, and its own object is
        // gone 70 frames later.
        Frames(1);
        Assert.Null(player.transform.parent);
        Frames(70);
        Assert.False(top);
    }

    class Contacts : MonoBehaviour
    {
        /// <summary>
        /// Counts OnCollisionEnter calls on the object it is attached to.
        /// </summary>
        public int count;
        void OnCollisionEnter(Collision c) { count++; }
    }

    [Fact]
    public void Job20_ChosenCollidersIgnoreEachOther()
    {
        GameObject a = new GameObject("A");
        a.AddComponent<SphereCollider>();
        a.AddComponent<Rigidbody>().isKinematic = true;
        Contacts seen = a.AddComponent<Contacts>();
        GameObject b = new GameObject("B");
        b.transform.position = new Vector3(5f, 0f, 0f);
        b.AddComponent<SphereCollider>();
        // IgnoreCharacters is expected to stop collisions between aGO and bGO. B overlapping A for
        // two frames adds no contact, while C overlapping A is counted once, so only the chosen
        // pair is ignored.
        IgnoreCharacters ignore = new GameObject("Ignore").AddComponent<IgnoreCharacters>();
        ignore.aGO = a;
        ignore.bGO = b;
        Frames(1);
        b.transform.position = new Vector3(0.5f, 0f, 0f);
        Frames(2);
        Assert.Equal(0, seen.count);

        GameObject c = new GameObject("C");
        c.transform.position = new Vector3(0.5f, 0f, 0f);
        c.AddComponent<SphereCollider>();
        Frames(1);
        Assert.Equal(1, seen.count);
    }

    [Fact]
    public void Job21_PauseFreezesExactlyWhatResumeRestores()
    {
        Level level = Level.Build();
        Level.Foe adam = level.enemies[0], vincent = level.enemies[1];
        PausaMenu pause = new GameObject("Pause").AddComponent<PausaMenu>();
        pause.hud = new GameObject[] { level.hud };
        pause.menu = new GameObject("PauseMenu");
        pause.menu.SetActive(false);
        level.Run(5);
        // Vincent is disabled before pausing, so resuming must not turn it back on.
        vincent.enemy.enabled = false;

        // Pausing is expected to disable adam and the controller, stop every animator at speed 0,
        // hide the HUD and show the menu.
        pause.Pausa();
        Assert.Equal(GameState.Pause, GameController.state);
        Assert.False(adam.enemy.enabled);
        Assert.Equal(0f, adam.anim.speed);
        Assert.Equal(0f, vincent.anim.speed);
        Assert.False(level.controller.enabled);
        Assert.Equal(0f, level.playerAnim.speed);
        Assert.False(level.hud.activeSelf);
        Assert.True(pause.menu.activeSelf);

        // The object is kept inactive until pm is set, so Testttt is enabled only once it has its
        // PausaMenu.
        GameObject resumer = new GameObject("Resumer");
        resumer.SetActive(false);
        resumer.AddComponent<Testttt>().pm = pause;
        resumer.SetActive(true);
        // Control is still off after 20 frames and back by 35. Resume restores adam but not
        // vincent, resets animator speeds to 1 and swaps the HUD and menu back.
        level.Run(20);
        Assert.False(level.controller.enabled);
        level.Run(15);
        Assert.Equal(GameState.Play, GameController.state);
        Assert.True(adam.enemy.enabled);
        Assert.False(vincent.enemy.enabled);
        Assert.Equal(1f, vincent.anim.speed);
        Assert.True(level.controller.enabled);
        Assert.Equal(1f, level.playerAnim.speed);
        Assert.True(level.hud.activeSelf);
        Assert.False(pause.menu.activeSelf);
    }

    [Fact]
    public void Job21_ATouchDismissesTheStartScreen()
    {
        GameObject screen = new GameObject("StartScreen");
        PausaMenu pause = new GameObject("Pause").AddComponent<PausaMenu>();
        AnyKey any = screen.AddComponent<AnyKey>();
        any.one = new GameObject("Title");
        any.pm = pause;
        Frames(2);
        Assert.True(any.one.activeSelf);
        // A single new touch is expected to hide the title and disable both PausaMenu and AnyKey.
        Input.touches = new Touch[] { new Touch(new Vector2(10f, 10f), TouchPhase.Began) };
        Frames(1);
        Assert.False(any.one.activeSelf);
        Assert.False(pause.enabled);
        Assert.False(any.enabled);
    }

    [Fact]
    public void Job22_UnityAdsShowsOneInterstitialAndAdMobOneAtEachLevelChange()
    {
        // The manager is kept across loads by Undestructable, so its AdMob shows can be counted
        // over two level changes.
        Ads unity = new GameObject("Ads").AddComponent<Ads>();
        GameObject manager = new GameObject("AdsManager");
        manager.AddComponent<Undestructable>();
        AdsManager ads = manager.AddComponent<AdsManager>();
        ads.adMob = manager.AddComponent<AdMobController>();
        ads.unity = unity;
        // In the first 10 frames Unity Ads must initialise and show once, and AdMob must show
        // nothing.
        string printed = Printed(() => Frames(10));
        Assert.Contains("Unity Ads initialised", printed);
        Assert.Equal(1, CountOf(printed, "Unity Ads would show"));
        Assert.DoesNotContain("AdMob", printed);

        printed = Printed(() =>
        {
            Application.LoadLevel(1);
            Frames(10);
            Application.LoadLevel(2);
            Frames(10);
        });
        Assert.Equal(2, CountOf(printed, "AdMob would show"));
    }

    /// <summary>
    /// Counts non-overlapping matches by removing every one and dividing the lost length by the
    /// length of part. For example, "abab" with "ab" gives (4 - 0) / 2 = 2. part must be non-empty,
    /// since string.Replace rejects an empty old value.
    /// </summary>
    static int CountOf(string text, string part)
    {
        return (text.Length - text.Replace(part, "").Length) / part.Length;
    }
}
