/*
 * Forwards Unity pointer events (click, down, up, exit) on its GameObject to public delegate
 * fields, passing that GameObject to each handler. Callers get the component through Get and then
 * assign only the handlers they need.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class EventTriggerListener: MonoBehaviour,IPointerClickHandler,IPointerDownHandler, IPointerUpHandler, IPointerExitHandler
{  
    public delegate void VoidDelegate(GameObject go);
    public VoidDelegate OnClick;
    public VoidDelegate OnPointerDownHandler;
    public VoidDelegate OnPointerUpHandler;
    public VoidDelegate OnPointerExitHandler;

    public static EventTriggerListener Get(GameObject go)
    {
        EventTriggerListener listener = go.GetComponent<EventTriggerListener>();
        // Adding a component only when none exists keeps one listener per object, so repeated Get
        // calls share the same delegate fields.
        if (listener == null) listener = go.AddComponent<EventTriggerListener>();
        return listener;
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // An unassigned handler is skipped, so that event does nothing.
        if (this.OnClick != null) this.OnClick(gameObject);
    }

    public  void OnPointerDown(PointerEventData eventData)
    {
        if (this.OnPointerDownHandler != null) this.OnPointerDownHandler(gameObject);
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        if (this.OnPointerUpHandler != null) this.OnPointerUpHandler(gameObject);
    }

    public  void OnPointerExit(PointerEventData eventData)
    {
        if (this.OnPointerExitHandler != null) this.OnPointerExitHandler(gameObject);
    }
}
