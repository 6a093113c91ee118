/*
 * Disables this component while no camera renders its object, and re-enables it once one does.
 */
using UnityEngine;

public class CameraInvisible : MonoBehaviour
{
    void OnBecameInvisible()
    {
        this.enabled = false;
    }

    void OnBecameVisible()
    {
        this.enabled = true;
    }
}
