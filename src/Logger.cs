/*
 * Writes messages to the game log with a fixed prefix. Every method is marked
 * Conditional("DEBUG"), so calls to these methods are dropped when the calling code is built
 * without the DEBUG symbol.
 */
using System;
using System.Diagnostics;
using Verse;

namespace Music_Manager_Search
{
    public static class Logger
    {
        private const string Prefix = "[Music Manager Search] ";

        [Conditional("DEBUG")]
        public static void Message(string message)
        {
            Log.Message(Prefix + message);
        }

        [Conditional("DEBUG")]
        public static void Warning(string message)
        {
            Log.Warning(Prefix + message);
        }

        [Conditional("DEBUG")]
        public static void Error(string message)
        {
            Log.Error(Prefix + message);
        }

        [Conditional("DEBUG")]
        public static void Exception(Exception exception, string? context = null)
        {
            // A null exception logs nothing. A context that is null or whitespace is left out, so
            // no empty label with a colon appears.
            if (exception == null)
            {
                return;
            }

            Log.Error(string.IsNullOrWhiteSpace(context)
                ? Prefix + exception
                : Prefix + context + ": " + exception);
        }
    }
}
