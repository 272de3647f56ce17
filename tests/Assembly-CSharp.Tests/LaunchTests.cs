/*
 * Checks the launcher and ContextManager. The launcher looks for the GameUpdate module first in
 * the cache directory, then inside the apk, and logs an error when neither exists. ContextManager
 * derives its CDN URLs from versionType, sets its paths in InitConfig and picks a language, while
 * PluginLogger writes dated, tagged log files on Android. Launch runs one frame, ends the logger's
 * session, then reads and deletes the day's log so each call sees only its own output.
 */
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;
using Xunit;

public class LaunchTests : SceneTest
{
    /// <summary>
    /// One log file per day under persistentDataPath/logs, named by the current day.
    /// </summary>
    static string LogFile => Path.Combine(Application.persistentDataPath, "logs", "luancher_" + DateTime.Now.ToString("yyyy-MM-dd") + ".log");

    static string Launch()
    {
        new GameObject("launcher").AddComponent<GameLuancher>();
        MonoBehaviour.Frame(0.02f);
        new PluginLogger().OnDestroy();
        string log = File.ReadAllText(LogFile);
        File.Delete(LogFile);
        return log;
    }

    [Fact]
    public void LoadsTheCachedModuleElseTheApksElseLogsTheError()
    {
        // The module bytes come from the test output directory and are reused for both the apk and
        // cache sources.
        byte[] module = File.ReadAllBytes(Path.Combine(AppContext.BaseDirectory, "GameUpdate.dll"));
        // The apk path does not exist yet, so the first launch finds no module and must log the
        // first asserted text without the second.
        Application.dataPath = Path.Combine(Application.persistentDataPath, "game.apk");
        string log = Launch();
        Assert.Contains("游戏启动失败", log);
        Assert.DoesNotContain("添加GameUpdate", log);

        using (ZipArchive zip = ZipFile.Open(Application.dataPath, ZipArchiveMode.Create))
            using (Stream entry = zip.CreateEntry("assets/Android/gameupdatedll.data").Open())
                entry.Write(module);
        log = Launch();
        Assert.Contains("jar:file://" + Application.dataPath + "!/assets/Android/gameupdatedll.data", log);
        Assert.Contains("添加GameUpdate完成GameUpdate", log);
        Assert.Contains("GameUpdate started", log);

        Directory.CreateDirectory(ContextManager.cacheRootPath);
        File.WriteAllBytes(ContextManager.cacheRootPath + "gameupdatedll.data", module);
        log = Launch();
        Assert.Contains("file://" + ContextManager.cacheRootPath + "gameupdatedll.data", log);
        Assert.DoesNotContain("jar:", log);
        Assert.Contains("GameUpdate started", log);
    }

    [Fact]
    public void VersionTypeGivesTheCdnUrlsAndInitConfigThePaths()
    {
        ContextManager.versionType = ContextManager.VERSION_BETA;
        Assert.Equal("https://cdnres.example/beta/android_cn/", ContextManager.cdnResRootUrl);
        // The version and updates URLs are the CDN root plus a file name and a t= query, whose
        // value the test does not fix.
        Assert.StartsWith(ContextManager.cdnResRootUrl + "/version.cfg?t=", ContextManager.serverVersionUrl);
        Assert.StartsWith(ContextManager.cdnResRootUrl + "/updates.cfg?t=", ContextManager.serverUpdatesUrl);
        // Put back to dev so that later tests see the default.
        ContextManager.versionType = ContextManager.VERSION_DEV;

        Application.dataPath = "/data/app/game.apk";
        ContextManager.InitConfig();
        Assert.Equal(Application.persistentDataPath + "/game/", ContextManager.cacheRootPath);
        Assert.Equal("file://" + Application.persistentDataPath + "/game/", ContextManager.cacheRootPathWWW);
        Assert.Equal("jar:file:///data/app/game.apk!/assets/Android/maingamedll.data", ContextManager.localClientDllName);
    }

    [Fact]
    public void LanguageIsTheSavedOneElseChineseOrEnglishBySystemLanguage()
    {
        PlayerPrefs.SetString("SMBB_LANGUAGE", "");
        // Setting null makes the getter derive the language again. With no saved choice,
        // Simplified Chinese gives Chinese and any other system language gives English.
        ContextManager.language = null;
        Application.systemLanguage = SystemLanguage.ChineseSimplified;
        Assert.Equal("Chinese", ContextManager.language);
        ContextManager.language = null;
        Application.systemLanguage = SystemLanguage.French;
        Assert.Equal("English", ContextManager.language);

        ContextManager.language = "French";
        // Saving stores the choice in PlayerPrefs, so the next null reset reads French back. The
        // pref is emptied after the test.
        ContextManager.SaveLangeuage();
        ContextManager.language = null;
        Assert.Equal("French", ContextManager.language);
        PlayerPrefs.SetString("SMBB_LANGUAGE", "");
    }

    [Fact]
    public void LoggerWritesTaggedLinesOnAndroidOnly()
    {
        PluginLogger.Log("hello");
        PluginLogger.LogError("broken");
        new PluginLogger().OnDestroy();
        Assert.True(PluginLogger.IsExistFile(LogFile));
        // Each line is tagged INFO or ERROR with an hh:mm:ss time and ends in CRLF.
        Assert.Matches(@"^\[INFO：\d\d:\d\d:\d\d\]hello\r\n\[ERROR：\d\d:\d\d:\d\d\]broken\r\n$", File.ReadAllText(LogFile));

        File.Delete(LogFile);
        // On iPhone the logger writes no file.
        Application.platform = RuntimePlatform.IPhonePlayer;
        PluginLogger.Log("hello");
        Assert.False(PluginLogger.IsExistFile(LogFile));
    }
}
