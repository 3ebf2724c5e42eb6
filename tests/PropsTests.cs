/*
 * Drives the prop scripts through the shared frame loop and checks only their visible effects. In
 * the first test, a CCTV trigger and a blinking laser write the player's position into the
 * sighting component, and a key trigger sets the inventory flag and removes the key. The second
 * test checks screen scaling, score fading, presentation waiting, window tilt and IK toggling
 * after runs of frames. Positions are changed between `Frames` calls, so each check sees the
 * result of the step before it.
 */
using UnityEngine;
using Xunit;

public class PropsTests : Scene
{
    [Fact]
    public void Job23_CamerasAndLiveLasersReportThePlayerAndAKeyIsPickedUp()
    {
        // The sighting holder is created and tagged before any detector exists, so it is in place
        // on every detector's first frame.
        DoneLastPlayerSighting sighting = new GameObject("GameController") { tag = "GameController" }.AddComponent<DoneLastPlayerSighting>();
        GameObject player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<SphereCollider>();
        DonePlayerInventory inventory = player.AddComponent<DonePlayerInventory>();
        // The player's centre is about 3.35 units from the camera's (√(1.5² + 3²)), just past the
        // 3-unit trigger radius. The hit therefore relies on the player's own collider reaching
        // into the trigger.
        player.transform.position = new Vector3(1.5f, 0f, 0f);
        GameObject cctv = new GameObject("CCTV");
        cctv.transform.position = new Vector3(0f, 3f, 0f);
        cctv.AddComponent<SphereCollider>().isTrigger = true;
        cctv.GetComponent<SphereCollider>().radius = 3f;
        cctv.AddComponent<DoneCCTVPlayerDetection>();
        // Two frames leave room for the trigger to register and for the detector to report.
        Frames(2);
        Assert.Equal(player.transform.position, sighting.position);

        GameObject laser = new GameObject("Laser");
        laser.transform.position = new Vector3(-6f, 0f, 0f);
        laser.AddComponent<Renderer>();
        laser.AddComponent<Light>();
        laser.AddComponent<BoxCollider>().isTrigger = true;
        laser.AddComponent<DoneLaserPlayerDetection>();
        DoneLaserBlinking blink = laser.AddComponent<DoneLaserBlinking>();
        blink.onTime = 1f;
        blink.offTime = 0.5f;
        // These frames let the blink cycle run before the player steps into the laser while it is
        // lit.
        Frames(30);
        player.transform.position = new Vector3(-6f, 0f, 0f);
        Frames(2);
        Assert.Equal(new Vector3(-6f, 0f, 0f), sighting.position);
        // After these frames the laser is in its off phase, checked by the two asserts below.
        Frames(30);
        Assert.False(laser.GetComponent<Renderer>().enabled);
        Assert.False(laser.GetComponent<Light>().enabled);
        // The player moves while the laser is dark, and the sighting stays at -6, so an unlit
        // laser reports nothing.
        player.transform.position = new Vector3(-6.2f, 0f, 0f);
        Frames(2);
        Assert.Equal(new Vector3(-6f, 0f, 0f), sighting.position);
        Frames(30);
        Assert.True(laser.GetComponent<Renderer>().enabled);

        GameObject key = new GameObject("Key");
        key.transform.position = new Vector3(6f, 0f, 0f);
        key.AddComponent<SphereCollider>().isTrigger = true;
        key.AddComponent<DoneKeyPickup>().keyGrab = new AudioClip { name = "KeyGrab" };
        // One frame lets the key settle before the player lands on it.
        Frames(1);
        player.transform.position = new Vector3(6f, 0f, 0f);
        Frames(1);
        Assert.True(inventory.hasKey);
        // A destroyed Unity object converts to false, so this checks that the pickup removed the
        // key.
        Assert.False(key);
    }

    [Fact]
    public void Job24_SmallUIAndRigHelpers()
    {
        // This overrides the 1280×720 set by `Scene` and gives the 1.78 aspect checked below (1920
        // / 1080 ≈ 1.777).
        Screen.width = 1920;
        Screen.height = 1080;
        GameObject window = new GameObject("Window");
        window.AddComponent<TiltWindow>();
        GameObject scaled = new GameObject("Scaled");
        scaled.AddComponent<OldGUIScaler>();
        GameObject score = new GameObject("Score");
        score.AddComponent<TextMesh>();
        score.AddComponent<ScoreTextScript>().fadeTime = 1f;
        Animator presenter = new GameObject("Presenter").AddComponent<Animator>();
        Animator cameraClip = new GameObject("CameraClip").AddComponent<Animator>();
        WaitAnimationPresentation wait = presenter.gameObject.AddComponent<WaitAnimationPresentation>();
        wait.thisAnimator = presenter;
        wait.cameraAnimator = cameraClip;
        Animator legs = new GameObject("Legs").AddComponent<Animator>();
        legs.gameObject.AddComponent<IKControl>();
        legs.gameObject.AddComponent<IkLegController>().anim = legs;

        // The touch sits three quarters across the width and at the vertical centre of the screen.
        Input.touches = new Touch[] { new Touch(new Vector2(1440f, 540f), TouchPhase.Stationary) };
        legs.Play("LowAir");
        Frames(30);
        Assert.Equal(1.78f, scaled.transform.localScale.y / scaled.transform.localScale.x, 2);
        // With `fadeTime` 1, after 30 frames the score is expected halfway through its rise and
        // fade.
        Assert.InRange(score.transform.position.y, 0.45f, 0.55f);
        Assert.InRange(score.GetComponent<TextMesh>().color.a, 0.45f, 0.55f);
        Assert.False(presenter.enabled);
        Assert.True(legs.GetComponent<IKControl>().enabled);

        // Hiding the camera clip is followed by the presenter turning back on, checked below.
        cameraClip.gameObject.SetActive(false);
        legs.Play("Run");
        Frames(90);
        Assert.Equal(2.5f, window.transform.localRotation.eulerAngles.y, 1);
        // After the full fade the score object is gone, so it converts to false.
        Assert.False(score);
        Assert.True(presenter.enabled);
        Assert.False(legs.GetComponent<IKControl>().enabled);
    }
}
