/*
 * Spins its object endlessly around the local Z axis, one full turn per speed seconds, each turn
 * following timeDelay and easeType. Start fixes the direction, overwriting RotationDirection with
 * a coin flip when randomDirection is set. RotateLeft turns +360 degrees and RotateRight −360, and
 * each restarts itself when a turn completes. GameOver and LoadNextScene cancel the spin.
 */
using UnityEngine;

using MoreMountains.Tools;
using MoreMountains.CorgiEngine;

public class Tween_Rotate : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    public bool randomDirection;
    public RotateDirection RotationDirection;
    public LeanTweenType easeType;
    public float timeDelay;

    public float speed = 3;

    void Start()
    {
        if (randomDirection)
        {
            // The integer Range(0, 2) returns 0 or 1, giving each direction an even chance.
            int rand = Random.Range(0, 2);
            if (rand == 1)
                RotationDirection = RotateDirection.left;
            else
                RotationDirection = RotateDirection.right;
        }

        if (RotationDirection == RotateDirection.left)
            RotateLeft();
        else
            RotateRight();
    }

    private void RotateLeft()
    {
        // Each turn is a new tween, so the delay repeats before every turn: with timeDelay 1 and
        // speed 3, one revolution takes 4 seconds.
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), 360, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateLeft);
    }

    private void RotateRight()
    {
        // A negative angle turns the other way around the same Z axis.
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), -360, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateRight);
    }

    void StopMovement()                 // Used to stop rotating
    {
        // Cancelling leaves the object at whatever angle it had reached, mid-turn if need be.
        LeanTween.cancel(gameObject);
    }

    #region ON EVENT SETTINGS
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
            case CorgiEngineEventTypes.GameOver:                // Stop Movement
                StopMovement();
                return;

            case CorgiEngineEventTypes.LoadNextScene:           // Scene change
                StopMovement();
                return;

            case CorgiEngineEventTypes.LevelStart:              // Level Start
                return;
        }
    }
    #endregion
}
