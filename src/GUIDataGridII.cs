/*
 * Keeps only the rows near the viewport alive inside a scroll view whose items may differ in size,
 * and recycles item objects through a stack pool. The children of content always show the data
 * range from itemTypeStart up to, but not including, itemTypeEnd. UpdateItems compares the view
 * bounds with the content bounds and adds or removes one row at either end. When the start
 * changes, content is shifted by that row's size so the items already visible don't jump. The
 * selected index is kept apart from the renderers, so a recycled cell is highlighted again when
 * its index scrolls back in. GoToEnd and GoToItem only set flags, which LateUpdate carries out.
 */
using System.Collections.Generic;
using System;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine;

/// <summary>
/// GUIDataGridII是用来支持不固定子项大小的ScrollView列表。滚动到结尾时，会触发goToEndHandler回调。
/// </summary>
public class GUIDataGridII : GUIScrollRect
{

    /// <summary>
    /// Component type added to each new tableItem clone in GetObjectFromPool; every cell is later
    /// cast to IDataRenderer, so this type must implement it.
    /// </summary>
    [HideInInspector]
    public Type tableItemRenderer;
    public GameObject tableItem;
    [HideInInspector]
    private GameObject poolRoot;


    /// <summary>
    /// Called with the data index each time a cell is bound in InstantiateNextItem.
    /// </summary>
    [HideInInspector]
    public System.Action<int> startChangeHandler;
    [HideInInspector]
    public System.Action<object> selectedChangeHandler;
    private object _selectedItem;//选择的项
    /// <summary>
    /// Renderer that currently carries the highlight; it may already sit in the pool.
    /// </summary>
    private IDataRenderer _currentSelected;

    /// <summary>
    /// 所有子项的数量
    /// </summary>
    [HideInInspector]
    public int totalCount = 0;
    /// <summary>
    /// When set and it returns false for the clicked item's data, the click leaves the selection
    /// unchanged.
    /// </summary>
    public BeforeItemClickHandler beforeItemClickHandler;
    [HideInInspector]
    public System.Action goToEndHandler;
    /// <summary>
    /// Inclusive index of the data item bound to the first child of content.
    /// </summary>
    protected int _itemTypeStart = 0;
    public int itemTypeStart
    {
        get
        {
            return _itemTypeStart;
        }
        set
        {
            _itemTypeStart = value;
        }
    }
    /// <summary>
    /// Exclusive end of the bound range, so normal scrolling keeps content.childCount equal to
    /// itemTypeEnd - itemTypeStart.
    /// </summary>
    protected int _itemTypeEnd = 0;
    public int itemTypeEnd
    {
        get
        {
            return _itemTypeEnd;
        }
        set
        {
            _itemTypeEnd = value;

            //执行到最后一行时
            if (_itemTypeEnd == totalCount)
            {
                if (goToEndHandler != null)
                {
                    goToEndHandler();
                }
            }
        }
    }
    /// <summary>
    /// ContentSpacing need to fill the gap 
    /// </summary>
    float m_ContentSpacing = -1;
    protected float contentSpacing
    {
        get
        {
            // The value is cached once computed, with -1 meaning not yet read; later changes to
            // the layout group's spacing are not picked up.
            if (m_ContentSpacing >= 0)
                return m_ContentSpacing;

            m_ContentSpacing = 0;
            if (content != null)
            {
                HorizontalOrVerticalLayoutGroup layout = content.GetComponent<HorizontalOrVerticalLayoutGroup>();
                if (layout != null)
                {
                    m_ContentSpacing = layout.spacing;
                }
                else
                {
                    GridLayoutGroup gridLayout = content.GetComponent<GridLayoutGroup>();
                    if (gridLayout!=null)
                    {
                        // A grid keeps spacing per axis, so only the component along the scroll
                        // direction counts.
                        m_ContentSpacing =GetDimension(gridLayout.spacing);
                    }
                }
            }

            return m_ContentSpacing;
        }
    }
    /// <summary>
    /// gridLayout
    /// </summary>
    int m_ContentConstraintCount = 0;
    /// <summary>
    /// Items per row: the grid's constraintCount, or 1 without a GridLayoutGroup. Every add and
    /// delete works on this many items at once.
    /// </summary>
    protected int contentConstraintCount
    {
        get
        {
            if (m_ContentConstraintCount > 0)
                return m_ContentConstraintCount;

            m_ContentConstraintCount = 1;
            if (content != null)
            {
                GridLayoutGroup gridLayout = content.GetComponent<GridLayoutGroup>();
                if (gridLayout!=null)
                {
                    m_ContentConstraintCount = gridLayout.constraintCount;
                }
            }

            return m_ContentConstraintCount;
        }
    }
    /// <summary>
    /// Distance one item takes along the scroll axis, including the gap. For example, a preferred
    /// height of 80 with spacing 10 gives 90.
    /// </summary>
    protected virtual float GetSize(RectTransform item)
    {
        if (m_DirectionType == GUIScrollRect.DirectionType.Horizontal)
            return LayoutUtility.GetPreferredWidth(item) + contentSpacing;
        else
            return LayoutUtility.GetPreferredHeight(item) + contentSpacing;
    }
    protected virtual float GetDimension(Vector2 vector)
    {
        if (m_DirectionType == GUIScrollRect.DirectionType.Horizontal)
            return vector.x;
        else
            return vector.y;
    }
    /// <summary>
    /// Turns an axis distance into an anchored-position offset. Horizontal is negated because
    /// content moves left to reveal later items, so 90 becomes (-90, 0) horizontally and (0, 90)
    /// vertically.
    /// </summary>
    protected virtual Vector2 GetVector(float value)
    {
        if (m_DirectionType == GUIScrollRect.DirectionType.Horizontal)
            return new Vector2(-value, 0);
        else
            return new Vector2(0, value);
    }

