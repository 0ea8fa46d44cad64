/*
 * Static logging entry points that take a message and optional format arguments and discard both,
 * so calling them has no effect.
 */
using UnityEngine;

public static class Debugger {
    public static void Log(string str) {

    }

    public static void Log(string str, params object[] args)
    {

    }

    public static void LogWarning(string str, params object[] args)
    {

    }

    public static void LogError(string str, params object[] args)
    {

    }
}
