/*
 * Persistent singleton that changes scenes behind a closing transition. Each load request runs
 * changeScene. It broadcasts LoadNextScene so listening objects stop moving, resets the time scale
 * and starts the closing animation on the Transition1 child. After 1.04 seconds it loads the
 * target scene. Because the object survives scene loads, OnLevelWasLoaded then opens that same
 * transition in the new scene. The transition children are looked up by name in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class SceneManagerOD : MMPersistentSingleton<SceneManagerOD>, MMEventListener<CorgiEngineEvent>
{
    #region MEMBERVARIABLES
    private const float WaitTime = 1.04f;

    private const string GameScene = "GameScene";
    private const string MainMenuScene = "MainMenu";

    private GameObject transitionGO_1;
    private GameObject transitionGO_2;
    private GameObject transitionGO_3;
    #endregion

    protected override void Awake()
    {
        base.Awake();
        
        transitionGO_1 = gameObject.transform.Find("Transition1").gameObject;
        transitionGO_2 = gameObject.transform.Find("Transition2").gameObject;
        transitionGO_3 = gameObject.transform.Find("Transition3").gameObject;
    }

    public void ReloadCurrentScene()
    {
        // The active scene's name is read now, so the same scene is loaded again from scratch.
        StartCoroutine(changeScene(SceneManager.GetActiveScene().name));
    }

    public void LoadMenuScene()
    {
        StartCoroutine(changeScene(MainMenuScene));
    }

    public void LoadGameScene()
    {
        StartCoroutine(changeScene(GameScene));
    }

    private IEnumerator changeScene(string sceneName)
    {
        CorgiEngineEvent.Trigger(CorgiEngineEventTypes.LoadNextScene);
        // WaitForSeconds runs on scaled time, so with a paused game (timeScale 0) the wait below
        // would never end.
        Time.timeScale = 1;

        SceneTransition1();

        // 1.04 seconds is slightly longer than the 1 second close tween in TransitionClose, so the
        // panels have met before the load.
        yield return new WaitForSeconds(WaitTime);

        SceneManager.LoadScene(sceneName);
    }

    #region IMPLEMENTATION OF TRANSITION
    void SceneTransition1()     // For Testing Purposes
    {
        transitionGO_1.GetComponent<TransitionClose>().PlayTransition();
    }

    #endregion

  
    public void ExitGame()
    {
        Application.Quit();
    }

    private void OnEnable()
    {
        // We start listening for CorgiEngineEvents. When one gets broadcasted, OnMMEvent will be triggered
        this.MMEventStartListening<CorgiEngineEvent>();
    }

    private void OnDisable()
    {
        // We stop listening for CorgiEngineEvents.
        this.MMEventStopListening<CorgiEngineEvent>();
    }

    public virtual void OnMMEvent(CorgiEngineEvent engineEvent)
    {
        switch (engineEvent.EventType)
        {
            case CorgiEngineEventTypes.LevelStart:              // Level Begin                
                break;
        }
    }


    /// <summary>
    /// Unity calls this after each scene load, and this object persists, so it opens the transition
    /// in every new scene.
    /// </summary>
    private void OnLevelWasLoaded(int level)
    {
        transitionGO_1.GetComponent<TransitionClose>().ExitTransition();
    }
}
