/*
 * A start menu panel that is shown only in the scene named MainMenu and hidden everywhere else.
 * This check runs in Awake and again after each level load, and both times the panel's buttons are
 * made clickable. OpenStartMenu stops time by setting Time.timeScale to 0, and ClosePauseMenu sets
 * it back to 1 and hides the panel. The menu registers for engine events while enabled, but its
 * handler ignores every event.
 */
using UnityEngine;
using UnityEngine.UI;
using MoreMountains.Tools;
using TMPro;
using MoreMountains.CorgiEngine;
using UnityEngine.SceneManagement;

public class Menu_Start : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    GameObject MenuGO;

    void Awake()
    {
        MenuGO = gameObject.transform.Find("Panel_StartMenu").gameObject;
        // The scene name is compared as a plain string, so renaming the scene changes which branch
        // runs.
        if (SceneManager.GetActiveScene().name == "MainMenu")
        {
            MenuGO.SetActive(true);
        }
        else
        {
            MenuGO.SetActive(false);
        }
        EnableButtons();
    }

    public void OpenStartMenu()
    {
        MenuGO.SetActive(true);
        Time.timeScale = 0;
    }

    public void ClosePauseMenu()
    {
        Time.timeScale = 1;
        MenuGO.SetActive(false);
    }

    public void DisableButtons()
    {
            // Only buttons directly under the panel's first child are touched.
            foreach (Transform child in MenuGO.transform.GetChild(0).transform)
            {
                if (child.GetComponent<Button>() != null)
                {
                    child.GetComponent<Button>().interactable = false;
                }
            }
    }
    
    public void EnableButtons()
    {
            foreach (Transform child in MenuGO.transform.GetChild(0).transform)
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
        // Every event type returns at once, and nothing here reacts to it.
        return;
    }
    private void OnLevelWasLoaded(int level)
    {
        if(SceneManager.GetActiveScene().name == "MainMenu")
        {
            MenuGO.SetActive(true);
        } else
        {
            MenuGO.SetActive(false);
        }

        EnableButtons();
    }
}
