/*
 * Pulses the chromatic aberration intensity in a volume profile from ca_start to ca_end and back
 * using LeanTween. A pulse starts on Chromatic or when UpdateValues is ticked. Start must find the
 * override in the profile.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class PostProcess_ChromaticAb : MonoBehaviour
{
    public VolumeProfile temp;
    public bool UpdateValues;

    [Header("CHROMATIC ABERRATION")]
    public float ca_start;
    public float ca_end = 0.15f;
    public float ca_time = 0.05f;
    public LeanTweenType ca_easeType;
    ChromaticAberration ca;

    // Start is called before the first frame update
    public void Start()
    {
        if (temp.TryGet(out ChromaticAberration tempCA)) {
            ca = tempCA;
        }
        // Intensity starts at 0, not ca_start, so a nonzero ca_start first applies when a pulse
        // begins.
        ca.intensity.value = 0;
    }

    // Update is called once per frame
    public void Update()
    {
        if (UpdateValues)
        {
            UpdateValues = false;
            Chromatic();
        }
    }


    public void Chromatic() {
        // Calls made while any tween on this object is running are ignored.
        if (LeanTween.isTweening(gameObject)) { return; }
        ca.intensity.value = ca_start;
        LeanTween.value(gameObject, Chromatic_Value, ca_start, ca_end, ca_time).setEase(ca_easeType).setOnComplete(Chromatic_Back);
    }

    private void Chromatic_Back() {
        LeanTween.value(gameObject, Chromatic_Value, ca_end, ca_start, ca_time).setEase(ca_easeType).setOnComplete((Action) => {
            ca.intensity.value = ca_start;
        });
    }

    void Chromatic_Value(float val, float ratio) {
        ca.intensity.value = val;
    }
}
