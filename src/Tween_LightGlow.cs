/*
 * Pulses a 2D light's intensity back and forth forever between two values using LeanTween. Start
 * sets the top value, then Light_Shake and Light_ShakeBack each tween one way and start the other
 * when they complete. The callback copies each tweened value onto the light.
 */
using UnityEngine;
using MoreMountains.Tools;
using TMPro;
using DentedPixel;
using UnityEngine.Experimental.Rendering.Universal;

public class Tween_LightGlow : MonoBehaviour
{
    public Light2D light2D;
    [Range(0f, 1f)]
    public float topIntensity;
    [Range(0f, 1f)]
    public float botIntensity;
    /// <summary>
    /// Length of each one-way tween, so a full pulse from top to bottom and back takes twice this.
    /// </summary>
    public float time;
    public LeanTweenType easeType;

    void Start()
    {
        light2D.intensity = topIntensity;
        Light_Shake();
    }
    public void Light_Shake()
    {
        LeanTween.value(gameObject, Light_Value, topIntensity, botIntensity, time).setEase(easeType).setOnComplete(Light_ShakeBack);
    }

    void Light_ShakeBack()
    {
        LeanTween.value(gameObject, Light_Value, botIntensity, topIntensity, time).setEase(easeType).setOnComplete(Light_Shake);
    }

    /// <summary>
    /// Only the tweened value is used; the ratio of progress that LeanTween also passes is ignored.
    /// </summary>
    void Light_Value(float val, float ratio)
    {
        light2D.intensity = val;
    }
}
