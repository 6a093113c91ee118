/*
 * Checks the tweens on the title screen and in the game. Letters move in turn, shapes rotate or
 * swing, a scale shrinks once, and a glow pulses. Movers and rotators must freeze when a scene
 * load starts or when the engine's GameOver event fires. Each test reads local transforms or light
 * intensity at fixed times, so the waits encode the tween durations.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

public class TweenTests : GameTest
{
    /// <summary>
    /// GameObject.Find returns null when no active object has the name, so a missing name throws
    /// here.
    /// </summary>
    static Transform Named(string name) => GameObject.Find(name).transform;

    [Fact]
    public void TitleScreenHoldsThePlayerAndMovesItsPieces()
    {
        Start("MainMenu");
        Run("wait 1");
        Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.True(Shown("Panel_StartMenu"));
        Assert.False(Shown("Panel_Height"));
        Assert.NotEqual(0, Named("Title_Letter2").localPosition.x);
        Assert.NotEqual(0, Named("Title_Rotate").localEulerAngles.z);
        Assert.True(Named("Title_Scale").localScale.x < 1);
        Assert.True(Named("Title_Glow").GetComponent<Light2D>().intensity < 1);
    }

    [Fact]
    public void MoversWaitForEachOtherShakeAndStopOnGameOverAndSceneChange()
    {
        Start("MainMenu");
        // At 0.75 s the first letter has arrived at -1 while the second is still on its way
        // between -1.9 and -1.1.
        Run("wait 0.75");
        Assert.Equal(-1, Named("Title_Letter1").localPosition.x, 3);
        Assert.InRange(Named("Title_Letter2").localPosition.x, -1.9f, -1.1f);
        Assert.Contains("Feedback Feedback_TitleShake", Log);

        Run("wait 0.5");
        // By 1.25 s the first letter has moved on past -1.
        Assert.True(Named("Title_Letter1").localPosition.x > -1);
        Run("send SceneManagerOD LoadGameScene", "wait 0.5");
        // Once the game scene load starts, the letter must not move between these two readings.
        float stopped = Named("Title_Letter1").localPosition.x;
        Run("wait 0.3");
        Assert.Equal(stopped, Named("Title_Letter1").localPosition.x);

        Start("GameScene");
        Climb();
        var mover = Named("Mover");
        Run("wait 1.3");
        Assert.InRange(mover.localPosition.x, -3.5f, -0.5f);
        Assert.Contains("Feedback Feedback_Shake", Log);
        // Firing GameOver must freeze the mover, so two readings 0.5 s apart are equal.
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
        stopped = mover.localPosition.x;
        Run("wait 0.5");
        Assert.Equal(stopped, mover.localPosition.x);

        Run("send Mover OnDrawGizmos");
        // The backreference \1 requires both ends of the gizmo line to share one y, spanning x
        // from -3.9 to 3.9.
        Assert.Matches(@"Gizmo line \(-3\.90, (\d+)\.00, 0\.00\) to \(3\.90, \1\.00, 0\.00\)", Log);
    }

    [Fact]
    public void RotatorsTurnOrSwingAndStopOnGameOverAndSceneChange()
    {
        Start("MainMenu");
        var swing = Named("Title_Rotate");
        Run("wait 1.02");
        // The swing reaches 180 at 1.02 s and returns to 0 one second later.
        Assert.Equal(180, swing.localEulerAngles.z, 3);
        Run("wait 1");
        Assert.Equal(0, swing.localEulerAngles.z, 3);
        Run("send SceneManagerOD LoadGameScene", "wait 0.5");
        float stopped = swing.localEulerAngles.z;
        Run("wait 0.3");
        Assert.Equal(stopped, swing.localEulerAngles.z);

        Start("GameScene");
        Climb();
        var rotator = Named("Rotator");
        Run("wait 1.5");
        // About 180 degrees after 1.5 s and 540 after 4.5 s means a steady turn of 120 degrees per
        // second.
        Assert.InRange(System.Math.Abs(rotator.localEulerAngles.z), 170, 190);
        Run("wait 3");
        Assert.InRange(System.Math.Abs(rotator.localEulerAngles.z), 530, 550);
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
        stopped = rotator.localEulerAngles.z;
        Run("wait 1");
        Assert.Equal(stopped, rotator.localEulerAngles.z);
    }

    [Fact]
    public void ScaleShrinksOnceAndGlowPingPongs()
    {
        Start("MainMenu");
        var glow = Named("Title_Glow").GetComponent<Light2D>();
        Run("wait 1.02");
        // The glow falls to 0.4 by 1.02 s and is back at 1 by 2.04 s.
        Assert.Equal(0.4f, glow.intensity, 3);
        Run("wait 1.02");
        Assert.Equal(1, glow.intensity, 3);
        // The scale shrinks once to zero and stays there.
        Assert.Equal(Vector3.zero, Named("Title_Scale").localScale);
        Run("wait 1");
        Assert.Equal(Vector3.zero, Named("Title_Scale").localScale);
    }
}
