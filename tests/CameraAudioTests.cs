/*
 * Checks the camera effects, the danger-driven ambient audio and the volume settings by building
 * scenes in code, stepping frames and asserting on poses, Time.timeScale, field of view and
 * AudioSource volumes. The first three tests start from Level.Build and step with level.Run,
 * placing the player or the first enemy by hand and wiring Ayes to AmbientSound, AmbientMusic and
 * the camera effects. The last two build bare GameObjects and step with Frames from Scene. Touches
 * are faked by assigning Input.touches before a step, UI handlers are called directly in place of
 * event wiring, and Printed captures console output.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class CameraAudioTests : Scene
{
    /// <summary>
    /// Gives each source a clip named after its GameObject, so every source built here has
    /// something to play under a recognisable name.
    /// </summary>
    static AudioSource Source(string name)
    {
        AudioSource source = new GameObject(name).AddComponent<AudioSource>();
        source.clip = new AudioClip { name = name };
        return source;
    }

    [Fact]
    public void Job15_TheCameraFollowsShakesSlowsTimeAndEasesTheView()
    {
        Level level = Level.Build();
        GameObject sign = new GameObject("Sign");
        sign.AddComponent<LookAtCamera>();
        level.Run(5);
        // With the player moved 5 units along x, 120 frames are expected to bring the camera most
        // of the way, to an x between 4 and 5, at a fixed z of -4 to two decimals.
        level.player.transform.position = new Vector3(5f, 0f, 0f);
        level.Run(120);
        Assert.InRange(level.camera.transform.position.x, 4f, 5f);
        Assert.Equal(-4f, level.camera.transform.position.z, 2);
        // The billboard with LookAtCamera is expected to match the camera's rotation; both are
        // compared as Euler angles because the Quaternion stub has no equality operator.
        Quaternion camera = level.camera.transform.rotation;
        Quaternion billboard = sign.transform.rotation;
        Assert.Equal(camera.eulerAngles, billboard.eulerAngles);

        // The local position is saved before the shake, so any offset the shake adds shows as a
        // change after two frames, together with a field of view narrower than 60.
        Vector3 rest = level.camera.transform.localPosition;
        level.cameraFX.Startshake(0.5f);
        level.Run(2);
        Assert.NotEqual(rest, level.camera.transform.localPosition);
        Assert.True(level.camera.GetComponent<Camera>().fieldOfView < 60f);

        // SetAkcent with 0.2 is expected to slow time to 0.2 at once and restore exactly 1 within
        // 120 frames, with the field of view eased back to between 58 and 60.
        level.cameraFX.SetAkcent(level.player.transform, 0.2f);
        level.Run(1);
        Assert.Equal(0.2f, Time.timeScale);
        level.Run(120);
        Assert.Equal(1f, Time.timeScale);
        Assert.InRange(level.camera.GetComponent<Camera>().fieldOfView, 58f, 60f);
    }

    [Fact]
    public void Job15_DangerAheadChangesTheViewAndTheAmbientState()
    {
        Level level = Level.Build();
        Level.Foe adam = level.enemies[0];
        GameObject eyes = new GameObject("Ayes");
        eyes.transform.position = new Vector3(0f, 1.3f, 0f);
        // Euler yaw 90 turns the forward axis (0, 0, 1) to (1, 0, 0) in the left-handed frame, so
        // these eyes at height 1.3 look along +x and the enemy placed at x 3 is 3 units straight
        // ahead.
        eyes.transform.eulerAngles = new Vector3(0f, 90f, 0f);
        Ayes ayes = eyes.AddComponent<Ayes>();
        ayes.camFX = level.cameraFX;
        ayes.ambientSound = eyes.AddComponent<AmbientSound>();
        ayes.ambientSound.regularHeartBeat = Source("Calm");
        ayes.ambientSound.panicHeartBeat = Source("Panic");
        ayes.ambientMusic = eyes.AddComponent<AmbientMusic>();
        ayes.ambientMusic.regularMusic = Source("Music");
        ayes.ambientMusic.actionMusic = Source("ActionMusic");
        adam.root.transform.position = new Vector3(3f, 0f, 0f);
        level.Run(60);
        Assert.True(ayes.ambientSound.extreamSituation);
        // Danger close is expected to pull the camera in to a zDistance between -3 and -2; with
        // the enemy at x 30 it goes back out to between -6 and -4.5.
        Assert.InRange(level.cameraFX.zDistance, -3f, -2f);

        adam.root.transform.position = new Vector3(30f, 0f, 0f);
        level.Run(60);
        Assert.False(ayes.ambientSound.extreamSituation);
        Assert.InRange(level.cameraFX.zDistance, -6f, -4.5f);

        // Re-parenting keeps the world pose, then the local height 1.3 under a rig at x 20 puts
        // the eyes at (20, 1.3, 0), still facing +x under the rig's identity rotation; an enemy at
        // x 23 is again 3 ahead in world terms, while its x of 23 alone would put it 23 units
        // away, so the assertion expects detection from the world position.
        GameObject rig = new GameObject("Rig");
        rig.transform.position = new Vector3(20f, 0f, 0f);
        eyes.transform.parent = rig.transform;
        eyes.transform.localPosition = new Vector3(0f, 1.3f, 0f);
        adam.root.transform.position = new Vector3(23f, 0f, 0f);
        level.Run(60);
        Assert.True(ayes.ambientSound.extreamSituation);
    }

    [Fact]
    public void Job16_DangerAheadCrossFadesMusicAndHeartbeatWhichReturnAfterTheWait()
    {
        Level level = Level.Build();
        GameObject go = new GameObject("Ambient");
        AmbientMusic music = go.AddComponent<AmbientMusic>();
        music.regularMusic = Source("Calm");
        music.actionMusic = Source("Action");
        music.actionMusic.volume = 0f;
        music.musicFadeSpeed = 3f;
        music.waitTimer = 1f;
        AmbientSound heart = go.AddComponent<AmbientSound>();
        heart.regularHeartBeat = Source("Beat");
        heart.panicHeartBeat = Source("Panic");
        heart.panicHeartBeat.volume = 0f;
        heart.musicFadeSpeed = 3f;
        heart.waitTimer = 1f;
        // Ayes goes on the player's own object, so the danger check runs from the player in the
        // built level.
        Ayes ayes = level.player.AddComponent<Ayes>();
        ayes.camFX = level.cameraFX;
        ayes.ambientSound = heart;
        ayes.ambientMusic = music;
        // Volumes are stored before the first frame; the action music is expected to settle at the
        // stored music volume of 0.6.
        PlayerPrefs.SetFloat(KeyTags.Settings.VolumeMusic, 0.6f);
        PlayerPrefs.SetFloat(KeyTags.Settings.VolumeSfx, 0.8f);

        level.Run(180);
        Assert.Equal(0.6f, music.actionMusic.volume, 2);
        Assert.Equal(0f, music.regularMusic.volume, 2);
        Assert.Equal(0.1f, heart.panicHeartBeat.volume, 2);

        // Holding the left control walks the player off to negative x until the music leaves its
        // danger state; the 600-frame cap keeps the loop from running forever if it never does.
        Vector2 left = Level.Centre(level.left);
        Input.touches = new Touch[] { new Touch(left, TouchPhase.Began) };
        level.Run(1);
        Input.touches = new Touch[] { new Touch(left, TouchPhase.Stationary) };
        for (int i = 0; i < 600 && music.extreamSituation; i++) level.Run(1);
        Input.touches = new Touch[] { new Touch(left, TouchPhase.Ended) };
        level.Run(1);
        Input.touches = new Touch[0];
        Assert.True(level.player.transform.position.x < 0f);
        // Fifty frames after the danger ends, the action levels are expected to hold while the
        // wait runs; after 180 more the fade has gone the other way, with the calm heartbeat at
        // 0.08.
        level.Run(50);
        Assert.Equal(0.6f, music.actionMusic.volume, 2);
        Assert.Equal(0.1f, heart.panicHeartBeat.volume, 2);
        level.Run(180);
        Assert.Equal(0f, music.actionMusic.volume, 2);
        Assert.Equal(0.8f, music.regularMusic.volume, 2);
        Assert.Equal(0.08f, heart.regularHeartBeat.volume, 2);
        Assert.Equal(0f, heart.panicHeartBeat.volume, 2);
    }

    [Fact]
    public void Job17_SlidersStoreAndApplyVolumesAndOtherSourcesFollow()
    {
        GameObject menu = new GameObject("Menu");
        StoreSFXValue sfx = menu.AddComponent<StoreSFXValue>();
        sfx.slider = menu.AddComponent<Slider>();
        sfx.audioSource = Source("Click");
        StoreMusicValue music = menu.AddComponent<StoreMusicValue>();
        music.s = new GameObject("MusicSlider").AddComponent<Slider>();
        music.audioSource = Source("Theme");
        AudioSource effect = Source("Effect");
        effect.gameObject.AddComponent<AudioSFX>();
        AudioSource song = Source("Song");
        song.gameObject.AddComponent<AudioMusic>();
        Text label = new GameObject("Label").AddComponent<Text>();
        ShowSliderValue shown = label.gameObject.AddComponent<ShowSliderValue>();
        // After two start-up frames the SFX slider and the other SFX source are expected at full
        // volume, 1.
        Frames(2);
        Assert.Equal(1f, sfx.slider.value);
        Assert.Equal(1f, effect.volume);

        // The UI stub has no event wiring, so each slider's value is set and its handler called by
        // hand, as a slider change would.
        sfx.slider.value = 0.4f;
        sfx.Changed();
        music.s.value = 0.25f;
        music.Changed();
        // UpdateLabel is fed the SFX value 0.4, expected to show as "40%"; one frame later the
        // AudioSFX and AudioMusic sources are expected at the stored 0.4 and 0.25.
        shown.UpdateLabel(sfx.slider.value);
        Frames(1);
        Assert.Equal(0.4f, PlayerPrefs.GetFloat(KeyTags.Settings.VolumeSfx));
        Assert.Equal(0.4f, sfx.audioSource.volume);
        Assert.Equal(0.4f, effect.volume);
        Assert.Equal(0.25f, PlayerPrefs.GetFloat(KeyTags.Settings.VolumeMusic));
        Assert.Equal(0.25f, song.volume);
        Assert.Equal("40%", label.text);
    }

    [Fact]
    public void Job17_ClicksLoopsStepsAndTheAlarmPlay()
    {
        SoundManager sounds = new GameObject("Sounds").AddComponent<SoundManager>();
        sounds.click = Source("Click");
        AudioSource loop = Source("Loop");
        // The looping source waits one second; it is expected to be silent after 50 frames and
        // playing by 65.
        loop.gameObject.AddComponent<AudioPlayer>().waitTimer = 1f;
        AudioSource steps = Source("Steps");
        Animator walker = steps.gameObject.AddComponent<Animator>();
        steps.gameObject.AddComponent<AudioSteps>();
        // The player is tagged KenJi and starts at x 10, away from the alarm trigger at the
        // origin.
        GameObject player = new GameObject("KenJi") { tag = "KenJi" };
        player.AddComponent<CharacterController>().center = new Vector3(0f, 1f, 0f);
        player.transform.position = new Vector3(10f, 0f, 0f);
        GameObject siren = new GameObject("Alarm");
        siren.AddComponent<BoxCollider>().isTrigger = true;
        SetAlarm alarm = siren.AddComponent<SetAlarm>();
        alarm.audioSource = Source("Siren");
        Frames(1);

        sounds.PlayClick();
        Assert.True(sounds.click.isPlaying);
        Frames(50);
        Assert.False(loop.isPlaying);
        Frames(15);
        Assert.True(loop.isPlaying);

        // PlayStepSFX is sent as an animation event would send it: a step should play while the
        // Animator is in Walk and not in Idle.
        walker.Play("Walk");
        steps.gameObject.SendMessage("PlayStepSFX");
        Assert.True(steps.isPlaying);
        walker.Play("Idle");
        steps.gameObject.SendMessage("PlayStepSFX");
        Assert.False(steps.isPlaying);

        // Entering the trigger is expected to print "Siren plays"; leaving and entering again
        // should print nothing, so the alarm sounds once.
        player.transform.position = Vector3.zero;
        Assert.Contains("Siren plays", Printed(() => Frames(1)));
        player.transform.position = new Vector3(10f, 0f, 0f);
        Frames(1);
        player.transform.position = Vector3.zero;
        Assert.DoesNotContain("Siren plays", Printed(() => Frames(1)));
    }
}
