/*
 * Checks small UI pieces. EventTriggerListener passes its own object to each handler;
 * GUICloseButton either closes an IBaseUI panel or hides a plain target; GUITabButton switches
 * sprite, size, colours, icon and content panel with selected. GUIChangeSpriteImage and PropsProxy
 * look items up in parallel name and value lists. Panel records the playSound flag of each CloseUI
 * call.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The caller's panel.
/// </summary>
public class Panel : MonoBehaviour, IBaseUI
{
    public List<bool> closed = new List<bool>();
    public void CloseUI(bool playSound = false) => closed.Add(playSound);
}

public class WidgetTests : SceneTest
{
    [Fact]
    public void ListenerIsAddedOnceAndHandsItsObjectToEachHandler()
    {
        var go = new GameObject("button");
        EventTriggerListener listener = EventTriggerListener.Get(go);
        // Get returns the existing component on a repeat call, so an object has at most one
        // listener.
        Assert.Same(listener, EventTriggerListener.Get(go));
        var calls = new List<string>();
        // A click with no handler set does nothing, and null event data is accepted.
        listener.OnPointerClick(null);
        listener.OnClick = g => calls.Add("click " + g.name);
        listener.OnPointerDownHandler = g => calls.Add("down " + g.name);
        listener.OnPointerUpHandler = g => calls.Add("up " + g.name);
        listener.OnPointerExitHandler = g => calls.Add("exit " + g.name);
        listener.OnPointerDown(null);
        listener.OnPointerUp(null);
        listener.OnPointerClick(null);
        listener.OnPointerExit(null);
        // Each handler receives the listener's own GameObject, in the order the events were
        // raised.
        Assert.Equal(new[] { "down button", "up button", "click button", "exit button" }, calls);
    }

    [Fact]
    public void CloseButtonClosesThePanelWithSoundElseHidesTheTarget()
    {
        var close = new GameObject("close").AddComponent<GUICloseButton>();
        close.targetPanel = new GameObject("panel");
        Panel panel = close.targetPanel.AddComponent<Panel>();
        close.OnPointerClick(new PointerEventData());
        close.OnPointerClick(new PointerEventData());
        // Every click on a target that implements IBaseUI calls CloseUI with playSound true.
        Assert.Equal(new[] { true, true }, panel.closed);

        close = new GameObject("close").AddComponent<GUICloseButton>();
        close.targetPanel = new GameObject("plain");
        close.OnPointerClick(new PointerEventData());
        // A target without IBaseUI is deactivated instead.
        Assert.False(close.targetPanel.activeSelf);
    }

    [Fact]
    public void TabButtonSwitchesItsLookWithSelected()
    {
        Sprite normal = new Sprite { rect = new Rect(0, 0, 80, 30) }, chosen = new Sprite { rect = new Rect(0, 0, 90, 40) };
        Sprite icon = new Sprite(), chosenIcon = new Sprite();
        RectTransform rect = Rect("tab", 80, 30, null, typeof(Image));
        // The tab is kept inactive until every field is set, so its first enable sees them all.
        rect.gameObject.SetActive(false);
        rect.GetComponent<Image>().sprite = normal;
        Text label = Rect("label", 80, 30, rect, typeof(Text)).GetComponent<Text>();
        label.color = new Color(0, 0, 0, 1);
        var tab = rect.gameObject.AddComponent<GUITabButton>();
        tab.selectedSprite = chosen;
        tab.selectedColor = new Color(1, 0, 0, 1);
        tab.selectedImageColor = new Color(0, 1, 0, 1);
        tab.iconImage = new GameObject("icon").AddComponent<Image>();
        tab.iconImage.sprite = icon;
        tab.selectedIcon = chosenIcon;
        tab.contentPanel = new GameObject("content");
        rect.gameObject.SetActive(true);

        // A tab starts selected and takes the selected sprite, resizes to its 90 × 40 rect and
        // applies the selected label, icon and image colours. It also shows its content panel.
        Assert.Same(chosen, tab.image.sprite);
        Assert.Equal(new Vector2(90, 40), rect.sizeDelta);
        Assert.Equal(new Color(1, 0, 0, 1), label.color);
        Assert.Same(chosenIcon, tab.iconImage.sprite);
        Assert.Equal(new Color(0, 1, 0, 1), tab.image.color);
        Assert.True(tab.contentPanel.activeSelf);

        // Deselecting restores the normal sprite at 80 × 30, the label's earlier black, the first
        // icon and a white image, and hides the content.
        tab.selected = false;
        Assert.Same(normal, tab.image.sprite);
        Assert.Equal(new Vector2(80, 30), rect.sizeDelta);
        Assert.Equal(new Color(0, 0, 0, 1), label.color);
        Assert.Same(icon, tab.iconImage.sprite);
        Assert.Equal(Color.white, tab.image.color);
        Assert.False(tab.contentPanel.activeSelf);

        tab.setNativeSize = false;
        tab.selectedWidth = 120;
        tab.selected = true;
        // Without native size only the width changes, to selectedWidth, while the height stays 30.
        Assert.Equal(new Vector2(120, 30), rect.sizeDelta);
    }

    [Fact]
    public void TabButtonOutsidePlayOnlyKeepsTheFlag()
    {
        // Outside play mode, setting selected changes only the flag and leaves the sprite
        // untouched.
        Application.isPlaying = false;
        var tab = new GameObject("tab", typeof(RectTransform), typeof(Image)).AddComponent<GUITabButton>();
        tab.selectedSprite = new Sprite();
        tab.selected = false;
        tab.selected = true;
        Assert.True(tab.selected);
        Assert.Null(tab.image.sprite);
    }

    [Fact]
    public void ChangeSpriteImageShowsTheListedSpriteElseNone()
    {
        var image = new GameObject("image", typeof(RectTransform)).AddComponent<GUIChangeSpriteImage>();
        Sprite a = new Sprite(), b = new Sprite();
        // Names and sprites are matched by position.
        image.mSpriteNames = new List<string> { "a", "b" };
        image.mSprites = new List<Sprite> { a, b };
        image.SetSprite("b");
        Assert.Same(b, image.sprite);
        Assert.Equal("b", image.spriteName);
        image.SetSprite("c");
        // An unknown name clears the sprite to null.
        Assert.Null(image.sprite);
    }

    [Fact]
    public void PropsProxyFindsObjectsAndComponentsByName()
    {
        var proxy = new GameObject("proxy").AddComponent<PropsProxy>();
        var title = new GameObject("title", typeof(RectTransform), typeof(Text));
        var icon = new GameObject("icon", typeof(RectTransform), typeof(Image));
        var sprite = new Sprite();
        proxy.propNames = new List<string> { "title", "icon", "sprite" };
        // Names and values are matched by position, and values may be any Unity object.
        proxy.propValues = new List<Object> { title, icon, sprite };

        Assert.Same(sprite, proxy.GetObject("sprite"));
        Assert.Null(proxy.GetObject("missing"));
        // GetObjects keeps one slot per name, null where the name is missing.
        Assert.Equal(new Object[] { title, null }, proxy.GetObjects("title", "missing"));
        Assert.Same(icon, proxy.GetGameObject("icon"));
        // GetGameObject gives null when the named value is not a GameObject.
        Assert.Null(proxy.GetGameObject("sprite"));
        Assert.Equal(new[] { title, icon }, proxy.GetGameObjects("title", "icon"));
        Assert.Same(title.GetComponent<Text>(), proxy.Get<Text>("title"));
        // Get<T> looks for T on the named GameObject and gives null when it has none.
        Assert.Null(proxy.Get<Text>("icon"));
        // GetAll keeps one slot per name, null when the value has no such component or is not a
        // GameObject.
        Assert.Equal(new Image[] { icon.GetComponent<Image>(), null }, proxy.GetAll<Image>("icon", "sprite"));
    }
}
