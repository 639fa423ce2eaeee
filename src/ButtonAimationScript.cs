using UnityEngine;
using UnityEngine.EventSystems;
// Required when using Event data.

public class ButtonAimationScript : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    //Do this when the mouse is clicked over the selectable object.
    public void OnPointerDown(PointerEventData eventData)
    {
        // Ignoring time scale keeps the bounce working while the game is paused.
        LeanTween.scale(gameObject, new Vector3(1.1f, 1.1f, 1.1f), 0.4f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
    }

    //Do this when the mouse click on this selectable UI object is released.
    public void OnPointerUp(PointerEventData eventData)
    {
        LeanTween.scale(gameObject, new Vector3(1.0f, 1.0f, 1.0f), 0.4f).setEase(LeanTweenType.easeOutBounce).setIgnoreTimeScale(true);
    }
}
