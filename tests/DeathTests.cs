/*
 * Checks that touching an enemy ends the run and freezes the hazards and the pause menu, and that
 * the respawn timer returns the player, camera, sprite and light to the start.
 */
using MoreMountains.CorgiEngine;
using UnityEngine;
using UnityEngine.Experimental.Rendering.Universal;
using Xunit;

public class DeathTests : GameTest
{
    [Fact]
    public void AnEnemyEndsTheRunAndStopsTheHazards()
    {
        Start("GameScene");
        Climb();
        var mover = GameObject.Find("Mover").transform;
        PutPlayerAt(mover.position.x, mover.position.y);
        Run("wait 0.016");
        Assert.True(Shown("Panel_Death"));
        Assert.False(Player.playerSprite.activeSelf);
        Assert.Equal(0, Player.light2D.intensity);
        // The death feedback is read from the console output that GameTest collects.
        Assert.Contains("Feedback Feedback_PlayerDeath", Log);

        float stopped = mover.localPosition.x;
        Run("send Menu_Pause OpenPauseMenu", "wait 0.5");
        Assert.False(Shown("Panel_Menu"));
        Assert.Equal(stopped, mover.localPosition.x);
    }

    [Fact]
    public void RespawnTimerBringsThePlayerAndCameraBackToTheStart()
    {
        Start("GameScene");
        Run("click", "wait 1");
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.PlayerDeath);
        // With a one-second timer, the player is still away from the start at 0.9 seconds and is
        // back once the extra 0.1 completes the second.
        Run("send GameManager RespawnTimer 1", "wait 0.9");
        Assert.NotEqual(Vector3.zero, Player.transform.position);

        Run("wait 0.1");
        Assert.Equal(Vector3.zero, Player.transform.position);
        Assert.Equal(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(1, Object.FindObjectOfType<Camera>().transform.position.y);
        Assert.True(Player.playerSprite.activeSelf);
        Assert.Equal(1, Player.GetComponentInChildren<Light2D>().intensity);
    }
}
