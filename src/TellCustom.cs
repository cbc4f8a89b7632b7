/*
 * Each frame rebuilds the mallow label from the stored face and color names and tints it with the
 * stored RGB values.
 */
using UnityEngine;
using TMPro;

public class TellCustom : MonoBehaviour
{
    public TMP_Text SText;
    Color col;

    void Update(){
        SText.SetText(PlayerPrefs.GetString("MallowFaceName") + " " + PlayerPrefs.GetString("MallowColor", "Classic")  + " Mallow");
        // Missing channels default to 1, 0, 0, which is pure red, and alpha is forced to 1. The
        // Burned and Raw colors always get white text instead.
        col.r = PlayerPrefs.GetFloat("MallowColorR", 1);
        col.g = PlayerPrefs.GetFloat("MallowColorG", 0);
        col.b = PlayerPrefs.GetFloat("MallowColorB", 0);
        col.a = 1;
        if(PlayerPrefs.GetString("MallowColor", "Classic") == "Burned" || PlayerPrefs.GetString("MallowColor", "Classic") == "Raw")
            SText.color = Color.white;
        else
            SText.color = col;
    }
}
