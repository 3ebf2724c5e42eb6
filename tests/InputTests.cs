/*
 * Tests the three control schemes, on-screen buttons, swipes with tilt, and a gamepad, by writing
 * Input.touches, acceleration, axes and buttons and then running frames. Touch sets a single touch
 * and runs frames with it. Lift ends a touch, and Swipe begins a touch at one point and ends it at
 * another, one frame each. Input.touches keeps whatever was last assigned, so Lift and Swipe empty
 * it afterwards to stop the same touch being replayed on later frames. inputChanger.IsPressed
 * picks the scheme, with 0 for swipes and 2 for the gamepad.
 */
using UnityEngine;
using Xunit;

public class InputTests : Scene
{
    readonly Level level;

    public InputTests()
    {
        level = Level.Build();
    }

    void Touch(Vector2 at, TouchPhase phase, int frames = 1)
    {
        Input.touches = new Touch[] { new Touch(at, phase) };
        level.Run(frames);
    }

    void Lift(Vector2 at)
    {
        Touch(at, TouchPhase.Ended);
        Input.touches = new Touch[0];
    }

    void Swipe(Vector2 from, Vector2 to)
    {
        Touch(from, TouchPhase.Began);
        Touch(to, TouchPhase.Ended);
        Input.touches = new Touch[0];
    }

    float Yaw { get { return level.player.transform.eulerAngles.y; } }

