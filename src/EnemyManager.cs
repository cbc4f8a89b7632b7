using System.Collections;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    /// <summary>
    /// The wave under way: 1 when a run starts, so the score shows waves - 1 survived.
    /// </summary>
    public static int waves;
    /// <summary>
    /// Seconds between waves; 30 matches the default speed 3.
    /// </summary>
    public static float wavetimes = 30;

    void Start()
    {
        waves = 1;
        StartCoroutine(Next_wave());
    }

    IEnumerator Next_wave()
    {
        while(true)
        {
            yield return new WaitForSeconds(wavetimes);
            waves++;
        }
    }
}
