/*
 * Checks the menus: the height readout, the pause, start, settings and customize panels, and the
 * death screen, including how panels and button locks look after a scene reload.
 */
using MoreMountains.CorgiEngine;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    static string HeightText => Object.FindObjectOfType<Menu_Score>().GetComponentInChildren<TextMeshProUGUI>().text;

    [Fact]
    public void HeightShowsTheHighestWholeYAndRestartsInANewGame()
    {
        Start("MainMenu");
        Assert.False(Shown("Panel_Height"));

        Start("GameScene");
        Assert.Equal("0", HeightText);
        // A jump of 10 peaks at 10² / (2 × 9.81) = 5.1.
        Run("click", "wait 1.5");
        Assert.True(Player.transform.position.y < 5);
        // The readout keeps the whole part of the peak, 5, even though the player has since fallen
        // below 5.
        Assert.Equal("5", HeightText);

        Run("send SceneManagerOD ReloadCurrentScene", "wait 1.1");
        // After the reload the readout restarts at 0, and the height panel is shown in the game
        // scene, unlike in the main menu.
        Assert.Equal("0", HeightText);
        Assert.True(Shown("Panel_Height"));
    }

    [Fact]
    public void PauseFreezesTimeUntilClosed()
    {
        Start("GameScene");
        // Pausing in the same step as the click freezes time before any frame moves the player, so
        // y stays at 0.
        Run("click", "send Menu_Pause OpenPauseMenu", "wait 0.5");
        Assert.Equal(0, Time.timeScale);
        Assert.True(Shown("Panel_Menu"));
        Assert.Equal(0, Player.transform.position.y);

        Run("send Menu_Pause ClosePauseMenu", "wait 0.1");
        Assert.Equal(1, Time.timeScale);
        Assert.False(Shown("Panel_Menu"));
        // Once the menu is closed, time runs again and the jump from the earlier click carries the
        // player up.
        Assert.True(Player.transform.position.y > 0);
    }

    [Fact]
    public void StartMenuShowsOnlyInTheMainMenuAndOpensClosesAndLocksItsButtons()
    {
        Start("GameScene");
        Assert.False(Shown("Panel_StartMenu"));
        Start("MainMenu");
        Assert.True(Shown("Panel_StartMenu"));

        // Menu_Start's ClosePauseMenu is what hides the start panel here.
        Run("send Menu_Start ClosePauseMenu");
        Assert.False(Shown("Panel_StartMenu"));
        Run("send Menu_Start OpenStartMenu");
        Assert.True(Shown("Panel_StartMenu"));
        // Opening the start menu stops time, as the pause menu does.
        Assert.Equal(0, Time.timeScale);

        Run("send Menu_Start DisableButtons");
        Assert.False(Find<Button>("Button_Play").interactable);
        Run("send Menu_Start EnableButtons");
        Assert.True(Find<Button>("Button_Play").interactable);
    }

    [Fact]
    public void SettingsAndCustomizePanelsOpenAndClose()
    {
        Start("MainMenu");
        Run("send Menu_Settings OpenSettingsMenu");
        Assert.True(Shown("Panel_SettingsMenu"));
        Run("send Menu_Settings CloseSettingsMenu", "send Menu_Customize OpenCustomizeMenu");
        Assert.False(Shown("Panel_SettingsMenu"));
        Assert.True(Shown("Panel_CustomizeMenu"));
        Run("send Menu_Customize CloseCustomizeMenu");
        Assert.False(Shown("Panel_CustomizeMenu"));
    }

    [Fact]
    public void DeathScreenShowsOnGameOverAndIsHiddenAndUsableAfterALoad()
    {
        Start("GameScene");
        Assert.False(Shown("Panel_Death"));
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
        Assert.True(Shown("Panel_Death"));

        Run("send Menu_Death DisableButtons");
        Assert.False(Find<Button>("Button_Retry").interactable);
        Run("send Menu_Death EnableButtons");
        Assert.True(Find<Button>("Button_Retry").interactable);

        // Buttons locked before the reload are interactable on the new death screen, so the lock
        // is not carried across the load.
        Run("send Menu_Death DisableButtons", "send SceneManagerOD ReloadCurrentScene", "wait 1.1");
        Assert.False(Shown("Panel_Death"));
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.GameOver);
        Assert.True(Find<Button>("Button_Retry").interactable);
    }
}
