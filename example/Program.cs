// The start: Unity's part for the game's first scene, whose script is FontTransform, and no more.
// It creates or refreshes the save under the folder given (default ./save) and steps frames until a level is loaded.
using System;
using System.IO;
using UnityEngine;

Host.Reset(Path.GetFullPath(args.Length > 0 ? args[0] : "save"));
new GameObject("GameSound").AddComponent<AudioSource>();
new GameObject("FontTransform").AddComponent<FontTransform>();
for (int i = 0; i < 100 && Host.LoadedLevel == null; i++) Host.Frame();
Console.WriteLine("Level loaded: " + Host.LoadedLevel);
Console.WriteLine(File.ReadAllText(Path.Combine(Host.DataPath, "userinfo.xml")));
