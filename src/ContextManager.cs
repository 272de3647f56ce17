/*
 * Holds process-wide static configuration for locating resources: a version channel that derives
 * remote configuration URLs, local cache paths under the persistent data folder, and a language
 * choice stored in PlayerPrefs. InitConfig must run before the cache paths or the packaged DLL
 * path are read, because they start out as empty strings. The remote URLs are filled only by the
 * versionType setter, so they stay empty until it is assigned at least once; assigning
 * mVersionType directly skips them.
 */
using System;
using UnityEngine;

public class ContextManager {
    public static string VERSION_DEV = "dev";
    public static string VERSION_BETA = "beta";
    public static string VERSION_STABLE = "stable";

    public static string versionType
    {
        get
        {
            return mVersionType;
        }
        set
        {
            mVersionType = value;
            // The channel name becomes a path segment of the remote root, so each channel reads
            // its own version.cfg and updates.cfg.
            cdnResRootUrl = string.Format("https://cdnres.example/{0}/android_cn/",versionType);
            // The file-time query value differs on each set, so a cache keyed on the full URL will
            // not hand back an older copy.
            serverVersionUrl = cdnResRootUrl + "/version.cfg" + "?t=" + DateTime.Now.ToFileTimeUtc();
            serverUpdatesUrl = cdnResRootUrl + "/updates.cfg" + "?t=" + DateTime.Now.ToFileTimeUtc();
        }
    }


    public static string mVersionType = VERSION_DEV;

    public static string localVersionName = "version";
    public static bool inited = false;
    public static string cdnResRootUrl = "";

    public static string serverVersionUrl = "";
    public static string cacheVersionUrl = "";

    public static string serverUpdatesUrl = "";

    public static string cacheClientDllName = "";
    public static string localClientDllName= "";
    public static string cacheRootPath = "";
    public static string cacheCopyFileFlag = "";

    public static string cacheRootPathWWW = "";


    public static string programVer = "";
    public static GameVersion curentResVersion;

    public static GameVersion curentProgramVersion;

    public static void InitConfig()
    {
        inited = true;
        localClientDllName = GetStreamingAssetsPath() + "maingamedll.data";
        cacheRootPath = Application.persistentDataPath + "/game/";
        cacheCopyFileFlag = cacheRootPath + "/assetcopyed.txt";
        cacheRootPathWWW = "file://" + cacheRootPath;
        cacheVersionUrl = cacheRootPath + "/version.cfg";
        cacheClientDllName = cacheRootPath + "/maingamedll.data";
    }
    public static string GetStreamingAssetsPath()
    {
        // Builds a jar URL into the APK's assets/Android folder, the form WWW needs to read
        // packaged files on Android.
        return "jar:file://" + Application.dataPath + "!/assets/" + "Android" + "/";
    }

    private static string SMBB_LANGUAGE = "SMBB_LANGUAGE";
    private static string _language = null;

    public static string language 
    {
        get
        {
            // The result is kept in _language; with nothing saved it falls back to the system
            // language, giving Chinese for any Chinese variant and English otherwise. For example,
            // ChineseTraditional lowercases to "chinesetraditional", which contains "chinese".
            if (string.IsNullOrEmpty(_language))
            {
                _language = PlayerPrefs.GetString(SMBB_LANGUAGE, string.Empty);
                if (string.IsNullOrEmpty(_language))
                {
                    string lowerSys = Application.systemLanguage.ToString().ToLower();


                    if (lowerSys.IndexOf("chinese") != -1)
                    {
                        _language = SystemLanguage.Chinese.ToString();
                    }
                    else
                    {
                        _language = SystemLanguage.English.ToString();
                    }
                }
            }
            return _language; 
        }
        set
        {
            _language = value;
        }
    }

    public static void SaveLangeuage()
    {
        // Writes _language as it stands, which is only filled once the getter or the setter has
        // run.
        PlayerPrefs.SetString(SMBB_LANGUAGE, _language);
        PlayerPrefs.Save();
    }
}
