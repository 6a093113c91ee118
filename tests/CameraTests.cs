/*
 * Plays the game scene through clicks, waits, reloads and screen size changes, then checks the
 * camera's height and its viewport rect.
 */
using UnityEngine;
using Xunit;

public class CameraTests : GameTest
{
    static Transform CameraTransform => Object.FindObjectOfType<Camera>().transform;

    [Fact]
    public void CameraRisesWithThePlayerNeverFallsAndFindsTheNewPlayerAfterALoad()
    {
        Start("GameScene");
        Assert.Equal(1, CameraTransform.position.y);
        Run("click", "wait 0.5");
        float risen = CameraTransform.position.y;
        Assert.True(risen > 1);

        Run("wait 2");
        Assert.True(Player.transform.position.y < 0);
        Assert.True(CameraTransform.position.y >= risen);

        Run("send SceneManagerOD ReloadCurrentScene", "wait 1.1");
        Assert.Equal(1, CameraTransform.position.y, 3);
        Run("click", "wait 0.5");
        Assert.True(CameraTransform.position.y > 1);
    }

    [Theory]
    [InlineData(1080, 2400, 1f, 0.8f, 0f, 0.1f)]
    [InlineData(1920, 1080, 0.3164f, 1f, 0.3418f, 0f)]
    public void CameraKeepsANineBySixteenView(int width, int height, float w, float h, float x, float y)
    {
        Start("GameScene");
        Run($"screen {width} {height}", "wait 0.016", "screen 1080 1920");
        var rect = Object.FindObjectOfType<Camera>().rect;
        Assert.Equal(w, rect.width, 3);
        Assert.Equal(h, rect.height, 3);
        Assert.Equal(x, rect.x, 3);
        Assert.Equal(y, rect.y, 3);
    }
}
