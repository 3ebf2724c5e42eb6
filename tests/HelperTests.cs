/*
 * Tests the two helper buttons on a fresh level. Pressing one shows its object and disables the
 * button's Button and Image. The object acts on the level, then deactivates after a set number of
 * frames, and the button comes back after that.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : Scene
{
    readonly Level level;

    public HelperTests()
    {
        level = Level.Build();
    }

    [Fact]
    public void Job13_TheShadowHelperKicksAnEnemyAndLeavesAfterItsLifetime()
    {
        Level.Foe adam = level.enemies[0];
        adam.root.transform.position = new Vector3(1.5f, 0f, 0f);
        level.Run(5);
        // The helper appears at the player's position and the button is hidden, so it cannot be
        // pressed again while the helper is out.
        level.noobButton.ButtonPressed();
        Assert.True(level.noob.activeSelf);
        Assert.Equal(level.player.transform.position, level.noob.transform.position);
        Assert.False(level.noobButton.GetComponent<Button>().enabled);
        Assert.False(level.noobButton.GetComponent<Image>().enabled);

        level.Run(2);
        // SendMessage calls HitPush by name on the helper's components; adam is expected to lose
        // 25 health and be ragdolled.
        level.noob.SendMessage("HitPush");
        Assert.Equal(75f, adam.hp.health);
        Assert.True(adam.ragdoll.ragdolled);

        // The helper is still active after 280 frames and gone by 310, when the button is enabled
        // again and isButtonPressed is cleared.
        level.Run(280);
        Assert.True(level.noob.activeSelf);
        level.Run(30);
        Assert.False(level.noob.activeSelf);
        Assert.True(level.noobButton.GetComponent<Button>().enabled);
        Assert.False(level.noobButton.isButtonPressed);
    }

    [Fact]
    public void Job14_TheEnergyBallFliesTheWayThePlayerFacesAndTheButtonReturnsLater()
    {
        level.Run(5);
        // Holding the left button for 20 frames turns the player to face left, so the ball should
        // fly toward -x from the right fist.
        Input.touches = new Touch[] { new Touch(Level.Centre(level.left), TouchPhase.Began) };
        level.Run(20);
        Input.touches = new Touch[] { new Touch(Level.Centre(level.left), TouchPhase.Ended) };
        level.Run(1);
        Input.touches = new Touch[0];
        Assert.Equal(MoveDirection.left, level.controller.moveDirection);
        Vector3 hand = level.rightFist.position;
        level.powerBall.ButtonPressed();
        Assert.Equal(hand, level.ball.transform.position);
        Assert.False(level.powerBall.GetComponent<Button>().enabled);
        level.Run(30);
        Assert.True(level.ball.transform.position.x < hand.x - 2f);

        level.Run(100);
        Assert.False(level.ball.activeSelf);
        // Counted from the press, the button is still disabled after 410 frames and enabled again
        // by 440.
        level.Run(280);
        Assert.False(level.powerBall.GetComponent<Button>().enabled);
        level.Run(30);
        Assert.True(level.powerBall.GetComponent<Button>().enabled);
        Assert.True(level.powerBall.GetComponent<Image>().enabled);
    }
}
