/*
 * Checks the player's input rules: space starts the game with a jump, clicks chain further jumps
 * only after a short pause, and A and D dash between three lanes. During a dash the body is held
 * still and kinematic.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    [Fact]
    public void SpaceStartsTheGameAndClicksChainJumpsAfterTheirPause()
    {
        Start("GameScene");
        var body = Player.GetComponent<Rigidbody2D>();
        Run("wait 0.1");
        // Before any input the body stays kinematic, so gravity does not move it.
        Assert.True(body.isKinematic);

        Run("press space", "wait 0.016");
        Assert.False(body.isKinematic);
        Assert.Equal(Player.jumpForce, body.velocity.y);
        Assert.Contains("Feedback Feedback_PlayerJump", Log);

        // A click 0.016 s after the first jump is ignored. Gravity has already pulled the speed
        // below jumpForce.
        Run("click", "wait 0.016");
        Assert.True(body.velocity.y < Player.jumpForce);

        // Once the 0.1 s pause has passed, a click resets the upward speed to exactly jumpForce.
        Run("wait 0.1", "click", "wait 0.016");
        Assert.Equal(Player.jumpForce, body.velocity.y);
    }

    [Fact]
    public void DashMovesOneLaneAndHoldsTheBodyStill()
    {
        Start("GameScene");
        var body = Player.GetComponent<Rigidbody2D>();
        // Midway through the dash the body is kinematic with zero velocity. About 0.1 s in, it has
        // arrived at the right lane, x 3.9, and is dynamic again.
        Run("click", "wait 0.2", "press D", "wait 0.05");
        Assert.True(body.isKinematic);
        Assert.Equal(Vector2.zero, body.velocity);

        Run("wait 0.05");
        Assert.Equal(3.9f, Player.transform.position.x, 3);
        Assert.Equal(CurrentPosition.right, Player.curPos);
        Assert.False(body.isKinematic);
        Assert.Contains("Feedback Feedback_PlayerDashRight", Log);
    }

    [Fact]
    public void DashWaitsForItsPauseAndStopsAtTheOuterLane()
    {
        Start("GameScene");
        // The D press comes only 0.1 s after A, so it is ignored and the player stays in the left
        // lane at -3.9.
        Run("click", "wait 0.1", "press A", "wait 0.1", "press D", "wait 0.2");
        Assert.Equal(-3.9f, Player.transform.position.x, 3);

        Run("press A", "wait 0.2");
        Assert.Equal(-3.9f, Player.transform.position.x, 3);
        Assert.Equal(CurrentPosition.left, Player.curPos);

        // Three D presses go left to middle, middle to right, and then stop at 3.9.
        Run("press D", "wait 0.2", "press D", "wait 0.2", "press D", "wait 0.2");
        Assert.Equal(3.9f, Player.transform.position.x, 3);
    }
}
