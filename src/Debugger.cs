using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The game's log. Text is formatted only when arguments are given, so a message with braces and
/// no arguments is written as it is.
/// </summary>
public static class Debugger
{
    private const string m_logFileName = "game.log";

    private static string Format(string format, object[] args)
    {
        if (args == null || args.Length == 0)
        {
            return format;
        }
        return string.Format(format, args);
    }

    public static void Log(string format, params object[] args)
    {
        Debug.Log(Format(format, args));
    }

    public static void LogDebug(string format, params object[] args)
    {
        Debug.Log(Format(format, args));
    }

    public static void LogWarning(string format, params object[] args)
    {
        Debug.LogWarning(Format(format, args));
    }

    public static void LogError(string format, params object[] args)
    {
        Debug.LogError(Format(format, args));
    }

    /// <summary>
    /// Handed to the crash reporter: keeps every warning, error and exception it is told of in the
    /// log file under persistentDataPath, without logging through Debug again.
    /// </summary>
    public static void LogCallBack(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Log)
        {
            return;
        }
        string line = string.Format("{0:yyyy-MM-dd HH:mm:ss} [{1}] {2}{3}{4}{3}", DateTime.Now, type, condition, Environment.NewLine, stackTrace);
        lock (m_logFileName)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(Path.Combine(Application.persistentDataPath, m_logFileName), line);
        }
    }
}
