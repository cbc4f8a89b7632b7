/*
 * Shows the application version once at start, prefixed with "V".
 */
using UnityEngine;
using TMPro;

public class VersionInfo : MonoBehaviour
{
    public TMP_Text Version;
    void Start()
    {
        Version.SetText("V" + Application.version);
    }
}
