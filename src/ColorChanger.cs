/*
 * Acts as a color swatch. Start paints its Image with changerColor, and a press stores the color's
 * RGB and ColorName in preferences, where MallowColor reads them back every frame.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class ColorChanger : MonoBehaviour, IPointerDownHandler
{
    public Color changerColor;
    public string ColorName;
    private UnityEngine.UI.Image img;

    public void Start()
    { 
        //Set the color of the Image to the color of the value
        GetComponent<UnityEngine.UI.Image>().color = changerColor;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        PlayerPrefs.SetFloat("MallowColorR", changerColor.r);
        PlayerPrefs.SetFloat("MallowColorG", changerColor.g);
        PlayerPrefs.SetFloat("MallowColorB", changerColor.b);
        PlayerPrefs.SetString("MallowColor", ColorName);
    }
}
