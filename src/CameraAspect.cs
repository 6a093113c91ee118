/*
 * Fits the attached camera's viewport to a centred 9:16 area once at start, leaving bars above and
 * below on taller screens or at the sides on wider ones.
 */
using MoreMountains.Tools;
using UnityEngine;

public class CameraAspect : MMPersistentSingleton<CameraAspect>
{
    void Start()
    {
        float targetRatio = 9f / 16f;

        float currentRatio = (float)Screen.width / Screen.height / targetRatio;

        Camera mainCamera = GetComponent<Camera>();

        // For example, 1080x2400 gives 0.8, so height 0.8 and y 0.1; 1200x1600 gives 1.333, so
        // width 0.75 and x 0.125.
        if (currentRatio < 1.0f)
        {
            Rect rect = mainCamera.rect;
            rect.width = 1.0f;
            rect.height = currentRatio;
            rect.x = 0;
            rect.y = (1.0f - currentRatio) / 2;
            mainCamera.rect = rect;
        }
        else
        {
            float width = 1.0f / currentRatio;

            Rect rect = mainCamera.rect;
            rect.width = width;
            rect.height = 1.0f;
            rect.x = (1.0f - width) / 2;
            rect.y = 0;
            mainCamera.rect = rect;
        }
    }
}
