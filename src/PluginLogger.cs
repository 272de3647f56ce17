/*
 * Appends timestamped lines to a daily log file under the persistent data folder, only on Android;
 * on other platforms Log writes nothing. Each call opens the file lazily if needed and flushes
 * after writing. The stream and writer are static and shared by all callers; the instance
 * OnDestroy closes them, and the next Log opens them again.
 */
using System;
using System.IO;
using UnityEngine;

public class PluginLogger
{
    private static FileStream mFile;
    private static BinaryWriter mFileWriter;

    public PluginLogger()
    {
    }

    public static  void InitLogger()
    {
        // mFileWriter also serves as the opened flag, so the file is opened once until it is
        // closed.
        if (Application.platform == RuntimePlatform.Android && mFileWriter == null)
        {
            DateTime now = System.DateTime.Now;
            String logDir = Application.persistentDataPath + "/logs/";
            if (!Directory.Exists(logDir))
            {
                Directory.CreateDirectory(logDir);
            }
            // Append mode keeps earlier entries from the same day, and the date in the name starts
            // a new file each day.
            mFile = new FileStream(logDir + "luancher_" + now.ToString("yyyy-MM-dd") + ".log", FileMode.Append);
            mFileWriter = new BinaryWriter(mFile);
        }
    }


    public void OnDestroy()
    {
        try
        {
            if (mFileWriter != null)
            {
                mFileWriter.Close();
                mFileWriter = null;
            }
            if (mFile != null)
            {
                mFile.Close();
                mFile = null;
            }
        }
        catch
        {
        }
    }

    public static bool IsExistFile(string filePath)
    {
        return File.Exists(filePath);
    }

    public static void Log(String message)
    {
        Log("INFO", message);
    }

    public static void Log(String tag, object message)
    {
        InitLogger();
        String content = "[" + tag + "：" + DateTime.Now.ToString("HH:mm:ss") + "]" + (message == null ? String.Empty : message.ToString()) + "\r\n";
        if (mFileWriter != null)
        {
            // Writing a char array through BinaryWriter writes the encoded characters without a
            // length prefix, so the file reads as plain text.
            mFileWriter.Write(content.ToCharArray());
            mFileWriter.Flush();
        }
    }

    public static void LogError(String message)
    {
        Log("ERROR", message);
    }
}
