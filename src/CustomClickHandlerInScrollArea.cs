/*
 * Lets a Button or Toggle inside a scroll area react to short drags. It records where a drag began
 * and, if the pointer ends less than maxDistance pixels away, fires the selected object's Button
 * click or turns its Toggle on.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class CustomClickHandlerInScrollArea : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

    private Vector2 startPos;
    /// <summary>
    /// Screen-space pixels. For example, a start of (100,200) and an end of (103,204) give a
    /// distance of 5, which is not below 5, so nothing fires.
    /// </summary>
    public float maxDistance = 5f;

    public void OnBeginDrag(PointerEventData data){
       startPos = data.position;		
    }

  public void OnEndDrag(PointerEventData data){
   // Without a selected object there is nothing to click.
   if (data.selectedObject == null)
            return;

        if (Vector2.Distance (startPos, data.position) < maxDistance) 
        {
            // A Button takes precedence when the object has both a Button and a Toggle.
            Button button = data.selectedObject.gameObject.GetComponent<Button>();
            Toggle toggle = data.selectedObject.gameObject.GetComponent<Toggle>();
            if (button != null)
            {
                Debug.Log("INDEX IS : " + data.selectedObject.name  + " NAME IS : " + data.pointerPressRaycast.gameObject.name);
                button.onClick.Invoke();
            }
            else if (toggle != null)
            {
                Debug.Log("INDEX IS : " + data.selectedObject.name  + " NAME IS : " + data.pointerPressRaycast.gameObject.name);
                // A tap can only turn a toggle on, never off; turning it on fires the listeners.
                toggle.isOn = true;
            }
        }
	}
}