    /// <summary>
    /// 在开头添加新项
    /// </summary>
    protected float NewItemAtStart()
    {
        // Returns 0 when a full row cannot be prepended. For example, with 3 per row and
        // itemTypeStart 2, 2 - 3 < 0.
        if (totalCount >= 0 && itemTypeStart - contentConstraintCount < 0)
            return 0;

        float size = 0;
        // Each earlier item is inserted as first sibling, so after the loop the row reads in
        // ascending order. The row's size is its tallest or widest item.
        for (int i = 0; i < contentConstraintCount; i++)
        {
            itemTypeStart -= 1;
            RectTransform newItem = InstantiateNextItem(itemTypeStart);
            newItem.SetAsFirstSibling();
            size = Mathf.Max(GetSize(newItem), size);
        }

        // Moving content by the new row's size keeps the existing items visually still.
        // m_PrevPosition and m_ContentStartPosition move by the same offset to stay in step with
        // content.
        Vector2 offset = GetVector(size);
        content.anchoredPosition += offset;
        m_PrevPosition += offset;
        m_ContentStartPosition += offset;

        return size;
    }
    /// <summary>
    /// Delete item at start
    /// </summary>
    protected float DeleteItemAtStart()
    {
        if (content.childCount == 0)
            return 0;

        float deletedSize = 0;
        for (int i = 0; i < contentConstraintCount; i++)
        {
            // Child 0 is read on every pass because ReturnObjectToPool reparents the item out of
            // content, so the next one moves to index 0.
            RectTransform oldItem = content.GetChild(0) as RectTransform;
            deletedSize = Mathf.Max(GetSize(oldItem), deletedSize);
            //Delete at pool
            ReturnObjectToPool(oldItem.gameObject);

            itemTypeStart += 1;
            //Stop when deleted all items
            if (content.childCount == 0)
                break;
        }
        // This undoes the shift made in NewItemAtStart, so the remaining items stay where they
        // were on screen.
        Vector2 offset = GetVector(deletedSize);
        content.anchoredPosition -= offset;
        m_PrevPosition -= offset;
        m_ContentStartPosition -= offset;

        return deletedSize;
    }
    /// <summary>
    /// 在末尾添加新项
    /// </summary>
    protected float NewItemAtEnd()
    {
        // Growth at the end doesn't move existing items, so no content offset is needed here. The
        // loop stops at totalCount, so a short last row is allowed.
        if (totalCount >= 0 && itemTypeEnd >= totalCount)
            return 0;

        float size = 0;
        for (int i = 0; i < contentConstraintCount; i++)
        {
            RectTransform newItem = InstantiateNextItem(itemTypeEnd);
            size = Mathf.Max(GetSize(newItem), size);
            itemTypeEnd++;

            if (totalCount >= 0 && itemTypeEnd >= totalCount)
                break;
        }

        return size;
    }
    /// <summary>
    /// 底部的项从显示隐藏
    /// </summary>
    protected float DeleteItemAtEnd()
    {
        // Nothing is removed when fewer than a row's worth of items is bound or content is empty.
        if ((totalCount >= 0 && itemTypeEnd < contentConstraintCount) || content.childCount == 0)
            return 0;

        float deletedSize = 0;
        for (int i = 0; i < contentConstraintCount; i++)
        {
            RectTransform oldItem = content.GetChild(content.childCount - 1) as RectTransform;
            deletedSize = Mathf.Max(GetSize(oldItem), deletedSize);
            //Delete at pool
            ReturnObjectToPool(oldItem.gameObject);

            itemTypeEnd--;

            // Stops at a row boundary so a short last row is removed alone. For example, with 3
            // per row and itemTypeEnd 8, items 7 and 6 are removed and the loop breaks at 6.
            if (itemTypeEnd % contentConstraintCount == 0 || content.childCount == 0)
                break;
        }

        return deletedSize;
    }
    /// <summary>
	/// 实例化下一个项目
	/// </summary>
	/// <returns>The next item.</returns>
	private RectTransform InstantiateNextItem(int itemIdx)
    {

        // SetParent appends the object as the last child of content; passing false keeps its local
        // layout values. _dataProvider must be set and itemIdx must be in range.
        RectTransform nextObject = GetObjectFromPool().GetComponent<RectTransform>();
        nextObject.transform.SetParent(content, false);
        nextObject.gameObject.SetActive(true);
        IDataRenderer renderer = nextObject.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        renderer.data = _dataProvider[itemIdx];
        renderer.index = itemIdx;
        // A cell coming back into view with the remembered selected index is highlighted again
        // through SetSelectedRenderer, which also raises selectedChangeHandler again.
        if (renderer.index == _selectedIndex)
        {
            SetSelectedRenderer(renderer);
        }
        if (startChangeHandler != null)
        {
            startChangeHandler(itemIdx);
        }

        return nextObject;
    }
    /// <summary>
    /// Hysteresis: content must extend beyond the view edge by more than this before a row is
    /// deleted, so a row that was just added isn't removed at once. It grows to 1.1 times the
    /// largest row added, for example from 100 to 165 after a 150 row.
    /// </summary>
    [HideInInspector]
    public float threshold = 100;
    /// <summary>
    /// On each axis, at most one add or delete happens at each end per call, and the method returns
    /// true if anything changed. Vertically the end is the bottom (min y) and the start is the top
    /// (max y), and the 1f margin adds a row just before an edge is reached.
    /// </summary>
    protected override bool UpdateItems(Bounds viewBounds, Bounds contentBounds)
    {
        bool changed = false;
        if (m_DirectionType == GUIScrollRect.DirectionType.Horizontal)
        {
            if (viewBounds.max.x > contentBounds.max.x)
            {
                //content 向左移动了多少 能显示出一个子项吗
                float size = NewItemAtEnd();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.max.x < contentBounds.max.x - threshold)
            {
                //能去除掉一个子项嘛
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            if (viewBounds.min.x < contentBounds.min.x)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.min.x > contentBounds.min.x + threshold)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
        }
        else
        {
            //大于正1f为更新
            if (viewBounds.min.y < contentBounds.min.y + 1f)
            {
                float size = NewItemAtEnd();
                if (size > 0)
                {

                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.min.y > contentBounds.min.y + threshold + 1f)
            {
                float size = DeleteItemAtEnd();
                if (size > 0)
                {
                    changed = true;
                }
            }

            if (viewBounds.max.y > contentBounds.max.y - 1f)
            {
                float size = NewItemAtStart();
                if (size > 0)
                {
                    if (threshold < size)
                    {
                        threshold = size * 1.1f;
                    }
                    changed = true;
                }
            }
            else if (viewBounds.max.y < contentBounds.max.y - threshold - 1f)
            {
                float size = DeleteItemAtStart();
                if (size > 0)
                {
                    changed = true;
                }
            }
        }
        return changed;
    }



    /////////////////////
    /// <summary>
    /// dataProvider set
    /// </summary>
    public void UpdateDataProvider(object[] value)
    {
        // Unlike the dataProvider setter, this keeps the current range and scroll position and
        // rebinds the existing cells through UpdateCells.
        _dataProvider = value;
        totalCount = _dataProvider.Length;
        UpdateCells();
    }
    object[] _dataProvider;
    public object[] dataProvider
    {
        get
        {
            return _dataProvider;
        }
        set
        {
            // A non-null array rebinds from index 0 and resets the scroll position; null pools
            // every cell.
            _dataProvider = value;

            if(_dataProvider != null)
            {
                totalCount = _dataProvider.Length;

                RefillCells();
            }
            else
            {
                ClearCells();
            }
            
        }
    }
    /// <summary>
    /// ReturnObjectToPool reparents items to poolRoot, so it relies on this having run.
    /// </summary>
    protected override void Start()
    {
        base.Start();
        if(poolRoot == null)
        {
            Transform find = transform.FindChild("Pool");
            if (find == null)
            {
                poolRoot = new GameObject();
                poolRoot.transform.SetParent(transform);
                poolRoot.name = "Pool";
            }
            else
            {
                poolRoot = find.gameObject;
            }
        }
    }
    public void UpdateCells()
    {
        // Cells whose index falls past the new count are pooled, and --childInt is needed because
        // removing a child shifts the later ones down. For example, with 8..14 shown and a new
        // count of 10, items 10..14 are pooled and itemTypeEnd drops to 10. New rows are not added
        // here; UpdateItems adds them later.
        for (int childInt = 0; childInt < content.childCount; ++childInt)
        {
            IDataRenderer source = content.GetChild(childInt).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
            if (source.index > totalCount-1)
            {
                ReturnObjectToPool(content.GetChild(childInt).gameObject);
                --childInt;
            }
            else
            {
                source.data=_dataProvider[source.index];
            }
        }
        // What is shown past a shrunk end is gone, so the list grows again from what it shows.
        if (itemTypeEnd > totalCount)
            itemTypeEnd = totalCount;
        if (itemTypeStart > itemTypeEnd)
            itemTypeStart = itemTypeEnd;
    }
    /// <summary>
    /// Works only in play mode. It reuses the existing children in order and binds them from
    /// startIdx; extra children are pooled and none are created, so UpdateItems fills any gap
    /// later. For example, 5 children with totalCount 3 are bound to 0, 1 and 2, and the last two
    /// are pooled.
    /// </summary>
    public void RefillCells(int startIdx=0)
    {
        if (Application.isPlaying)
        {
            StopMovement();

            itemTypeStart = startIdx;
            itemTypeEnd = itemTypeStart;

            {
                // The canvas layout is forced up to date before the children are rebound.
                Canvas.ForceUpdateCanvases();


                // Make sure content is fill with new item
                for (int childInt = 0; childInt < content.childCount; ++childInt)
                {
                    if (totalCount >= 0 && itemTypeEnd >= totalCount)
                    {
                        ReturnObjectToPool(content.GetChild(childInt).gameObject);
                        --childInt;
                    }
                    else
                    {
                        IDataRenderer source = content.GetChild(childInt).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                        source.data=_dataProvider[itemTypeEnd];
                        source.index = itemTypeEnd;
                        itemTypeEnd++;
                    }
                }
            }

            // Rerect content pos
            if (content.childCount > 0)
            {
                Canvas.ForceUpdateCanvases();

                // Only the scroll-axis coordinate is reset to 0; UpdateBounds(true) then
                // recomputes the bounds from the refreshed layout.
                Vector2 pos = content.anchoredPosition;
                if (m_DirectionType == DirectionType.Vertical)
                    pos.y = 0;
                else if (m_DirectionType == DirectionType.Horizontal)
                    pos.x = 0;
                content.anchoredPosition = pos;

                UpdateBounds(true);
            }
        }
    }
    /// <summary>
    /// Slides the window to the end one row at a time: each step appends a row and drops one from
    /// the front, so the number of children stays about the same.
    /// </summary>
    public void EndCells()
    {
        if (Application.isPlaying)
        {
            StopMovement();

            while (itemTypeEnd < totalCount)
            {
                NewItemAtEnd();
                DeleteItemAtStart();
            }
        }
    }
    /// <summary>
    /// Walks backwards because each pooled child leaves content. The pooled objects stay alive
    /// until ClearItemsPool is called.
    /// </summary>
    public void ClearCells()
    {
        if (Application.isPlaying)
        {
            itemTypeStart = 0;
            itemTypeEnd = 0;
            totalCount = 0;
            // Remove all children
            for (int i = content.childCount - 1; i >= 0; --i)
            {
                ReturnObjectToPool(content.GetChild(i).gameObject);
            }
        }
    }

    int _selectedIndex = -1;//选择索引
    public int selectIndex
    {
        get
        {
            return _selectedIndex;
        }
        set
        {
            // The index is stored even when no cell on screen has it; InstantiateNextItem
            // highlights that cell when it scrolls in.
            _selectedIndex = value;
            // The highlight stays only on the cell bound to the new index.
            if (_currentSelected != null && _currentSelected.index != _selectedIndex)
            {
                _currentSelected.SetSelected(false);
            }

            int childCount = content.childCount;
            for (int i = 0; i < childCount; i++)
            {
                IDataRenderer source = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                if (source.index == _selectedIndex)
                {
                    SetSelectedRenderer(source);
                }
            }
        }
    }
    /// <summary>
    /// Data of the renderer selected last; it stays the same when selectIndex points to a cell that
    /// isn't shown.
    /// </summary>
    public object selectedItem
    {
        get
        {
            return _selectedItem;
        }
    }
    /// <summary>
	/// 执行到达最后一行
	/// </summary>
    private bool isGoToEnd=false;
    /// <summary>
    /// 请求滚动到最后一行
    /// 如果forced==false，只有已经到达或接近最后一项时才执行
    /// </summary>
    /// <param name="forced">是否强制滚动到最后一行</param>
    /// <returns>是否会滚动到最后一行</returns>
    public virtual bool GoToEnd(bool forced = true)
    {
        // Without forcing, the request is accepted only when itemTypeEnd is within one of
        // totalCount. For example, with 20 items, an end of 19 is accepted and 18 is not.
        if (forced)
        {
            isGoToEnd = true;

            return true;
        }
        else
        {
            if (itemTypeEnd == totalCount||
                itemTypeEnd == totalCount-1)
            {
                isGoToEnd = true;

                return true;
            }
            else
            {
                return false;
            }
        }
        
    }

    /// <summary>
    /// Pending jump request, carried out once by the next LateUpdate.
    /// </summary>
    private bool isGoToItem = false;
    int goIndex = 0;
    /// <summary>
    /// 滚动到指定索引的项
    /// </summary>
    /// <param name="index">项的索引</param>
    public virtual void GoToItem(int index)
    {
        goIndex = index;
        isGoToItem = true;
    }
    /// <summary>
    /// Runs after the base update. Each flag is cleared before it is acted on, so each request runs
    /// only once.
    /// </summary>
    protected override void LateUpdate()
    {
        base.LateUpdate();

        if (isGoToItem)
        {
            isGoToItem = false;
            if (content.childCount > 0)
            {
                Vector2 offset = Vector2.zero;

                if (horizontal)
                {
                    // Target row minus the first shown row, times the first child's size, which is
                    // used for every row. For example, vertically with 2 per row, goIndex 9 and
                    // itemTypeStart 4 give 4 - 2 = 2 rows, and at 90 each that is y = 180.
                    offset.x = -1 * (goIndex / contentConstraintCount - itemTypeStart / contentConstraintCount) * GetSize(content.GetChild(0).transform as RectTransform);
                }
                if (vertical)
                {
                    offset.y = (goIndex / contentConstraintCount - itemTypeStart / contentConstraintCount) * GetSize(content.GetChild(0).transform as RectTransform);
                }

                SetContentAnchoredPosition(offset);
            }
        }


        if (isGoToEnd)
        {
            isGoToEnd = false;

            // Binds the final rows first, so there is content to scroll to.
            EndCells();
            SetNormalizedPositionToEnd(1);
        }
    }

    /////////////////////
    /// <summary>
    /// Object pool
    /// </summary>
    protected Stack<GameObject> availableObjStack = new Stack<GameObject>();

    /// <summary>
    /// The highlight is cleared on the object, but _selectedIndex is kept so the cell is
    /// highlighted again when it returns. Reparenting to poolRoot removes it from content, and the
    /// callers' child counts rely on that.
    /// </summary>
    void ReturnObjectToPool(GameObject go)
    {
        go.SetActive(false);
        IDataRenderer renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        if (renderer.index == _selectedIndex)
        {
            renderer.SetSelected(false);
        }
        availableObjStack.Push(go);

        go.transform.SetParent(poolRoot.transform, false);

    }
    /// <summary>
    /// Destroys only inactive pooled objects; cells still in content are left as they are.
    /// </summary>
    public void ClearItemsPool()
    {
        while (availableObjStack.Count > 0)
        {
            GameObject go = availableObjStack.Pop();
            GameObject.Destroy(go);
        }
        availableObjStack.Clear();
    }

    /// <summary>
    /// Reuses the most recently returned object. The renderer component and the click listener are
    /// attached only when an object is first created, and pooled objects keep them.
    /// </summary>
    GameObject GetObjectFromPool()
    {
        GameObject go;
        if (availableObjStack.Count > 0)
        {
            go = availableObjStack.Pop();
        }
        else
        {
            go = Instantiate(tableItem);
            go.AddComponent(tableItemRenderer);//该添加的组件
            EventTriggerListener.Get(go).OnClick = ItemClickHandler;
        }

        return go;
    }

    void ItemClickHandler(GameObject go)
    {
        IDataRenderer renderer = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;

        if (beforeItemClickHandler != null)
        {
            if (!beforeItemClickHandler(renderer.data))
            {
                return;
            }
        }
        // A click on the cell that is already selected changes nothing and raises no event.
        if (_selectedIndex != renderer.index)
        {
            SetSelectedRenderer(renderer);
        }
    }



    ///////////////////////
    /// <summary>
    /// 做一个接口用于选择处理
    /// </summary>
    /// <param name="renderer"></param>
    void SetSelectedRenderer(IDataRenderer renderer)
    {
        // Clears the previous highlight, records the new data and index, then raises
        // selectedChangeHandler.
        if(renderer != null)
        {
            if(_currentSelected != null)
            {
                _currentSelected.SetSelected(false);
            }
            _currentSelected = renderer;
            _currentSelected.SetSelected(true);
            _selectedItem = _currentSelected.data;
            _selectedIndex = _currentSelected.index;

            //执行选择事件
            if (selectedChangeHandler != null)
            {
                selectedChangeHandler(_currentSelected.data);
            }
        }
        
    }
    /// <summary>
    /// 点击事件钩子
    /// </summary>
    [HideInInspector]
    public delegate bool BeforeItemClickHandler(object data);
}
