/*
 * The arrow handlers jump the scroll area between two fixed vertical offsets, 1400 for the lower
 * section and 0 for the top, and keep its horizontal position.
 */
using DWellTools;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class StatsArrows : MonoBehaviour
{
    public GameObject scroll_area;

    public void DownArrow(){
        RectTransform rt = scroll_area.GetComponent<RectTransform>();
        Vector2 pos = rt.anchoredPosition;
        pos.y = 1400;
        rt.anchoredPosition = pos;
    }
    public void UpArrow(){
        RectTransform rt = scroll_area.GetComponent<RectTransform>();
        Vector2 pos = rt.anchoredPosition;
        pos.y = 0;
        rt.anchoredPosition = pos;
    }
}
