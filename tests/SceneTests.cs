/*
 * Checks scene changes made through SceneManagerOD. Loading freezes the player and keeps normal
 * time, closes the transition panels, switches scenes, and reopens the panels. The same changer
 * instance carries over into the new scene. Exiting stops the running example.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class SceneTests : GameTest
{
    /// <summary>
    /// The asserts show this is -Screen.width when the panels are open and 0 when they are closed.
    /// </summary>
    static float TopPanelX => GameObject.Find("Panel_TransitionTop").transform.localPosition.x;

    [Fact]
    public void LoadingStopsThePlayerClosesThePanelsAndOpensThemInTheNewScene()
    {
        Start("MainMenu");
        var changer = Object.FindObjectOfType<SceneManagerOD>();
        Run("click", "wait 0.2", "send Menu_Start OpenStartMenu", "send SceneManagerOD LoadGameScene");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Player.GetComponent<Rigidbody2D>().isKinematic);
        Assert.Equal(Vector2.zero, Player.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(-Screen.width, TopPanelX);

        // At 1.02 s the panel has closed to 0 but the menu is still active, so the switch happens
        // only after closing.
        Run("wait 1.02");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Assert.Equal(0, TopPanelX, 3);

        Run("wait 0.1");
        Assert.Equal("GameScene", SceneManager.GetActiveScene().name);
        // The same SceneManagerOD instance is found after the load, so it survives the switch.
        Assert.Same(changer, Object.FindObjectOfType<SceneManagerOD>());
        Run("wait 1.1");
        Assert.Equal(-Screen.width, TopPanelX);

        Run("send SceneManagerOD LoadMenuScene", "wait 1.1");
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void ExitGameStopsTheExample()
    {
        Start("MainMenu");
        Run("send SceneManagerOD ExitGame", "wait 1");
        // Time.time stays 0 after exiting, because the example stops.
        Assert.Equal(0, Time.time);
    }
}
