using System.Collections;
using UnityEngine;

public class TimeManager : MonoBehaviour
{
    /// <summary>
    /// Whole seconds the run has lasted; a pause stops the count.
    /// </summary>
    public static int ActualTime;

    void Start()
    {
        ActualTime = 0;
        StartCoroutine(Count());
    }

    IEnumerator Count()
    {
        while(true)
        {
            yield return new WaitForSeconds(1);
            ActualTime++;
        }
    }
}
