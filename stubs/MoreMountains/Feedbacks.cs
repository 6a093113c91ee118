// Stand-in for MoreMountains' MMFeedbacks: feedbacks are camera shakes, sounds and the like, so
// playing one only logs the feedback's object name.
using UnityEngine;

namespace MoreMountains.Feedbacks
{
    public class MMFeedbacks : MonoBehaviour
    {
        public void Initialization()
        {
        }

        public void Initialization(GameObject owner)
        {
        }

        public void PlayFeedbacks() => Debug.Log("Feedback " + name);
    }
}
