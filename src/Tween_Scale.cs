/*
 * When the object starts, shrinks it once to zero scale over scaleTime using the chosen ease.
 */
using UnityEngine;
using MoreMountains.Tools;
using TMPro;
using DentedPixel;

public class Tween_Scale : MonoBehaviour
{
    public float scaleTime;
    public LeanTweenType easeType;

    void Start()
    {
        LeanTween.scale(gameObject, Vector3.zero, scaleTime).setEase(easeType);
    }
}
