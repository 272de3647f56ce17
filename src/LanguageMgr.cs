/*
 * Holds the current language pack and loads or saves packs as text. Assigning a different pack to
 * current tells each live GUILanguage entry to refresh. Get returns the key unchanged when no pack
 * is set. LoadLanguage reads key=value lines into a pack. Saving lets the pack write its own
 * format.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.IO;


public class LanguageMgr
{
	public static Action<Image> loadLanImage;
	protected static ILanguagePack mCurrentPack;
	public static ILanguagePack current
	{
		get { return mCurrentPack; } 
		set
		{
			// Assigning the same pack again does nothing, so no refresh runs.
			if(mCurrentPack != value)
			{
				mCurrentPack = value;

				for(int i = 0, imax = GUILanguage.list.Count; i < imax; ++i)
				{
					var lan = GUILanguage.list[i];
					if(lan != null)
					{
						lan.OnLanguageChange();
					}
				}
			}
		}
	}

	public static string Get(string key)
	{
		if(current == null) return key;
		return current.Get(key);
	}

	public static string Get(string key, params object[] args)
	{
		// With no pack set, args are ignored and the raw key comes back.
		if(current == null) return key;
		return current.Get(key, args);
	}

	//创建一个语言文本文件
	public static void SaveLanguageFile(string path)
	{
		SaveLanguage(path, current);
	}

	//将语言包写入到路径
	public static void SaveLanguage(string path, ILanguagePack pack)
	{
		if (pack != null)
		{
			// This StreamWriter constructor replaces any file already at path.
			StreamWriter writer = new StreamWriter(path);

			pack.Write(writer);

			writer.Close();
		}
	}

	public static void LoadImage(Image image) {
		if(loadLanImage != null) {
			loadLanImage(image);
		}
	}

	public static void LoadLanguageFile(string path, ILanguagePack pack)
	{
		// The pack is filled in place; the returned value is discarded.
		LoadLanguage(File.ReadAllText(path), pack);
	}

	public static ILanguagePack LoadLanguage(string content, ILanguagePack pack)
	{
		using (StringReader reader = new StringReader(content))
		{
			string line;
			
			while((line = reader.ReadLine()) != null)
			{
				// Lines without '=' are skipped. The value runs from the first '=' to the end of
				// the line, so rich-text tags keep theirs: "a=b=c" gives key "a", value "b=c".
				if(line.IndexOf('=') < 0) continue;
				string key = line.Split(new string[]{"="},StringSplitOptions.None)[0];
				string value = line.Split(new string[]{"="},2,StringSplitOptions.None)[1];
				// The two-character sequence \n becomes a real newline in both key and value, so
				// entries can span lines.
				key = key.Replace("\\n","\n");
				value = value.Replace("\\n","\n");

				pack.Add(key, value);
			}
		}
		return pack;
	}
}
