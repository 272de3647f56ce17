/*
 * Checks the recycling scroll grid. Each test builds a view whose content holds a layout group, an
 * inactive template cell and the Cell renderer, then gives it a data provider and runs one frame.
 * It then reads back which items the content's cells show, how many cells wait in the pool and
 * where the content sits. Drags call OnBeginDrag and OnDrag directly. Programmatic moves
 * (GoToItem, GoToEnd, growing the provider) need one more frame before the cells are checked.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class DataGridTests : SceneTest
{
    /// <summary>
    /// The template is never parented to content and stays inactive, so every content child is a
    /// cell the grid made. Content gets the view's size and the chosen layout component.
    /// </summary>
    static T Grid<T>(Type layout, float viewWidth, float viewHeight, float cellSize, int count) where T : GUIDataGridII
    {
        RectTransform view = Rect("view", viewWidth, viewHeight);
        RectTransform item = Rect("item", cellSize, cellSize);
        item.gameObject.SetActive(false);
        T grid = view.gameObject.AddComponent<T>();
        grid.content = Rect("content", viewWidth, viewHeight, view, layout);
        GridLayoutGroup rows = grid.content.GetComponent<GridLayoutGroup>();
        // Only the grid case has a GridLayoutGroup, so the vertical and horizontal layouts skip
        // this. Three cells per line give the 14-item test its rows 0–2, 3–5, 6–8, 9–11 and 12–13.
        if (rows != null) rows.constraintCount = 3;
        grid.tableItem = item.gameObject;
        grid.tableItemRenderer = typeof(Cell);
        // The scroll axis follows the layout: only the horizontal layout scrolls along x.
        grid.horizontal = layout == typeof(HorizontalLayoutGroup);
        grid.vertical = !grid.horizontal;
        grid.dataProvider = Items(count);
        // One 0.02 s frame lets the grid build its first cells before the caller asserts.
        MonoBehaviour.Frame(0.02f);
        return grid;
    }

    /// <summary>
    /// A 350-high view over 100-high cells needs 3.5 rows, so four cells (items 0–3) show at rest.
    /// </summary>
    static GUIDataGridII List(int count = 20) => Grid<GUIDataGridII>(typeof(VerticalLayoutGroup), 300, 350, 100, count);

    /// <summary>
    /// The begin event carries a default position, so the OnDrag position acts as the drag offset
    /// itself. Later OnDrag calls without a new begin continue the same drag.
    /// </summary>
    static void Drag(GUIScrollRect grid, float x, float y)
    {
        grid.OnBeginDrag(new PointerEventData());
        grid.OnDrag(new PointerEventData { position = new Vector2(x, y) });
    }

    /// <summary>
    /// Counts the cells parked under the grid's own child named Pool.
    /// </summary>
    static int Pooled(GUIDataGridII grid) => grid.transform.FindChild("Pool").childCount;

    [Fact]
    public void MakesOnlyTheCellsTheViewNeedsAndSettlesOnACellsEdge()
    {
        GUIDataGridII grid = List();
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid.content));
        // At offset 249.5 the view covers 249.5–599.5, so items 2–5 fall inside it and item 6 is
        // one more below.
        Drag(grid, 0, 249.5f);
        Assert.Equal(Enumerable.Range(2, 5), Shown(grid.content));
        grid.OnDrag(new PointerEventData { position = new Vector2(0, 100.5f) });
        Assert.Equal(Enumerable.Range(0, 5), Shown(grid.content));
        // Pulling 300 units past the top leaves a single cell, showing item 0.
        grid.OnDrag(new PointerEventData { position = new Vector2(0, -300) });
        Assert.Equal(new[] { 0 }, Shown(grid.content));
    }

    [Fact]
    public void DragRecyclesCellsThroughThePoolAndInertiaCarriesOnUntilStopped()
    {
        GUIDataGridII grid = List();
        Drag(grid, 0, 150);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Shown(grid.content));
        // Item 0 went out, so the shown range is [1, 6), end exclusive. The content sits at 150 −
        // 100 = 50 because the leaving cell's height is taken off the offset.
        Assert.Equal((1, 6), (grid.itemTypeStart, grid.itemTypeEnd));
        Assert.Equal(50, grid.content.anchoredPosition.y);
        // No cell waits in the pool and no Cell exists outside the content: five in all, one per
        // shown item.
        Assert.Equal(0, Pooled(grid));
        Assert.Equal(5, UnityEngine.Object.FindObjectsOfType<Cell>().Length);

        // The frame between the last drag and OnEndDrag gives the grid a movement to carry on
        // with, so the frame after release scrolls further.
        MonoBehaviour.Frame(0.1f);
        grid.OnEndDrag(new PointerEventData());
        MonoBehaviour.Frame(0.1f);
        Assert.True(grid.itemTypeStart > 1);
        // After StopMovement one frame may still settle. The position is read after that frame and
        // must not change over the next one.
        grid.StopMovement();
        MonoBehaviour.Frame(0.1f);
        Vector2 stopped = grid.content.anchoredPosition;
        MonoBehaviour.Frame(0.1f);
        Assert.Equal(stopped, grid.content.anchoredPosition);
    }

    [Fact]
    public void GridLayoutAddsAndRemovesRowsWithAPartialLastRow()
    {
        // A 250-high view over rows of three 100-unit cells shows three rows (items 0–8) at rest.
        var grid = Grid<GUIDataGridII>(typeof(GridLayoutGroup), 300, 250, 100, 14);
        Assert.Equal(Enumerable.Range(0, 9), Shown(grid.content));
        Drag(grid, 0, 250);
        // At 250 the view reaches the last row, which holds only items 12 and 13, so eight cells
        // show.
        Assert.Equal(Enumerable.Range(6, 8), Shown(grid.content));
        // A drag event with default data puts the offset back to zero and brings the top rows
        // back.
        grid.OnDrag(new PointerEventData());
        Assert.Equal(Enumerable.Range(0, 9), Shown(grid.content));
        grid.GoToItem(6);
        MonoBehaviour.Frame(0.02f);
        // Item 6's row is brought to the start edge, with the row before it (items 3–5) kept 100
        // units above, out of view.
        Assert.Equal((3, new Vector2(0, 100)), (Shown(grid.content)[0], grid.content.anchoredPosition));
    }

    [Fact]
    public void HorizontalGridScrollsAlongX()
    {
        var grid = Grid<GUIHorizontalDataGrid>(typeof(HorizontalLayoutGroup), 350, 100, 100, 20);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid.content));
        // Dragging left is negative x; offset −150 drops one 100-wide cell and leaves the content
        // at −50.
        Drag(grid, -150, 0);
        Assert.Equal(new[] { 1, 2, 3, 4 }, Shown(grid.content));
        Assert.Equal(new Vector2(-50, 0), grid.content.anchoredPosition);
        grid.GoToEnd();
        MonoBehaviour.Frame(0.02f);
        Assert.Equal(new[] { 16, 17, 18, 19 }, Shown(grid.content));
        // The last four items span 400 in a 350-wide view, so the end position is 350 − 400 = −50.
        Assert.Equal(new Vector2(-50, 0), grid.content.anchoredPosition);
    }

    [Fact]
    public void ClickSelectsUnlessVetoedAndSelectIndexHighlights()
    {
        GUIDataGridII grid = List();
        object changed = null;
        grid.selectedChangeHandler = data => changed = data;
        // At rest content child i shows item i, so child indexes stand for items here.
        Cell Cell(int i) => grid.content.GetChild(i).GetComponent<Cell>();

        EventTriggerListener.Get(Cell(2).gameObject).OnPointerClick(new PointerEventData());
        Assert.Equal(2, changed);
        Assert.Equal(2, grid.selectIndex);
        Assert.Equal(2, grid.selectedItem);
        Assert.True(Cell(2).selected);

        // A handler returning false vetoes the click, so the selection stays on item 2.
        grid.beforeItemClickHandler = data => false;
        EventTriggerListener.Get(Cell(3).gameObject).OnPointerClick(new PointerEventData());
        Assert.Equal(2, grid.selectIndex);

        grid.selectIndex = 1;
        Assert.True(Cell(1).selected);
        Assert.False(Cell(2).selected);
        // Item 15 has no cell in view, so no shown cell stays highlighted.
        grid.selectIndex = 15;
        Assert.False(Cell(1).selected);
    }

    [Fact]
    public void GoToItemBringsTheItemToTheStartEdge()
    {
        GUIDataGridII grid = List();
        grid.GoToItem(10);
        MonoBehaviour.Frame(0.02f);
        // GoToItem(10) puts item 10 at the start edge, with item 9 kept one cell height (100)
        // above it. GoToItem(2) does the same going backward.
        Assert.Equal(new[] { 9, 10, 11, 12, 13 }, Shown(grid.content));
        Assert.Equal(new Vector2(0, 100), grid.content.anchoredPosition);
        grid.GoToItem(2);
        MonoBehaviour.Frame(0.02f);
        Assert.Equal(new[] { 1, 2, 3, 4, 5 }, Shown(grid.content));
        Assert.Equal(new Vector2(0, 100), grid.content.anchoredPosition);
    }

    [Fact]
    public void GoToEndShowsTheLastItemsAndRaisesGoToEndHandler()
    {
        GUIDataGridII grid = List();
        int ended = 0;
        grid.goToEndHandler = () => ended++;
        grid.GoToEnd();
        MonoBehaviour.Frame(0.02f);
        Assert.Equal(new[] { 16, 17, 18, 19 }, Shown(grid.content));
        // Items 16–19 span 400 in a 350-high view, so the end position is 400 − 350 = 50, and the
        // handler fires once.
        Assert.Equal(new Vector2(0, 50), grid.content.anchoredPosition);
        Assert.Equal(1, ended);
    }

    [Fact]
    public void UpdateDataProviderAndClearingReturnCellsToThePool()
    {
        GUIDataGridII grid = List();
        grid.UpdateDataProvider(new object[] { 0, 1 });
        // Shrinking to two items parks the two surplus cells in the pool. Growing again needs a
        // frame before cells return to the content.
        Assert.Equal(new[] { 0, 1 }, Shown(grid.content));
        Assert.Equal(2, Pooled(grid));
        grid.UpdateDataProvider(Items(10));
        MonoBehaviour.Frame(0.02f);
        Assert.Equal(new[] { 0, 1, 2, 3 }, Shown(grid.content));

        // ClearCells moves every content cell into the pool, and ClearItemsPool then empties it.
        grid.ClearCells();
        Assert.Equal(0, grid.content.childCount);
        Assert.Equal(4, Pooled(grid));
        grid.ClearItemsPool();
        Assert.Equal(0, Pooled(grid));
    }
}