    [Fact]
    public void Job01_FightWithTheVirtualButtons()
    {
        level.Run(5);
        // Holding the left button for 20 frames should press it, turn the player to yaw 270 and
        // set Forward.
        Touch(Level.Centre(level.left), TouchPhase.Began);
        Touch(Level.Centre(level.left), TouchPhase.Stationary, 20);
        Assert.True(level.left.isPressed);
        Assert.Equal(270f, Yaw, 2);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.Forward));
        Lift(Level.Centre(level.left));

        // Block holds Blok while touched, and Blok is checked as cleared only after one more frame
        // with no touches.
        Touch(Level.Centre(level.block), TouchPhase.Began, 2);
        Assert.True(level.playerAnim.GetBool("Blok"));
        Lift(Level.Centre(level.block));
        level.Run(1);
        Assert.False(level.playerAnim.GetBool("Blok"));

        // Each face button sets its own animator value. B gives a half punch pump with Fist
        // active, Y a full high kick pump with Foot active, and RT sets DiagonalBecwardDown.
        level.virtualButtons.B_btn_Pressed();
        Assert.Equal(0.5f, level.playerAnim.GetFloat(KeyTags.Animator.PunchPump));
        Assert.Equal("Fist", level.action.activeBodyPart);
        level.virtualButtons.Y_btn_Pressed();
        Assert.Equal(1f, level.playerAnim.GetFloat(KeyTags.Animator.HighKickPump));
        Assert.Equal("Foot", level.action.activeBodyPart);
        level.virtualButtons.RT_btn_Pressed();
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.DiagonalBecwardDown));
    }

    [Fact]
    public void PunchAndKickPumpsCapTheirAttacksAndDecayBackToZero()
    {
        level.Run(5);
        // One punch adds 0.5, as Job01 shows, so three punches would reach 1.5 without a cap. The
        // 0.95 to 1 range allows for one frame of decay. Two low kicks reach exactly 1.
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        level.Run(1);
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        for (int i = 0; i < 2; i++) level.action.DoLowKick("Foot");
        Assert.InRange(level.playerAnim.GetFloat(KeyTags.Animator.PunchPump), 0.95f, 1f);
        Assert.Equal(1f, level.playerAnim.GetFloat(KeyTags.Animator.LowKickPump));

        // After 20 frames of decay a punch lands at 0.6 to 0.7, 10 frames later another brings it
        // back near 1, and after 70 idle frames both pumps rest at 0, not below.
        level.Run(20);
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        Assert.InRange(level.playerAnim.GetFloat(KeyTags.Animator.PunchPump), 0.6f, 0.7f);
        level.Run(10);
        level.action.DoPunch(KeyTags.Animator.Punch, "Fist");
        Assert.InRange(level.playerAnim.GetFloat(KeyTags.Animator.PunchPump), 0.95f, 1f);

        level.Run(70);
        Assert.Equal(0f, level.playerAnim.GetFloat(KeyTags.Animator.PunchPump));
        Assert.Equal(0f, level.playerAnim.GetFloat(KeyTags.Animator.LowKickPump));
    }

    [Fact]
    public void ATouchOffEveryButtonPressesNoneAndAnyTouchEndingReleasesThem()
    {
        level.Run(5);
        // A touch that lies on no button presses none.
        Touch(new Vector2(640f, 400f), TouchPhase.Began, 2);
        Assert.False(level.left.isPressed || level.right.isPressed || level.block.isPressed);

        Input.touches = new Touch[] { new Touch(Level.Centre(level.right), TouchPhase.Began), new Touch(new Vector2(640f, 400f), TouchPhase.Stationary) };
        level.Run(1);
        Assert.True(level.right.isPressed);
        // The off-button touch ending releases the right button even though the touch on it is
        // still held.
        Input.touches = new Touch[] { new Touch(Level.Centre(level.right), TouchPhase.Stationary), new Touch(new Vector2(640f, 400f), TouchPhase.Ended) };
        level.Run(1);
        Assert.False(level.right.isPressed);
    }

    [Fact]
    public void Job02_FightWithSwipesAndTilt()
    {
        level.Run(5);
        level.inputChanger.IsPressed(0);
        level.Run(2);
        Assert.True(level.swipes.enabled);

        Swipe(new Vector2(600f, 300f), new Vector2(600f, 300f));
        Assert.Equal(0.5f, level.playerAnim.GetFloat(KeyTags.Animator.PunchPump));
        // A zero-length swipe is a tap and punches. A swipe of (150, 150), 45 degrees up and
        // right, gives a full high kick.
        Swipe(new Vector2(600f, 300f), new Vector2(750f, 450f));
        Assert.Equal(1f, level.playerAnim.GetFloat(KeyTags.Animator.HighKickPump));

        // Two stationary touches at the lower corners are expected to raise Blok.
        Input.touches = new Touch[] { new Touch(new Vector2(100f, 100f), TouchPhase.Stationary), new Touch(new Vector2(900f, 100f), TouchPhase.Stationary) };
        level.Run(1);
        Assert.True(level.playerAnim.GetBool("Blok"));
        Input.touches = new Touch[0];

        // Tilting to -0.8 on x for 20 frames is expected to drop the block, turn the player to 270
        // and set Forward.
        Input.acceleration = new Vector3(-0.8f, 0f, 0f);
        level.Run(20);
        Assert.False(level.playerAnim.GetBool("Blok"));
        Assert.Equal(270f, Yaw, 2);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.Forward));
    }

    [Theory]
    [InlineData(0f, "MiddleKickPump")]
    [InlineData(45f, "HighKickPump")]
    [InlineData(90f, "Jump")]
    [InlineData(135f, "DiagonalBecwardUp")]
    [InlineData(180f, "Beckward")]
    [InlineData(-45f, "LowKickPump")]
    [InlineData(-90f, "Down")]
    [InlineData(-135f, "DiagonalBecwardDown")]
    public void EachSwipeSectorGivesItsMove(float degrees, string move)
    {
        level.Run(5);
        level.inputChanger.IsPressed(0);
        level.Run(30);
        // Angles run counterclockwise from +x with y up, and each swipe is 200 pixels long, well
        // past the tap distance, so every case is read as a directional move.
        float r = degrees * Mathf.Deg2Rad;
        Vector2 start = new Vector2(600f, 300f);
        Swipe(start, start + new Vector2((float)System.Math.Cos(r), (float)System.Math.Sin(r)) * 200f);

        string[] moves = { "MiddleKickPump", "HighKickPump", "LowKickPump", "DiagonalBecwardUp", "Beckward", "DiagonalBecwardDown", "Down" };
        foreach (string m in moves)
        {
            // Pumps are floats and the other moves are bools, so a move counts as set if either
            // reading is true. Exactly the expected move must be set, except that Jump also sets
            // Down.
            bool set = level.playerAnim.GetBool(m) || level.playerAnim.GetFloat(m) > 0f;
            Assert.Equal(m == move || (move == "Jump" && m == "Down"), set);
        }
        // Only the Jump sector sets the vertical move to jumpSpeed.
        Assert.Equal(move == "Jump", level.controller.moveDirectionFloat.y == level.controller.jumpSpeed);
    }

    [Fact]
    public void ASwipeShorterThanTheTapDistancePunchesAndALongerOneKicks()
    {
        level.Run(5);
        level.inputChanger.IsPressed(0);
        level.Run(2);
        // A 99 pixel swipe still punches and a 101 pixel one kicks, so the tap distance lies
        // between the two.
        Swipe(new Vector2(600f, 300f), new Vector2(699f, 300f));
        Assert.Equal(0.5f, level.playerAnim.GetFloat(KeyTags.Animator.PunchPump));
        Assert.Equal(0f, level.playerAnim.GetFloat(KeyTags.Animator.MiddleKickPump));
        Swipe(new Vector2(600f, 300f), new Vector2(701f, 300f));
        Assert.Equal(1f, level.playerAnim.GetFloat(KeyTags.Animator.MiddleKickPump));
    }

    [Fact]
    public void Job03_FightWithAGamepad()
    {
        level.Run(5);
        level.inputChanger.IsPressed(2);
        level.Run(2);
        Input.PressButton("Fire3");
        Input.PressButton("Fire1");
        level.Run(1);
        // Precision 1 lets the pumps lose a frame of decay before the check.
        Assert.Equal(0.5f, level.playerAnim.GetFloat(KeyTags.Animator.PunchPump), 1);
        Assert.Equal(1f, level.playerAnim.GetFloat(KeyTags.Animator.LowKickPump), 1);

        // Fire9 keeps Blok on for as long as it is held and clears it one frame after release.
        Input.PressButton("Fire9");
        level.Run(1);
        Assert.True(level.playerAnim.GetBool("Blok"));
        level.Run(5);
        Assert.True(level.playerAnim.GetBool("Blok"));
        Input.ReleaseButton("Fire9");
        level.Run(1);
        Assert.False(level.playerAnim.GetBool("Blok"));

        Input.SetAxis("Horizontal", -1f);
        level.Run(20);
        Assert.Equal(270f, Yaw, 2);
        Input.SetAxis("Horizontal", 0f);
        // Vertical 1 is expected to set Down and start a jump at jumpSpeed on the same frame.
        Input.SetAxis("Vertical", 1f);
        level.Run(1);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.Down));
        Assert.Equal(level.controller.jumpSpeed, level.controller.moveDirectionFloat.y);
        Input.SetAxis("Vertical", 0f);
        // Tracks the peak height over 60 frames; the jump must rise 0.3 to 1 units and land back
        // at 0 within three decimals.
        float highest = 0f;
        for (int i = 0; i < 60; i++)
        {
            level.Run(1);
            highest = System.Math.Max(highest, level.player.transform.position.y);
        }
        Assert.InRange(highest, 0.3f, 1f);
        Assert.Equal(0f, level.player.transform.position.y, 3);
    }
}
