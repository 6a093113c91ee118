/*
 * Checks that the post-process pulses rise and return to zero once, and that particle effects keep
 * one shown child on each live particle and are destroyed about a second later.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using Xunit;

public class EffectTests : GameTest
{
    [Fact]
    public void PulsesGoOutAndBackOnceAndIgnoreRequestsMeanwhile()
    {
        Start("GameScene");
        var adjust = Object.FindObjectOfType<PostProcess_Adjust>();
        adjust.temp.TryGet(out PaniniProjection panini);
        adjust.temp.TryGet(out ChromaticAberration chromatic);
        Run("wait 0.016", "send PostProcess_Adjust Shake", "wait 0.033");
        float rising = panini.distance.value;
        Assert.InRange(rising, 0.01f, 0.14f);
        // Asked again mid-pulse, Shake leaves the value as it was, and the pulse still returns to
        // 0 about 0.13 seconds after it began.
        Run("send PostProcess_Adjust Shake");
        Assert.Equal(rising, panini.distance.value);
        Run("wait 0.05");
        Assert.InRange(panini.distance.value, 0.01f, 0.15f);
        Run("wait 0.05");
        Assert.Equal(0, panini.distance.value);

        Object.FindObjectOfType<PostProcess_ChromaticAb>().UpdateValues = true;
        Run("wait 0.05");
        Assert.InRange(chromatic.intensity.value, 0.01f, 0.15f);
        Run("wait 0.1");
        Assert.Equal(0, chromatic.intensity.value);
    }

    /// <summary>
    /// Pairs the i-th shown child with the i-th live particle, comparing world positions when world
    /// is true and local positions otherwise.
    /// </summary>
    static void AssertCopiesOnParticles(Transform effect, bool world)
    {
        var particles = new ParticleSystem.Particle[10];
        int count = effect.GetComponent<ParticleSystem>().GetParticles(particles);
        var shown = effect.Cast<Transform>().Where(c => c.gameObject.activeSelf).ToList();
        Assert.Equal(count, shown.Count);
        for (int i = 0; i < count; i++)
            Assert.Equal(particles[i].position, world ? shown[i].position : shown[i].localPosition);
    }

    [Fact]
    public void CopiesSitOnLiveParticlesAndTheEffectGoesWhenDone()
    {
        Start("GameScene");
        Climb();
        var world = Piece("Section_Start", "Effect");
        var local = Piece("Section_F1", "Effect");
        Run("wait 0.2");
        Assert.Equal(5, world.Cast<Transform>().Count());
        AssertCopiesOnParticles(world, true);
        AssertCopiesOnParticles(local, false);

        Run("wait 0.65");
        Assert.Equal(5, world.Cast<Transform>().Count());
        AssertCopiesOnParticles(world, true);
        Run("wait 0.2");
        // The stub's == makes a destroyed object equal null, so this shows the Start section's
        // effect is destroyed about 1.05 seconds after the climb.
        Assert.True(world == null);
    }
}
