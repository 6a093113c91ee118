/*
 * Swings an object back and forth around its local z axis without end, using LeanTween. Start
 * picks the first direction from RotationDirection and the size of the swing from rotate360, which
 * gives 360 degrees when set and 180 otherwise. Each rotate method starts a tween that waits
 * timeDelay, turns by that angle and, when it completes, calls the opposite method, so each pair
 * keeps calling each other. While enabled, the object listens for engine events and cancels its
 * tweens on GameOver or LoadNextScene.
 */
using UnityEngine;
using MoreMountains.CorgiEngine;
using MoreMountains.Tools;
using TMPro;
using DentedPixel;

public class Tween_RotateBack : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    public bool rotate360 = true; 
    public RotateDirection RotationDirection;
    /// <summary>
    /// Passed as the duration of each swing, so a larger value makes the rotation slower.
    /// </summary>
    public float speed = 3;
    public LeanTweenType easeType;
    /// <summary>
    /// Applied before every swing, not only the first.
    /// </summary>
    public float timeDelay;


    void Start()
    {
        // Any value other than left starts with the negative-angle rotation.
        if (RotationDirection == RotateDirection.left)
        {
            if (rotate360)
            {
                RotateLeft360();
            }
            else
            {
                RotateLeft180();
            }
        }
        else
        {
            if (rotate360)
            {
                RotateRight360();
            }
            else
            {
                RotateRight180();
            }
        }
    }

    void RotateLeft180()
    {
        // Turning +180 and then −180 brings the object back to where it started, so it rocks
        // between two fixed angles instead of drifting.
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), 180, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateRight180);
    }

    void RotateRight180()
    {
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), -180, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateLeft180);
    }

    void RotateLeft360()
    {
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), 360, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateRight360);
    }

    void RotateRight360()
    {
        LeanTween.rotateAroundLocal(gameObject, new Vector3(0, 0, 1), -360, speed).setDelay(timeDelay).setEase(easeType).setOnComplete(RotateLeft360);
    }

    void StopMovement()
    {
        // Cancelling every tween on this object also drops the pending completion callback, which
        // ends the alternating chain.
        LeanTween.cancel(gameObject);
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
            case CorgiEngineEventTypes.GameOver:
                StopMovement();
                break;
            default:
                break;
            // This case still matches even though it comes after default, because the order of
            // labels in a C# switch does not affect which one is taken.
            case CorgiEngineEventTypes.LoadNextScene:
                StopMovement();
                break;
        }
        return;
    }
}
