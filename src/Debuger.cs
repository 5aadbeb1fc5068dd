/*
 * Sends every message to the Unity console at its level, then to two optional outputs: the NGUI
 * on-screen debug log when IsScreen is set, and a line appended to log.txt under
 * persistentDataPath when IsLogFile is set. Each file line carries the local time, the type tag
 * and the message.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// 调试输出: 控制台, 屏幕(IsScreen), 日志文件(IsLogFile)
/// </summary>
public static class Debuger
{
    public static bool IsScreen = false;
    public static bool IsLogFile = false;

    public static void Log(object message)
    {
        Debug.Log(message);
        output("Log", message);
    }

    public static void LogWarning(object message)
    {
        Debug.LogWarning(message);
        output("Warning", message);
    }

    public static void LogError(object message)
    {
        Debug.LogError(message);
        output("Error", message);
    }

    private static void output(string type, object message)
    {
        if (IsScreen)
        {
            NGUIDebug.Log(new object[] { message });
        }
        if (IsLogFile)
        {
            try
            {
                File.AppendAllText(Path.Combine(Application.persistentDataPath, "log.txt"),
                    string.Format("[{0}][{1}] {2}{3}", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), type, message, Environment.NewLine));
            }
            catch (Exception)
            {
                // A failed write switches file logging off for the rest of the session instead of
                // failing again on every message.
                IsLogFile = false;
            }
        }
    }
}
