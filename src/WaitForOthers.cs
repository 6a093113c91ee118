/*
 * Counts its direct children at Start and waits until Finished has been called that many times. It
 * then resets the count and tells every child's Tween_MoveBetween that it can move.
 */
using UnityEngine;

public class WaitForOthers : MonoBehaviour
{
    public int waitFor;
    public int curFinished;

    void Start()
    {
        waitFor = 0;
        curFinished = 0;
        foreach (Transform child in transform)
        {
            waitFor++;
        }
    }

    public void Finished()
    {
        curFinished++;
        // With no children, waitFor is 0, so the first call starts the movement at once.
        if(curFinished >= waitFor)
        {
            curFinished = 0;
            AllCanMove();
        }
    }

    void AllCanMove()
    {
        foreach (Transform child in transform)
        {
            // Every direct child must have a Tween_MoveBetween, or GetComponent returns null and
            // this call throws.
            child.GetComponent<Tween_MoveBetween>().CanMove();
        }
    }
}
