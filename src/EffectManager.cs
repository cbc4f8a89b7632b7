/*
 * Runs three status effects from static remaining-time values that other code sets. One coroutine
 * per effect polls every 0.2 seconds: while time remains it shows its icon and visuals and
 * subtracts 0.2, and at zero it restores the idle visuals. WaitForSeconds uses scaled time, so
 * countdowns pause while timeScale is 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EffectManager : MonoBehaviour
{
    /// <summary>
    /// Seconds remaining; for example, 1.0 lasts five ticks, about one second, before the idle
    /// branch runs.
    /// </summary>
    public static float Slowness_time; //--- Slowness ---
    public GameObject Slowness_Icon;
    public ParticleSystem trail;
    public ParticleSystem dash_trail;

    public static float Stun_time; //--- Stun ---
    public GameObject Stun_Icon;
    public ParticleSystem stun_pe;

    public static float Freezing_time; //--- Freezing ---
    public GameObject Freeze_Icon;
    public GameObject freeze;

    /// <summary>
    /// The timers are static and outlive scene loads, so they are zeroed here to drop effects left
    /// over from an earlier scene.
    /// </summary>
    private void Awake(){
        Slowness_time = 0;
        Stun_time = 0;
        Freezing_time = 0;

        StartCoroutine(Slowness_timer());
        StartCoroutine(Stun_timer());
        StartCoroutine(Freeze_timer());
    }

    IEnumerator Slowness_timer(){
        while(true){
            // While slowed, the dash trail stops emitting and the regular trail becomes denser
            // with longer-lived particles. The color and lifetime apply only if the hex string
            // parses.
            if(Slowness_time > 0){
                Slowness_Icon.SetActive(true);
                var dash_emission = dash_trail.emission;
                dash_emission.rateOverTime = 0;
                var trail_emission = trail.emission;
                trail_emission.rateOverTime = 50;
                Color color;
                if(ColorUtility.TryParseHtmlString("#44823f", out color)){
                    var mainTrail = trail.main;
                    mainTrail.startColor = color;
                    mainTrail.startLifetime = 0.5f;
                }
                // Clamped at 0 so that the > 0 test switches to the idle branch on the next tick.
                Slowness_time = Mathf.Max(Slowness_time - 0.2f, 0);

            }
            else{
                // The idle settings are reapplied on every tick, not just once when the effect
                // ends.
                Slowness_Icon.SetActive(false);
                var dash_emission = dash_trail.emission;
                dash_emission.rateOverTime = 8;
                var trail_emission = trail.emission;
                trail_emission.rateOverTime = 8;
                Color color;
                if(ColorUtility.TryParseHtmlString("#DDDDDD", out color)){
                    var mainTrail = trail.main;
                    mainTrail.startColor = color;
                    mainTrail.startLifetime = 0.22f;
                }
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator Stun_timer(){
        while(true){
            if(Stun_time > 0){
                Stun_Icon.SetActive(true);
                var em = stun_pe.emission;
                em.rateOverTime = 12;
                // Same countdown as slowness; the stun particles emit only while time remains.
                Stun_time = Mathf.Max(Stun_time - 0.2f, 0);
            }
            else{
                Stun_Icon.SetActive(false);
                var em = stun_pe.emission;
                em.rateOverTime = 0;
            }
            yield return new WaitForSeconds(0.2f);
        }
    }

    IEnumerator Freeze_timer(){
        while(true){
            if(Freezing_time > 0){
                Freeze_Icon.SetActive(true);
                freeze.SetActive(true);
                // The freeze object stays active until the timer reaches 0, for up to one extra
                // 0.2 second tick.
                Freezing_time = Mathf.Max(Freezing_time - 0.2f, 0);
            }
            else{
                Freeze_Icon.SetActive(false);
                freeze.SetActive(false);
            }
            yield return new WaitForSeconds(0.2f);
        }
    }
}
