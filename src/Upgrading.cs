/*
 * Holds the abilities a run starts with and puts Movement's speed, defence and upgrading flag back
 * to them.
 */
using UnityEngine;

public class Upgrading : MonoBehaviour
{
    // The abilities a run starts with.
    const float start_speed = 5f;
    const float start_defence = 0f;

    public static void Reset_Abilities()
    {
        Movement.speed = start_speed;
        Movement.defence = start_defence;
        Movement.IsUpgrading = false;
    }
}
