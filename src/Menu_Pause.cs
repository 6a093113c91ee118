/*
 * A pause menu that freezes gameplay by setting Time.timeScale to 0 while its panel is open, and
 * sets it back to 1 on close. The canPause flag controls whether the menu can open. A PlayerDeath
 * event clears the flag, and every level load sets it again and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using TMPro;
using MoreMountains.CorgiEngine;

public class Menu_Pause : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    GameObject MenuGO;
    bool canPause;

    void Awake()
    {
        canPause = true;

        MenuGO = gameObject.transform.Find("Panel_Menu").gameObject;
        MenuGO.SetActive(false);
    }

    public void OpenPauseMenu()
    {
        // While pausing is blocked the call does nothing, so the panel stays hidden and time keeps
        // running.
        if (!canPause)
            return;

        MenuGO.SetActive(true);
        Time.timeScale = 0;
    }

    public void ClosePauseMenu()
    {
        // Closing does not check canPause, so it always resumes time at normal speed.
        Time.timeScale = 1;
        MenuGO.SetActive(false);
    }

    public void DisablePauseMenu()
    {
        canPause = false;
    }


    public void EnablePauseMenu()
    {
        canPause = true;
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
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.PlayerDeath:
                DisablePauseMenu();                
                break;
            default:
                break;
        }
        return;
    }
    private void OnLevelWasLoaded(int level)
    {
        EnablePauseMenu();
        MenuGO.SetActive(false);
    }
}
