/*
 * Pulses the Panini projection distance in a volume profile from pp_start to pp_end and back using
 * LeanTween. A pulse starts on Shake or when UpdateValues is ticked, and the flag is cleared so
 * each tick gives one pulse. Start must find the override in the profile.
 */
using System;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class PostProcess_Adjust : MonoBehaviour
{
    public VolumeProfile temp;
    public bool UpdateValues;

    [Header("PANINI PROJECTION")]
    public float pp_start;
    public float pp_end = 0.15f;
    public float pp_time = 0.05f;
    public LeanTweenType pp_easeType;
    PaniniProjection pp;
    // Start is called before the first frame update
    public void Start()
    {
        if (temp.TryGet(out PaniniProjection tempProject)) {
            pp = tempProject;
        }
        pp.distance.value = pp_start;
        pp.cropToFit.value = pp_start;

    }

    // Update is called once per frame
    public void Update()
    {
        if (UpdateValues)
        {
            UpdateValues = false;
            Shake();
        }
    }

    public void Shake() {
        // While any tween on this object is running, calls do nothing, so pulses never overlap.
        if (LeanTween.isTweening(gameObject)) { return; }
        pp.distance.value = pp_start;
        LeanTween.value(gameObject, Shake_Value, pp_start, pp_end, pp_time).setEase(pp_easeType).setOnComplete(Shake_Back);
    }

    private void Shake_Back() {
        // The return leg also takes pp_time, so a full pulse lasts twice pp_time.
        LeanTween.value(gameObject, Shake_Value, pp_end, pp_start, pp_time).setEase(pp_easeType).setOnComplete((Action) => {
            pp.distance.value = pp_start;
        });
    }

    void Shake_Value(float val, float ratio) {
        pp.distance.value = val;
    }
}
