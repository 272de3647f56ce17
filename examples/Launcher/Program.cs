// The start: does the engine's part for the launcher scene. It packs the built GameUpdate module
// into an APK, points the application's paths at it, starts GameLuancher, runs a frame and prints
// the launcher's log.
using System;
using System.IO;
using System.IO.Compression;
using UnityEngine;

string root = Directory.CreateTempSubdirectory("launcher-").FullName;
string apk = Path.Combine(root, "game.apk");
using (ZipArchive zip = ZipFile.Open(apk, ZipArchiveMode.Create))
    zip.CreateEntryFromFile(Path.Combine(AppContext.BaseDirectory, "GameUpdate.dll"), "assets/Android/gameupdatedll.data");
Application.dataPath = apk;
Application.persistentDataPath = Path.Combine(root, "data");

new GameObject("Launcher").AddComponent<GameLuancher>();
MonoBehaviour.Frame(0.02f);

new PluginLogger().OnDestroy();
foreach (string log in Directory.GetFiles(Path.Combine(Application.persistentDataPath, "logs")))
    Console.Write(File.ReadAllText(log));
