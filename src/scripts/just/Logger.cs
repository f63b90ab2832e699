/*
 * Sends each message to the Unity console, to a file writer, and to an in-memory list. Each level
 * has a static on/off flag. The Format variants check the flag before formatting, then call the
 * plain method.
 */
using Engine;
using System;
using System.Threading;
using System.Globalization;
using System.Collections.Generic;
using UnityEngine;

public class Logger
{
    public static bool enableLog = true;
    public static bool enableWarnLog = true;
    public static bool enableErrorLog = true;
    public static bool IsRecord = false;
    /// <summary>
    /// Static initializers run in declaration order, so this reads IsRecord as false. Setting
    /// IsRecord later does not give this writer a file.
    /// </summary>
    public static IRecord record = new GameLogger(IsRecord);
    /// <summary>
    /// 1000 is only the starting capacity; each logged message is appended and none is removed.
    /// </summary>
    public static List<string> LogList = new List<string>(1000);

    public static void Init()
    {
        // en-GB makes the "{0:T}" time in Log print as 24-hour HH:mm:ss.
        Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-GB");
    }

    public static void Log(string msg)
    {
        if (Logger.enableLog)
        {
            Debug.Log(string.Format("{0:T}", DateTime.Now) + " " + msg);
            record.Log(msg);
            LogList.Add(msg);
        }
    }

    public static void LogFormat(string content, params object[] args)
    {
        if (Logger.enableLog)
        {
            Log(string.Format(content, args));
        }
    }

    public static void LogError(string msg)
    {
        if (Logger.enableErrorLog)
        {
            Debug.LogError(msg);
            record.LogError(msg);
            LogList.Add(msg);
        }
    }
    public static void LogError(string msg, Exception ex)
    {
        if (Logger.enableErrorLog)
        {
            // The inner LogError already adds the combined text, so LogList gets two entries here:
            // the combined text, then the bare message.
            LogError(msg + "\n错误类型：" + ex.Message + "\n详细信息：\n" + ex.StackTrace);
            LogList.Add(msg);
        }
    }

    public static void LogErrorFormat(string content, params object[] args)
    {
        if (Logger.enableErrorLog)
        {
            LogError(string.Format(content, args));
        }
    }

    public static void LogWarn(string msg)
    {
        if (Logger.enableWarnLog)
        {
            Debug.LogWarning(msg);
            record.LogWarn(msg);
            LogList.Add(msg);
        }
    }

    public static void LogWarnFormat(string content, params object[] args)
    {
        if (Logger.enableWarnLog)
        {
            LogWarn(string.Format(content, args));
        }
    }
}

public interface IRecord
{
    void Log(string msg);
    void LogError(string msg);
    void LogWarn(string msg);
}
