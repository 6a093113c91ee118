/*
 * Runs an endless charge-then-fire cycle on two child objects. Start records both original scales,
 * hides both children and enters the cycle after timeDelayStart. Each cycle resets and hides both
 * beams, waits timeDelayCharge, then grows the charge beam's X scale to chargeBeamScale. When that
 * tween completes, ShootBeam swaps in Beam_GO and grows it to laserBeamScale. That tween's
 * completion calls CoolDown again, so tween callbacks chain the loop and nothing in this class
 * stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LaserBeam : MonoBehaviour
{
    public GameObject ChargeBeam_GO;
    public GameObject Beam_GO;

    [Header("Beam Info")]
    public float chargeBeamScale;
    public float laserBeamScale;
    public float timeCharge;
    public float timeLaser;
    public LeanTweenType easeCharge;
    public LeanTweenType easeLaser;

    [Header("Beam Delay")]
    public float timeDelayStart;
    public float timeDelayCharge;

    // Used to Recenter LaserBeam After Shooting Completed
    private Vector3 ORIGINAL_CHARGE_SCALE;
    private Vector3 ORIGINAL_LASER_SCALE;


    private void Start()
    {
        // These are read before any tween runs, so every cooldown restores the authored scale
        // rather than a grown one.
        ORIGINAL_CHARGE_SCALE = ChargeBeam_GO.transform.localScale;
        ORIGINAL_LASER_SCALE = Beam_GO.transform.localScale;

        ChargeBeam_GO.SetActive(false);
        Beam_GO.SetActive(false);

        StartCoroutine(StartDelay());   // Start Perpetual Loop
    }


    IEnumerator StartDelay()
    {
        yield return new WaitForSeconds(timeDelayStart);
        // The first pass goes through the cooldown, so the first charge begins after
        // timeDelayStart plus timeDelayCharge, for example 1 + 2 = 3 seconds.
        CoolDown();
    }

    // Start by Charging the Laser
    void ChargeBeam()
    {
        // Only X is tweened, so the beam stretches sideways and keeps its authored height.
        LeanTween.scaleX(ChargeBeam_GO, chargeBeamScale, timeCharge).setEase(easeCharge).setOnComplete(ShootBeam);
    }

    // NEXT PHASE: Shoot Beam
    void ShootBeam()
    {
        ChargeBeam_GO.SetActive(false);
        Beam_GO.SetActive(true);

        LeanTween.scaleX(Beam_GO, laserBeamScale, timeLaser).setEase(easeLaser).setOnComplete(CoolDown);
    }

    // NEXT PHASE: Cooldown Laser "Gun"
    void CoolDown()
    {
        StartCoroutine(CoolDownWait());
    }

    IEnumerator CoolDownWait()
    {
        ChargeBeam_GO.SetActive(false);         // Make Both Beams Inactive
        Beam_GO.SetActive(false);

        // The scales are reset before the wait, so the next charge tween grows from the original
        // width again.
        Beam_GO.transform.localScale = ORIGINAL_LASER_SCALE;                // Rescale "Gun"
        ChargeBeam_GO.transform.localScale = ORIGINAL_CHARGE_SCALE;

        yield return new WaitForSeconds(timeDelayCharge);

        ChargeBeam_GO.SetActive(true);      // Make First Beam Active Again
        ChargeBeam();                          // Restart Perpetual Loop
    }

}
