using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// A drag or its inertia moves content, and after each move the list built on it fills
/// or trims the view through UpdateItems. Bounds are in the view's space: the view runs from
/// (0, -height) to (width, 0), content from (x, y - height) to (x + width, y), where (x, y) is
/// content.anchoredPosition.
/// </summary>
public abstract class GUIScrollRect : UIBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public enum DirectionType
    {
        Horizontal,
        Vertical
    }

    [SerializeField]
    protected DirectionType m_DirectionType = DirectionType.Vertical;

    public RectTransform content;
    [SerializeField]
    private RectTransform m_Viewport;
    /// <summary>
    /// The view; this object's own RectTransform when none is set.
    /// </summary>
    public RectTransform viewport
    {
        get { return m_Viewport != null ? m_Viewport : transform as RectTransform; }
        set { m_Viewport = value; }
    }
    /// <summary>
    /// The axes a drag moves.
    /// </summary>
    public bool horizontal = true;
    public bool vertical = true;

    protected Vector2 m_PrevPosition = Vector2.zero;
    protected Vector2 m_ContentStartPosition = Vector2.zero;
    private Vector2 m_PointerStartPosition = Vector2.zero;
    private Vector2 m_Velocity = Vector2.zero;
    private bool m_Dragging = false;
    // Share of the velocity left after one second of inertia.
    private const float k_DecelerationRate = 0.135f;

    /// <summary>
    /// Adds or removes items at the edges; true when anything changed.
    /// </summary>
    protected abstract bool UpdateItems(Bounds viewBounds, Bounds contentBounds);

    public virtual void OnBeginDrag(PointerEventData eventData)
    {
        m_PointerStartPosition = eventData.position;
        m_ContentStartPosition = content.anchoredPosition;
        m_Dragging = true;
    }

    public virtual void OnDrag(PointerEventData eventData)
    {
        Vector2 position = m_ContentStartPosition + (eventData.position - m_PointerStartPosition);
        // Only the enabled axes follow the pointer.
        if (!horizontal)
            position.x = content.anchoredPosition.x;
        if (!vertical)
            position.y = content.anchoredPosition.y;
        SetContentAnchoredPosition(position);
    }

    public virtual void OnEndDrag(PointerEventData eventData)
    {
        m_Dragging = false;
    }

    public void StopMovement()
    {
        m_Velocity = Vector2.zero;
    }

    protected virtual void LateUpdate()
    {
        float deltaTime = Time.deltaTime;
        if (m_Dragging)
        {
            m_Velocity = (content.anchoredPosition - m_PrevPosition) / deltaTime;
        }
        else if (m_Velocity.magnitude > 1)
        {
            // Once released, content goes on at the drag's velocity, slowing each frame.
            m_Velocity = m_Velocity * Mathf.Pow(k_DecelerationRate, deltaTime);
            content.anchoredPosition += m_Velocity * deltaTime;
        }
        else
        {
            StopMovement();
        }

        UpdateBounds(true);
        m_PrevPosition = content.anchoredPosition;
    }

    /// <summary>
    /// Works out the view and content bounds; with updateItems, calls UpdateItems with fresh
    /// bounds until it reports no change, so one call fills or trims the view.
    /// </summary>
    protected void UpdateBounds(bool updateItems)
    {
        Bounds viewBounds, contentBounds;
        do
        {
            viewBounds = GetBounds(Vector2.zero, viewport);
            contentBounds = GetBounds(content.anchoredPosition, content);
        }
        while (updateItems && UpdateItems(viewBounds, contentBounds));
    }

    private Bounds GetBounds(Vector2 position, RectTransform rect)
    {
        Bounds bounds = new Bounds();
        bounds.SetMinMax(new Vector3(position.x, position.y - LayoutUtility.GetPreferredHeight(rect), 0),
            new Vector3(position.x + LayoutUtility.GetPreferredWidth(rect), position.y, 0));
        return bounds;
    }

    public void SetContentAnchoredPosition(Vector2 position)
    {
        content.anchoredPosition = position;
        UpdateBounds(true);
    }

    /// <summary>
    /// Moves content along m_DirectionType to value times (content size - view size) from its
    /// start, so 1 brings the end of content to the view's end edge.
    /// </summary>
    public void SetNormalizedPositionToEnd(float value)
    {
        Vector2 position = content.anchoredPosition;
        if (m_DirectionType == DirectionType.Horizontal)
            position.x = -value * (LayoutUtility.GetPreferredWidth(content) - LayoutUtility.GetPreferredWidth(viewport));
        else
            position.y = value * (LayoutUtility.GetPreferredHeight(content) - LayoutUtility.GetPreferredHeight(viewport));
        SetContentAnchoredPosition(position);
    }
}
