/*
 * Drives the game scene through scripted steps and checks how its pieces react: the jump pad, the
 * pickup, the slow zone, the laser and the off-camera script. Each test starts a scene and feeds
 * Run a list of step strings such as clicks, waits and sent messages. It moves the player with
 * PutPlayerAt and then asserts body velocity, component state or lines written to Log. The timings
 * in the waits are what the assertions depend on, so changing a piece's durations means changing
 * these waits too.
 */
using UnityEngine;
using Xunit;

public class PieceTests : GameTest
{
    [Fact]
    public void PadsLaunchFromTheirCentreLockInputAndIgnoreThePlayerWhileCooling()
    {
        Start("GameScene");
        var body = Player.GetComponent<Rigidbody2D>();
        var pad = Piece("Section_Start", "JumpPad_small");
        var jumpPad = pad.GetComponent<JumpPad>();
        // The click starts the game before the player is placed on the pad.
        Run("click", "wait 0.016");
        PutPlayerAt(-3.5f, 4.8f);
        Run("wait 0.033");
        // The launch sets an exact upward speed of 32, and the player is snapped onto the pad's
        // own position.
        Assert.Equal(32f, body.velocity.y);
        Assert.Equal(pad.position, Player.transform.position);
        Assert.Equal(jumpPad.DeactiveColor, pad.Find("Sprite_Background").GetComponent<SpriteRenderer>().color);
        Assert.Contains("Feedback JumpPad_Feedback", Log);

        // This click comes while the pad has control, so the speed must stay above jumpForce
        // instead of being reset to a normal jump.
        Run("click", "wait 0.016");
        Assert.True(body.velocity.y > Player.jumpForce);

        // While the pad is cooling, landing on it again neither snaps x to the pad nor relaunches,
        // so the speed stays below 32.
        PutPlayerAt(-3.5f, 4.8f);
        Run("wait 0.033");
        Assert.Equal(-3.5f, Player.transform.position.x);
        Assert.True(body.velocity.y < 32);

        // About 1.2 s later the pad shows ActiveColor again. The point at (3.5, 14.8) is expected
        // to launch at 38, so the launch speed is not always 32.
        Run("wait 1.2");
        Assert.Equal(jumpPad.ActiveColor, pad.Find("Sprite_Triangle").GetComponent<SpriteRenderer>().color);
        PutPlayerAt(3.5f, 14.8f);
        Run("wait 0.033");
        Assert.Equal(38f, body.velocity.y);

        Run("send JumpPad_small OnDrawGizmos");
        Assert.Contains("Gizmo line (-3.90, 5.00, 0.00) to (-3.90, 12.00, 0.00)", Log);
    }

    [Fact]
    public void OnlyThePlayerTakesAPickup()
    {
        Start("GameScene");
        Run("wait 0.016");
        var pickup = Piece("Section_Start", "Collectable").gameObject;
        // With the player's collider off, overlapping the pickup must not take it. Unity's
        // overloaded != null then reports that the object still exists.
        Player.GetComponent<BoxCollider2D>().enabled = false;
        PutPlayerAt(0, 13);
        Run("wait 0.05");
        Assert.True(pickup != null);

        Player.GetComponent<BoxCollider2D>().enabled = true;
        Run("wait 0.016");
        // After the collider is turned back on, the destroyed pickup compares equal to null.
        Assert.True(pickup == null);
    }

    [Fact]
    public void SlowZonePlaysSlowDownOnEnterAndSpeedUpOnExit()
    {
        Start("GameScene");
        Climb();
        float zone = GameObject.Find("SlowZone").transform.position.y;
        PutPlayerAt(0, zone);
        Run("wait 0.05");
        Assert.Contains("Feedback Feedback_SlowDown", Log);
        Assert.DoesNotContain("Feedback Feedback_SpeedUp", Log);

        // Three units above the zone counts as outside it, which plays the speed-up feedback.
        PutPlayerAt(0, zone + 3);
        Run("wait 0.016");
        Assert.Contains("Feedback Feedback_SpeedUp", Log);
    }

    [Fact]
    public void LaserChargesFiresAndCoolsDownOverAndOver()
    {
        Start("GameScene");
        Climb();
        var laser = GameObject.Find("LaserBeam").GetComponent<LaserBeam>();
        GameObject charge = laser.ChargeBeam_GO, beam = laser.Beam_GO;
        // The asserted timeline runs from the start of the waits. At 1 s both parts are off. At 2
        // s it is charging, with scale between 0.11 and 0.49. At 2.75 s only the beam is on.
        Run("wait 1");
        Assert.False(charge.activeSelf || beam.activeSelf);

        Run("wait 1");
        Assert.True(charge.activeSelf && !beam.activeSelf);
        Assert.InRange(charge.transform.localScale.x, 0.11f, 0.49f);

        Run("wait 0.75");
        Assert.True(beam.activeSelf && !charge.activeSelf);

        // At 3.25 s both parts are off and their scales are back at 0.1. At 4.25 s charging starts
        // again.
        Run("wait 0.5");
        Assert.False(charge.activeSelf || beam.activeSelf);
        Assert.Equal(0.1f, charge.transform.localScale.x);
        Assert.Equal(0.1f, beam.transform.localScale.x);

        Run("wait 1");
        Assert.True(charge.activeSelf);
    }

    [Fact]
    public void OffCameraScriptIsDisabledUntilSeenAgain()
    {
        Start("GameScene");
        Climb();
        var script = GameObject.Find("Rotator").GetComponent<CameraInvisible>();
        // Sending the messages directly stands in for the camera losing and regaining sight of the
        // object.
        Run("send Rotator OnBecameInvisible");
        Assert.False(script.enabled);
        Run("send Rotator OnBecameVisible");
        Assert.True(script.enabled);
    }
}
