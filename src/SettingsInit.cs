/*
 * Static setting values with defaults that last for the whole run and need no instance.
 */
using UnityEngine;

public class SettingsInit : MonoBehaviour
{
    public static bool LowQuality = false;
    public static float difficulty = 2;
    public static float speed = 3;
}
