/*
 * A single death screen that finds its panel in Awake, hides it and makes its buttons clickable.
 * While enabled, it listens for engine events and shows the panel when a GameOver event arrives.
 * Other code can hide the panel again or lock and unlock its buttons. After every level load the
 * panel is hidden and the buttons are re-enabled, so each new level starts without the death
 * screen.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using TMPro;
using UnityEngine.SceneManagement;
using MoreMountains.CorgiEngine;

public class Menu_Death :  MMSingleton<Menu_Death>, MMEventListener<CorgiEngineEvent>
{
    GameObject DeathPanel;

    protected override void Awake()
    {
        base.Awake();
        // Transform.Find only searches by this name, so the panel must be a child with exactly
        // this name, or the .gameObject access throws.
        DeathPanel = gameObject.transform.Find("Panel_Death").gameObject;
        DeathPanel.SetActive(false);
        EnableButtons();
    }
    void EnableDeathScreen()
    {
        DeathPanel.SetActive(true);
    }

    public void DisableDeathScreen()
    {
        DeathPanel.SetActive(false);
    }

    public void DisableButtons()
    {
        // Only the direct children of the panel's first child are scanned, so buttons nested
        // deeper are left as they are.
        foreach (Transform child in DeathPanel.transform.GetChild(0).transform)
        {
            if (child.GetComponent<Button>() != null)
            {
                child.GetComponent<Button>().interactable = false;
            }
        }
    }

    public void EnableButtons()
    {
        foreach (Transform child in DeathPanel.transform.GetChild(0).transform)
        {
            if (child.GetComponent<Button>() != null)
            {
                child.GetComponent<Button>().interactable = true;
            }
        }
    }


    void OnEnable()
    {
        this.MMEventStartListening<CorgiEngineEvent>();
    }

    void OnDisable()
    {
        this.MMEventStopListening<CorgiEngineEvent>();
    }

    public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
    {
        // Every event type other than GameOver falls through to default and is ignored.
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.GameOver:
                EnableDeathScreen();
                break;
            default:
                break;
        }
        return;
    }
    /// <summary>
    /// Unity calls this after a scene finishes loading, so the death screen from the previous level
    /// is cleared here.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        DeathPanel.SetActive(false);
        EnableButtons();
    }
}
