using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The stand-in's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part around each test: fresh paths before it, the scene destroyed after it.
/// </summary>
public abstract class SceneTest : IDisposable
{
    protected SceneTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("persistent-").FullName;
        Application.platform = RuntimePlatform.Android;
        Application.isPlaying = true;
        new PluginLogger().OnDestroy();
    }

    public void Dispose()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>())
            if (go.transform.parent == null) UnityEngine.Object.Destroy(go);
    }

    protected static RectTransform Rect(string name, float width, float height, Transform parent = null, params Type[] components)
    {
        var rect = (RectTransform)new GameObject(name, components.Prepend(typeof(RectTransform)).ToArray()).transform;
        rect.sizeDelta = new Vector2(width, height);
        rect.SetParent(parent);
        return rect;
    }

    protected static object[] Items(int count) => Enumerable.Range(0, count).Cast<object>().ToArray();

    /// <summary>
    /// The items the content's cells show, in order; -1 where a cell's index is not its item's.
    /// </summary>
    protected static int[] Shown(Transform content)
    {
        return Enumerable.Range(0, content.childCount).Select(i => content.GetChild(i).GetComponent<Cell>())
            .Select(c => c.data is int item && item == c.index ? item : -1).ToArray();
    }
}

/// <summary>
/// The caller's item renderer.
/// </summary>
public class Cell : MonoBehaviour, IDataRenderer
{
    public object data { get; set; }
    public int index { get; set; }
    public bool selected;

    public void SetSelected(bool value) => selected = value;
}
