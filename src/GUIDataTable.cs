/*
 * Binds an array of data objects to child cells under a content transform, optionally showing one
 * page of pageColumn items at a time. Setting dataProvider or calling UpdateDataProvider sets
 * totalCount and calls RefillCells. RefillCells destroys surplus children, rebinds the remaining
 * ones by index, and instantiates missing ones from tableItem with tableItemRenderer added. Clicks
 * go through ItemClickHandler, which records the selected index and data. The selection highlight
 * is reapplied whenever a cell's index matches _selectedIndex.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(RectTransform))]
[DisallowMultipleComponent]
[ExecuteInEditMode]
[SelectionBase]
public class GUIDataTable : MonoBehaviour {
	[HideInInspector]
	public delegate bool BeforeItemClickHandler(GameObject go);
	[HideInInspector]
	public System.Action<object> selectedChangeHandler;
	[HideInInspector]
	public System.Action currentPageChangeHandler;
	public BeforeItemClickHandler beforeItemClickHandler;
	public Transform content;
	public GameObject tableItem;
	[HideInInspector]
	public System.Type tableItemRenderer;
	[HideInInspector]
    public string prefabPoolName;
    [HideInInspector]
    public int totalCount = 0;
    /// <summary>
    /// Items per page; 0 turns paging off, so all totalCount items are shown.
    /// </summary>
    public int pageColumn = 0;
    public int pageCount = 0;
    private int _currentPage = 0;
    public int currentPage
    {
        get
        {
            return _currentPage;
        }
        set
        {
	        // The handler fires on every assignment, even when the value is unchanged.
	        _currentPage = value;
	        if(currentPageChangeHandler != null)
	        {
		        currentPageChangeHandler();
	        }
        }
    }
	/// <summary>
	/// Unlike the dataProvider setter, this keeps the selection, pageCount and currentPage as they
	/// are, and it reads Length, so it needs a non-null array.
	/// </summary>
	public void UpdateDataProvider(object[] value)
	{
		_dataProvider = value;
		totalCount = _dataProvider.Length;
		RefillCells(0);
	}
    private object[] _dataProvider;
    public object[] dataProvider
    {
        get
        {
            return _dataProvider;
        }
        set
        {
	        _dataProvider = value;
	        ResetSelectItem();
	        if(_dataProvider != null)
	        {
                totalCount = _dataProvider.Length;
                if (pageColumn != 0)
                {
                    // Rounds up so a partial last page counts, e.g. 23 items with 10 per page
                    // gives 3 pages.
                    pageCount = Mathf.CeilToInt((float)totalCount / pageColumn);
                    currentPage = 0;
                }
                RefillCells(0);
             }
             else
             {
				// A null array removes every cell, but only while playing.
				ClearCells();
             }
			_dataChanged = true;
        }
    }

    IDataRenderer currentSelected;
    int _selectedIndex = -1;
    object _selectedItem = null;

	public void UpdateCells()
    {
        for (int i = 0; i < content.childCount; i++)
        {
            IDataRenderer ir = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
            // Cells whose index is past the new end are removed; decrementing i revisits the slot,
            // because removal detaches the child at once and shifts later children down.
            if (ir.index > totalCount-1)
            {
                ReturnObjectToPool(content.GetChild(i).gameObject);
                i--;
            }
            else
            {
                ir.data = _dataProvider[ir.index];
            }
        }
    }
    bool _dataChanged = false;

    public void NextPage()
    {
        if(currentPage < pageCount-1)
        {
            currentPage++;
            RefillCells(0);
        }
    }
    public void PervPage()
    {
        if (currentPage > 0)
        {
            currentPage--;
            RefillCells(0);
        }
    }
    void Awake()
    {
	    if(content == null)
	    {
		    content = transform;
	    }
        
    }
    public void RefillCells(int startIdx = 0)
    {
        // Does nothing in edit mode, where ExecuteInEditMode still runs this component.
        if(Application.isPlaying && content != null)
        { 
			Canvas.ForceUpdateCanvases();
            int itemCount;
			if(pageColumn != 0)
			{
				// The last page may be short: with 23 items, 10 per page and page 2, this gives
				// min(10, 23 - 20) = 3 cells.
				itemCount = Math.Min(pageColumn, totalCount - currentPage * pageColumn);
            }
            else
            {
				itemCount = totalCount;
            }
            int extraCount = content.childCount - itemCount;
            if (extraCount > 0)
            {
                // Surplus cells are taken from the front, highest index first, so each removal
                // leaves the lower indices still to visit unchanged.
                for (int i = extraCount-1; i >=0 ; i--)
                {
                    ReturnObjectToPool(content.GetChild(i).gameObject);
                }
            }
            for (int i = 0; i < content.childCount; i++)
            {
                IDataRenderer ir = content.GetChild(i).GetComponent(typeof(IDataRenderer)) as IDataRenderer;
                // With paging off pageColumn is 0, so cell i shows item i.
                int dataItemIdx = currentPage * pageColumn + i;
                if (dataItemIdx < _dataProvider.Length)
                {
                    ir.index = dataItemIdx;
                    ir.data = _dataProvider[dataItemIdx];
                    if (ir.index == _selectedIndex)
                    {
                        SetSelectedRenderer(ir);
                    }
                    else
                    {
                        ir.SetSelected(false);
                    }
                }

            }
            int addCount = itemCount-content.childCount;
            // New cells continue the numbering after the existing ones, e.g. page 1 with 10 per
            // page and 4 children starts at item 14.
            int firstAddIdx = currentPage * pageColumn + content.childCount;
            if (addCount > 0)
            {
                for (int i = firstAddIdx; i < firstAddIdx + addCount; i++)
                {
	                InstantiateNextItem(i);
                }
            }

        }
    }
    
    RectTransform InstantiateNextItem(int itemIdx)
    {
	    var nextItem = GetObjectFromPool().GetComponent<RectTransform>();
	    // Passing false keeps the prefab's local layout values instead of preserving its world
	    // position.
	    nextItem.transform.SetParent(content, false);
	    nextItem.gameObject.SetActive(true);
	    IDataRenderer ir = nextItem.GetComponent(typeof (IDataRenderer)) as IDataRenderer;
	    ir.index = itemIdx;
	    ir.data = _dataProvider[itemIdx];
	    if (ir.index == _selectedIndex)
	    {
		    SetSelectedRenderer(ir);
	    }
		return nextItem;
    }
    
    public void ClearCells()
    {
	    if(Application.isPlaying)
	    {
			for (int i = content.childCount - 1; i >= 0; i--)
			{
				ReturnObjectToPool(content.GetChild(i).gameObject);
			}
		}
	}
    void ReturnObjectToPool(GameObject go)
    {
        go.SetActive(false);
        IDataRenderer ir = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        if (ir.index == _selectedIndex)
        {
            ir.SetSelected(false);
        }
        // Destroy is deferred to the end of the frame, so detaching here is what makes
        // content.childCount drop immediately for the loops in RefillCells, UpdateCells and
        // ClearCells.
        go.transform.parent = null;
        Destroy(go);
    }
    GameObject GetObjectFromPool()
    {
	    // Each call creates a fresh copy of tableItem and wires its click to ItemClickHandler.
	    var listItem = Instantiate(tableItem);
	    listItem.AddComponent(tableItemRenderer);
        EventTriggerListener.Get(listItem).OnClick = ItemClickHandler;
        return listItem;
    }
    void ItemClickHandler(GameObject go)
    {
        if (beforeItemClickHandler != null && !beforeItemClickHandler(go))
        {
            return;
        }
        IDataRenderer ir = go.GetComponent(typeof(IDataRenderer)) as IDataRenderer;
        _selectedIndex = ir.index;
        _selectedItem = ir.data;
        SetSelectedRenderer(ir);
    }
    void SetSelectedRenderer(IDataRenderer renderer)
    {
        if (renderer != null)
        {
            // Only one renderer is highlighted at a time, since the previous one is cleared before
            // the new one is set.
            if (currentSelected != null)
            {
                currentSelected.SetSelected(false);
            }
            currentSelected = renderer;
            currentSelected.SetSelected(true);
	        if(selectedChangeHandler != null)
	        {
		        // Listeners receive the bound data item, not its index.
		        selectedChangeHandler(currentSelected.data);
	        }
        }
    }
    void ResetSelectItem()
    {
        // -1 means no selection, since no cell index can match it.
        _selectedIndex = -1;
        _selectedItem = null;
        if (currentSelected != null)
        {
            currentSelected.SetSelected(false);
            currentSelected = null;
        }
    }
    public int selectIndex()
    {
        return _selectedIndex;
    }
    public object selectedItem()
    {
        return _selectedItem;
    }
}
