/*
 * Enlarges a UI element on pointer hover and shrinks it back on exit. The tweens run independent
 * of Time.timeScale, so they still play when the game is paused or sped up. Both axes tween toward
 * values derived from the x scale captured in Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class ButtonBehaviour : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler
{
    private float InitSize;
    public float multiplier;
    public float Time;
    public void Start()
    {
        InitSize = this.gameObject.transform.localScale.x;
    }
    public void OnPointerEnter(PointerEventData eventData)
    {
        this.gameObject.transform.DOScaleX(InitSize * multiplier, Time).SetUpdate(true);
        this.gameObject.transform.DOScaleY(InitSize * multiplier, Time).SetUpdate(true);
    }
    public void OnPointerExit(PointerEventData eventData)
    {
        this.gameObject.transform.DOScaleX(InitSize, Time).SetUpdate(true);
        this.gameObject.transform.DOScaleY(InitSize, Time).SetUpdate(true);
    }
}
