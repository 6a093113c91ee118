/*
 * Plays the slow-down feedbacks when a collider tagged Player enters this 2D trigger and the
 * speed-up feedbacks when it leaves; colliders with other tags are ignored.
 */
using UnityEngine;
using MoreMountains.Feedbacks;

public class Enemy_TimeScale : MonoBehaviour
{
    public MMFeedbacks Feedback_SlowDown;
    public MMFeedbacks Feedback_SpeedUp;

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Feedback_SlowDown.PlayFeedbacks();
        }
    }

    void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.tag == "Player")
        {
            Feedback_SpeedUp.PlayFeedbacks();
        }
    }
}
