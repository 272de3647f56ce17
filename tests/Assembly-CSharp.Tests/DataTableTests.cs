/*
 * Checks the paged table, which builds and rebinds its cells at once: each assertion follows an
 * assignment or page call with no frame. With pageColumn items per page (zero puts every item on
 * one page), it shows only the current page's items. Selection is reported as an index into the
 * whole provider and is kept or cleared as the data changes.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class DataTableTests : SceneTest
{
    /// <summary>
    /// The table sits on a plain object and content is not parented to it. pageColumn is set before
    /// any data arrives.
    /// </summary>
    static GUIDataTable Table(int pageColumn)
    {
        RectTransform item = Rect("item", 100, 10);
        item.gameObject.SetActive(false);
        var table = new GameObject("table").AddComponent<GUIDataTable>();
        table.content = Rect("content", 100, 100);
        table.tableItem = item.gameObject;
        table.tableItemRenderer = typeof(Cell);
        table.pageColumn = pageColumn;
        return table;
    }

    [Fact]
    public void DataProviderMakesOneCellPerItemAndNullEmptiesTheContent()
    {
        GUIDataTable table = Table(0);
        table.dataProvider = Items(5);
        Assert.Equal(Enumerable.Range(0, 5), Shown(table.content));
        table.dataProvider = null;
        Assert.Equal(0, table.content.childCount);
    }

    [Fact]
    public void PagesWalkForwardAndBackEachBoundToItsOwnItems()
    {
        GUIDataTable table = Table(10);
        int changes = 0;
        table.currentPageChangeHandler = () => changes++;
        table.dataProvider = Items(23);
        // 23 items at 10 a page make three pages, the last holding items 20–22.
        Assert.Equal(3, table.pageCount);
        Assert.Equal(Enumerable.Range(0, 10), Shown(table.content));

        table.NextPage();
        Assert.Equal(Enumerable.Range(10, 10), Shown(table.content));
        // A call past the last page stays on page 2, just as the later calls before the first page
        // stay on page 0.
        table.NextPage();
        table.NextPage();
        Assert.Equal(2, table.currentPage);
        Assert.Equal(Enumerable.Range(20, 3), Shown(table.content));

        table.PervPage();
        Assert.Equal(Enumerable.Range(10, 10), Shown(table.content));
        table.PervPage();
        table.PervPage();
        Assert.Equal(Enumerable.Range(0, 10), Shown(table.content));
        // The handler ran five times over the data assignment and these six page calls.
        Assert.Equal(5, changes);
    }

    [Fact]
    public void ClickSelectsUnlessVetoedAndNewDataClearsTheSelection()
    {
        GUIDataTable table = Table(10);
        table.dataProvider = Items(23);
        table.NextPage();
        object changed = null;
        table.selectedChangeHandler = data => changed = data;
        GameObject Cell(int i) => table.content.GetChild(i).gameObject;

        // The veto handler gets the clicked cell's GameObject. Here it refuses child 1, so that
        // click changes nothing.
        table.beforeItemClickHandler = go => go != Cell(1);
        EventTriggerListener.Get(Cell(1)).OnPointerClick(new PointerEventData());
        Assert.Equal(-1, table.selectIndex());
        EventTriggerListener.Get(Cell(2)).OnPointerClick(new PointerEventData());
        // On page 1 child 2 shows item 12, and the selection is that provider index, not the child
        // position.
        Assert.Equal(12, changed);
        Assert.Equal(12, table.selectIndex());
        Assert.Equal(12, table.selectedItem());
        Assert.True(Cell(2).GetComponent<Cell>().selected);
        table.PervPage();
        // Back on page 0 the same child shows item 2, so its highlight goes off.
        Assert.False(Cell(2).GetComponent<Cell>().selected);

        // Assigning new data drops the selection to -1 and null.
        table.dataProvider = Items(3);
        Assert.Equal(-1, table.selectIndex());
        Assert.Null(table.selectedItem());
    }

    [Fact]
    public void UpdatesRebindTheCellsAndDropThosePastTheEnd()
    {
        GUIDataTable table = Table(0);
        table.dataProvider = Items(5);
        EventTriggerListener.Get(table.content.GetChild(1).gameObject).OnPointerClick(new PointerEventData());
        // Updating keeps the selection on index 1 highlighted and removes the cells for items 3
        // and 4.
        table.UpdateDataProvider(new object[] { 0, 1, 2 });
        Assert.Equal(new[] { 0, 1, 2 }, Shown(table.content));
        Assert.True(table.content.GetChild(1).GetComponent<Cell>().selected);

        // The provider array is changed in place, so UpdateCells is what rebinds the cell. Shown
        // would report -1 for a string, so the cell's data is read directly.
        table.dataProvider[1] = "b";
        table.UpdateCells();
        Assert.Equal("b", table.content.GetChild(1).GetComponent<Cell>().data);

        table.ClearCells();
        Assert.Equal(0, table.content.childCount);
    }
}
