/*
 * Checks LanguageMgr: text lookup that falls back to the key, parsing text into a pack, saving and
 * reloading a pack file, and refreshing labels when a new pack becomes current. Pack is a
 * dictionary-backed ILanguagePack. LanguageMgr.current is static, so every test starts with it
 * reset to null.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The caller's language pack.
/// </summary>
public class Pack : ILanguagePack
{
    public Dictionary<string, string> languages { get; } = new Dictionary<string, string>();
    /// <summary>
    /// TryAdd keeps the first value for a duplicate key and returns false.
    /// </summary>
    public bool Add(string key, string value) => languages.TryAdd(key, value);
    public void Remove(string key) => languages.Remove(key);
    /// <summary>
    /// A missing key throws KeyNotFoundException from the dictionary, unlike LanguageMgr.Get, which
    /// falls back to the key.
    /// </summary>
    public string Get(string key) => languages[key];
    public string Get(string key, params object[] args) => string.Format(languages[key], args);
    public bool Has(string key) => languages.ContainsKey(key);

    /// <summary>
    /// Writes one key=value line per entry in dictionary order.
    /// </summary>
    public void Write(StreamWriter sw)
    {
        foreach (var pair in languages) sw.WriteLine(pair.Key + "=" + pair.Value);
    }
}

public class LanguageTests : SceneTest
{
    public LanguageTests() => LanguageMgr.current = null;

    [Fact]
    public void GetAnswersFromTheCurrentPackElseTheKey()
    {
        // With no pack, Get returns the key itself and the format arguments are ignored.
        Assert.Equal("hello", LanguageMgr.Get("hello", 1));
        LanguageMgr.current = LanguageMgr.LoadLanguage("hello=Hi {0}", new Pack());
        Assert.Equal("Hi {0}", LanguageMgr.Get("hello"));
        Assert.Equal("Hi Li", LanguageMgr.Get("hello", "Li"));
    }

    [Fact]
    public void LoadLanguageKeepsTheValueToTheLineEndAndSkipsLinesWithoutEquals()
    {
        // Only the first = splits a line, so the value keeps later = signs. A line without = is
        // skipped, and a literal backslash-n in key or value becomes a newline, leaving two
        // entries.
        var pack = LanguageMgr.LoadLanguage("title=<color=#ff0000>Hi</color>\nno value here\ntwo\\nlines=a\\nb", new Pack());
        Assert.Equal(2, pack.languages.Count);
        Assert.Equal("<color=#ff0000>Hi</color>", pack.Get("title"));
        Assert.Equal("a\nb", pack.Get("two\nlines"));
    }

    [Fact]
    public void SavedPackLoadsBackFromItsFile()
    {
        string path = Path.Combine(Application.persistentDataPath, "lang.txt");
        // Saving a null pack writes no file.
        LanguageMgr.SaveLanguage(path, null);
        Assert.False(File.Exists(path));

        LanguageMgr.current = LanguageMgr.LoadLanguage("ok=<size=20>OK</size>", new Pack());
        LanguageMgr.SaveLanguageFile(path);
        var pack = new Pack();
        LanguageMgr.LoadLanguageFile(path, pack);
        Assert.Equal("<size=20>OK</size>", pack.Get("ok"));
    }

    [Fact]
    public void NewPackRefreshesEveryEnabledLabel()
    {
        var label = new GameObject("label").AddComponent<GUILanguage>();
        label.languageKey = "title";
        var off = new GameObject("off").AddComponent<GUILanguage>();
        off.enabled = false;
        MonoBehaviour.Frame(0.02f);
        Assert.Equal("title", label.GetComponent<Text>().text);
        // A disabled label is not registered in the list that refresh walks.
        Assert.DoesNotContain(off, GUILanguage.list);

        LanguageMgr.current = LanguageMgr.LoadLanguage("title=Game", new Pack());
        // Assigning a new current pack updates enabled labels at once, with no frame.
        Assert.Equal("Game", label.GetComponent<Text>().text);
    }

    [Fact]
    public void ImageLabelHandsItsImageToLoadLanImage()
    {
        var images = new List<Image>();
        // The hook receives the image once when the label starts and again on OnLanguageChange. It
        // is cleared afterwards because it is static.
        LanguageMgr.loadLanImage = images.Add;
        var label = new GameObject("image").AddComponent<GUIImageLanguage>();
        MonoBehaviour.Frame(0.02f);
        label.OnLanguageChange();
        Image image = label.GetComponent<Image>();
        Assert.Equal(new[] { image, image }, images);
        LanguageMgr.loadLanImage = null;
    }
}
