/*
 * Tints this object's Image, or its SpriteRenderer when one exists, with the stored mallow color
 * every frame, so a swatch press shows up on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MallowColor : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        SetColor();
    }

    /// <summary>
    /// Only red, green and blue are replaced and alpha is kept. With nothing stored, the color
    /// defaults to red (1, 0, 0).
    /// </summary>
    private void SetColor()
    {
        if(this.gameObject.GetComponent<SpriteRenderer>() == null)
        {
            Color tempColor = this.gameObject.GetComponent<Image>().color;

            tempColor.r = PlayerPrefs.GetFloat("MallowColorR", 1f);
            tempColor.g = PlayerPrefs.GetFloat("MallowColorG", 0f);
            tempColor.b = PlayerPrefs.GetFloat("MallowColorB", 0f);
            this.gameObject.GetComponent<Image>().color = tempColor;
        }
        else
        {
            Color tempColor = this.gameObject.GetComponent<SpriteRenderer>().color;

            tempColor.r = PlayerPrefs.GetFloat("MallowColorR", 1f);
            tempColor.g = PlayerPrefs.GetFloat("MallowColorG", 0f);
            tempColor.b = PlayerPrefs.GetFloat("MallowColorB", 0f);
            this.gameObject.GetComponent<SpriteRenderer>().color = tempColor;
        }

    }
}
