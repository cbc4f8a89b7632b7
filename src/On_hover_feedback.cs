/*
 * Hover tooltips share the Feedback text. Entering adds to the hover count and shows this
 * element's text, skipping the write if it is already shown. Exiting only subtracts, leaving the
 * text for other code to replace once the count returns to 0.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;

public class On_hover_feedback : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    public string feedback;
    public Color color;

    public void OnPointerEnter(PointerEventData eventData)
    {
        Feedback.hover++;
        if(Feedback.check_feedback() != feedback){
            Feedback.set_feedback(feedback, color);
        }
    }

    public void OnPointerExit(PointerEventData eventData)
    {
        Feedback.hover--;
    }
}
