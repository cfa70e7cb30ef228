/*
 * Wraps Unity's logging so that each call adds a "[Log] " or "[Error] " prefix. Every method is
 * marked Conditional on DEBUG_FLAG, so calls and their argument expressions are dropped wherever
 * the calling code lacks that symbol. The Format variants pass the prefixed string to Unity's
 * formatter, so placeholders like {0} in Message still line up with Args, because the prefix adds
 * no braces.
 */
using System;
using System.Diagnostics;

using UnityEngine;
using Debug = UnityEngine.Debug;

/// <summary>
/// Dbg is short for Debug and is used to debug when DEBUG_FLAG is defined
/// </summary>
public static class Dbg
{
    public static bool IsDebug = false;
    

    [Conditional("DEBUG_FLAG")]
    public static void CheckNull<T>(T Value, string Message)
    {
        if(typeof(T) == typeof(string))
        {
            if(string.IsNullOrEmpty(Value as string))
            {

            }
        }
        else
        {
            if(Value != null && Value.Equals(null))
            {

            }
        }
    }

    /// <summary>
    /// Unity is given the Context object so that the log entry can point at that object in the
    /// editor.
    /// </summary>
    [Conditional("DEBUG_FLAG")]
    public static void LogFormat(UnityEngine.Object Context, string Message, params object[] Args)
    {
        Debug.LogFormat(Context, "[Log] " + Message, Args);
    }

    [Conditional("DEBUG_FLAG")]
    public static void LogFormat(string Message, params object[] Args)
    {
        Debug.LogFormat("[Log] " + Message, Args);
    }

    /// <summary>
    /// Writes a debug log if DEBUG_FLAG is defined
    /// </summary>
    [Conditional("DEBUG_FLAG")]
    public static void Log(System.Object Message)
    {
        Debug.Log("[Log] " + Message);
    }

    [Conditional("DEBUG_FLAG")]
    public static void Error(System.Object Message)
    {
        Debug.LogError("[Error] " + Message);
    }

    [Conditional("DEBUG_FLAG")]
    public static void ErrorFormat(string Message, params object[] Args)
    {
        Debug.LogErrorFormat("[Error] " + Message, Args);
    }

    [Conditional("DEBUG_FLAG")]
    public static void ErrorFormat(UnityEngine.Object Context, string Message, params object[] Args)
    {
        Debug.LogErrorFormat(Context, "[Error] " + Message, Args);
    }


}
