// Stand-in for the Unity engine (not the engine's code): the application, time, saved preferences,
// file loading and the attributes that this project's scripts use. The host's part sets the
// Application values.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text.Json;

namespace UnityEngine
{
    public enum RuntimePlatform { Android, IPhonePlayer }
    public enum SystemLanguage { Chinese, English, French, ChineseSimplified }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }
    public enum Space { World, Self }

    public static class Application
    {
        public static string dataPath = Environment.CurrentDirectory;
        public static string persistentDataPath = Environment.CurrentDirectory;
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static SystemLanguage systemLanguage = SystemLanguage.English;
        public static NetworkReachability internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        public static bool isPlaying = true;
    }

    public static class Time
    {
        public static float deltaTime;
    }

    // Keeps strings; Save writes them to a file under persistentDataPath, read back on first use.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> prefs;

        static string path => Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");

        static Dictionary<string, string> Prefs => prefs ??= File.Exists(path)
            ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(path))
            : new Dictionary<string, string>();

        public static string GetString(string key, string defaultValue) => Prefs.TryGetValue(key, out string value) ? value : defaultValue;
        public static void SetString(string key, string value) => Prefs[key] = value;

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(path, JsonSerializer.Serialize(Prefs));
        }
    }

    // Loads at construction: file://PATH from disk, jar:file://ARCHIVE!/ENTRY from a zip archive.
    public class WWW : IDisposable
    {
        public byte[] bytes;
        public string error;

        public WWW(string url)
        {
            try
            {
                if (url.StartsWith("jar:file://"))
                {
                    string[] parts = url.Substring("jar:file://".Length).Split("!/", 2);
                    using ZipArchive zip = ZipFile.OpenRead(parts[0]);
                    ZipArchiveEntry entry = zip.GetEntry(parts[1]) ?? throw new FileNotFoundException("No entry " + parts[1] + " in " + parts[0]);
                    using Stream stream = entry.Open();
                    var memory = new MemoryStream();
                    stream.CopyTo(memory);
                    bytes = memory.ToArray();
                }
                else
                    bytes = File.ReadAllBytes(url.Substring("file://".Length));
            }
            catch (IOException e)
            {
                error = e.Message;
            }
        }

        public void Dispose() => bytes = null;
    }

    // The stand-in lays out as sizes are read, so there is nothing left to update.
    public class Canvas
    {
        public static void ForceUpdateCanvases() { }
    }

    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) => m_Type0 = requiredComponent;
    }

    public sealed class ExecuteInEditMode : Attribute { }
    public sealed class DisallowMultipleComponent : Attribute { }
    public sealed class SelectionBase : Attribute { }
    public sealed class HideInInspector : Attribute { }
    public sealed class SerializeField : Attribute { }
}
