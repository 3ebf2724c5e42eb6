/*
 * Tests player movement on a fresh level. Settle lets the player land over 30 frames, disables the
 * virtual buttons and runs 15 more frames. After that the tests drive the controller directly
 * through Move, AddStep, xForce and Values.layerZ and check position, yaw and animator flags.
 */
using UnityEngine;
using Xunit;

public class MovementTests : Scene
{
    readonly Level level;

    public MovementTests()
    {
        level = Level.Build();
    }

    void Settle()
    {
        level.Run(30);
        level.virtualButtons.enabled = false;
        level.Run(15);
    }

    [Fact]
    public void Job06_PlayerMovement()
    {
        // Starting at y 2 and z 3, the player should settle grounded at y 0 with z pulled to the
        // default lane 0.
        level.player.transform.position = new Vector3(-20f, 2f, 3f);
        Settle();
        Assert.True(level.controller.player.isGrounded);
        Assert.Equal(0f, level.player.transform.position.y);
        Assert.Equal(0f, level.player.transform.position.z);
        // One frame after being lifted to y 1 the player is still above 0.9, so the fall back is
        // gradual.
        level.player.transform.position = new Vector3(-20f, 1f, 0f);
        level.Run(1);
        Assert.True(level.player.transform.position.y > 0.9f);
        level.Run(45);

        // Full input turns the player to 270 or 90 and sets Forward, but 0.2 does not set Forward.
        // The 15-frame waits let each turn be taken.
        level.controller.Move(-1f);
        Assert.Equal(270f, level.player.transform.eulerAngles.y, 2);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.Forward));
        level.Run(15);
        level.controller.Move(1f);
        Assert.Equal(90f, level.player.transform.eulerAngles.y, 2);
        level.Run(15);
        level.controller.Move(0.2f);
        Assert.False(level.playerAnim.GetBool(KeyTags.Animator.Forward));

        Vector3 start = level.player.transform.position;
        // AddStep 0.2 moves the player 0.05 to 0.1 units over 30 frames, and xForce 1 moves it 0.4
        // to 0.6 units over 90.
        level.controller.AddStep(0.2f);
        level.Run(30);
        Assert.InRange(level.player.transform.position.x - start.x, 0.05f, 0.1f);
        start = level.player.transform.position;
        level.controller.xForce = 1f;
        level.Run(90);
        Assert.InRange(level.player.transform.position.x - start.x, 0.4f, 0.6f);

        // A new layerZ is applied to the player's z on the next frame.
        Values.layerZ = -5f;
        level.Run(1);
        Assert.Equal(-5f, level.player.transform.position.z);

        // An obstacle trigger with ObstaclesAvoiding placed on the player is expected to set
        // JumpDown.
        GameObject obstacle = new GameObject("Obstacle");
        obstacle.transform.position = level.player.transform.position;
        obstacle.AddComponent<BoxCollider>().isTrigger = true;
        obstacle.AddComponent<ObstaclesAvoiding>();
        level.Run(1);
        Assert.True(level.playerAnim.GetBool(KeyTags.Animator.JumpDown));
    }

    [Fact]
    public void TurningHappensOnlyFromTheOtherSideAndDirectionIsSampledOncePerTiltWait()
    {
        Settle();
        level.controller.Move(1f);
        Assert.Equal(90f, level.player.transform.eulerAngles.y, 2);
        Assert.Equal(MoveDirection.right, level.controller.moveDirection);
        // A reverse Move right after a turn is ignored, with the yaw still at 90; after 15 frames
        // the same input switches the direction to left.
        level.controller.Move(-1f);
        Assert.Equal(90f, level.player.transform.eulerAngles.y, 2);
        level.Run(15);
        level.controller.Move(-1f);
        Assert.Equal(MoveDirection.left, level.controller.moveDirection);
    }
}
