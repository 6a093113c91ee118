/*
 * Moves its object back and forth in local space between firstPoint and secondPoint with
 * LeanTween. Each leg takes timeBetweenPoints after its own delay and ease. The mode depends on
 * whether a WaitForOthers sits on this object or a parent. Without one, each leg's completion
 * starts the next for an endless ping-pong. With one, each arrival plays the feedback, records the
 * next target in moveToFirst and calls waitFor.Finished. The next leg then starts only when
 * CanMove is called. GameOver and LoadNextScene events cancel the object's tweens.
 */
using UnityEngine;
using MoreMountains.Tools;
using MoreMountains.CorgiEngine;
using MoreMountains.Feedbacks;

public class Tween_MoveBetween : MonoBehaviour, MMEventListener<CorgiEngineEvent>
{
    [Header("Movement")]
    public Vector2 firstPoint;
    public Vector2 secondPoint;

    [Header("Time")]
    public float timeBetweenPoints;
    public float timeDelayFirstPoint;
    public float timeDelaySecondPoint;

    [Header("Ease Types")]
    public LeanTweenType easeTypeFirstPoint;
    public LeanTweenType easeTypeSecondPoint;

    [Header("ETC")]
    public bool PlayFeedbackFirstPoint = true;      // have the camera shake when you hit
    public bool PlayFeedbackSecondPoint = true;     // have the camera shake when you hit
    public MMFeedbacks JumpFeedback;                // Used for camera shaking only

    [Header("DON'T LEAVE THIS ON")]
    public bool SameYAxis;                          // don't worry about it, set on title screen

    /// <summary>
    /// When null, the object loops freely; when set, it pauses at each point until CanMove is
    /// called.
    /// </summary>
    WaitForOthers waitFor;                          // The parent object, calls for sequential events
    /// <summary>
    /// True means the object rests at secondPoint and the next CanMove heads for firstPoint.
    /// </summary>
    private bool moveToFirst;
                                  

    private void Start()
    {
        moveToFirst = false;

        waitFor = GetComponentInParent<WaitForOthers>();

        // Both points take the object's starting y, so the motion is purely horizontal.
        if (SameYAxis)        // This is for the Game Over Screen
        {
            firstPoint.y = transform.position.y;
            secondPoint.y = transform.position.y;
        }
        

        // JumpFeedback is initialized unconditionally, so it must be assigned even when both
        // feedback flags are off.
        JumpFeedback.Initialization();

        if (waitFor != null)
        {
            // The first leg always heads to firstPoint from wherever the object was placed. One
            // full cycle lasts 2 × timeBetweenPoints plus both delays, for example 2 × 1 + 0.5 +
            // 0.5 = 3 seconds.
            LeanTween.moveLocal(gameObject, firstPoint, timeBetweenPoints).setDelay(timeDelayFirstPoint).setEase(easeTypeFirstPoint).setOnComplete(MoveToSecondPoint_WAIT);
        }
        else
        {
            LeanTween.moveLocal(gameObject, firstPoint, timeBetweenPoints).setDelay(timeDelayFirstPoint).setEase(easeTypeFirstPoint).setOnComplete(MoveToSecondPoint);
        }
    }

    void MoveToFirstPoint()
    {
        // Cancelling first ensures only one movement tween runs, even if CanMove arrives while a
        // leg is still moving. It also clears any other LeanTween tween on this object.
        LeanTween.cancel(gameObject);
        if (waitFor != null)
        {
            LeanTween.moveLocal(gameObject, firstPoint, timeBetweenPoints).setDelay(timeDelayFirstPoint).setEase(easeTypeFirstPoint).setOnComplete(MoveToSecondPoint_WAIT);
        }
        else
        {
            // This runs when the leg to secondPoint completes, so the feedback marks arrival
            // there; that is why the second point's flag is checked.
            if (PlayFeedbackSecondPoint)
                JumpFeedback.PlayFeedbacks();
            LeanTween.moveLocal(gameObject, firstPoint, timeBetweenPoints).setDelay(timeDelayFirstPoint).setEase(easeTypeFirstPoint).setOnComplete(MoveToSecondPoint);
        }
    }

    void MoveToSecondPoint()
    {
        LeanTween.cancel(gameObject);
        if (waitFor != null)
        {
            LeanTween.moveLocal(gameObject, secondPoint, timeBetweenPoints).setDelay(timeDelaySecondPoint).setEase(easeTypeSecondPoint).setOnComplete(MoveToFirstPoint_WAIT);
        }
        else
        {
            // This runs on arrival at firstPoint, hence the first point's flag.
            if (PlayFeedbackFirstPoint)
                JumpFeedback.PlayFeedbacks();
            LeanTween.moveLocal(gameObject, secondPoint, timeBetweenPoints).setDelay(timeDelaySecondPoint).setEase(easeTypeSecondPoint).setOnComplete(MoveToFirstPoint);
        }
    }

    // SEQUENTIAL MOVEMENTS, USED FOR If*StateOverrideAnim.cs
    void MoveToFirstPoint_WAIT()
    {
        moveToFirst = true;
        // The object has just reached secondPoint, so the second point's flag governs this
        // feedback.
        if (PlayFeedbackSecondPoint)
            JumpFeedback.PlayFeedbacks();
        waitFor.Finished();
    }

    void MoveToSecondPoint_WAIT()
    {
        moveToFirst = false;
        if (PlayFeedbackFirstPoint)
            JumpFeedback.PlayFeedbacks();
        waitFor.Finished();
    }

    // CALLED BY PARENT CLASS, THIS IS IF WE WANT THE SECOND MOVEMENT TO BE SEQUENTIAL ( FUTURE USE )
    public void CanMove()
    {
        // The side chosen depends on the last arrival: the object heads for the point it is not
        // resting at.
        if (moveToFirst)
        {
            MoveToFirstPoint();
        }
        else
        {
            MoveToSecondPoint();
        }
    }

    void StopMovement()                 // Used to stop moving light
    {
        LeanTween.cancel(gameObject);
    }

    protected virtual void OnDrawGizmos()
    {

        // Gizmos also draw in edit mode, so with SameYAxis on, this writes the current y into both
        // fields even before play.
        if (SameYAxis)
        {
            firstPoint.y = transform.position.y;
            secondPoint.y = transform.position.y;
        }

        MMDebug.DrawGizmoPoint(firstPoint, 0.2f, Color.red);
        Gizmos.color = Color.white;
        Gizmos.DrawLine(firstPoint, secondPoint);
        MMDebug.DrawGizmoPoint(secondPoint, 0.2f, Color.red);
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
            // GameOver and LoadNextScene both cancel the tweens, leaving the object where it
            // stopped. LevelStart does nothing.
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
