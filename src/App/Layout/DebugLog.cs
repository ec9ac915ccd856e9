/*
 * Wraps UnityEngine.Debug so every message is prefixed with the current frame number and game
 * time. Most public methods are aliases that funnel into a few core calls: the Log, Info and
 * Config family ends in LogMessage, the error family in LogErrorMessage, and Warning in
 * Debug.LogWarning. All of these pass through Format, which calls string.Format only when
 * arguments are given. The Assert methods and LogDebugFormatted log only in debug builds.
 */
using System.Diagnostics;
using System.Text;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace App.Layout
{
    public static class DebugLog
    {
        private static string AppendFrameInfo(string l)
        {
            // Builds the prefix in front of the message; for example, frame 120 at time 2.5 with
            // message "ready" gives "frame= 120, time = 2.5, ready".
            return (new StringBuilder()).Append("frame= ").Append(Time.frameCount)
                .Append(", time = ").Append(Time.time).Append(", ").Append(l).ToString();
        }

        public static void LogMessage(object l)
        {
            // A null argument throws NullReferenceException at the ToString call, before anything
            // is logged.
            Debug.Log(AppendFrameInfo(l.ToString()));
        }
        
        public static void LogErrorMessage(object l)
        {
            Debug.LogError(AppendFrameInfo(l.ToString()));
        }

        public static void LogFormatted(string l, params object[] args)
        {
            // Unlike Log, this always runs string.Format, so a message holding a lone brace throws
            // FormatException even when no arguments are passed.
            string o = string.Format(l, args);
            Debug.Log(AppendFrameInfo(o));
        }

        /// <summary>
        /// 输出一个Log到控制台，在Editor下显示
        /// </summary>
        [Conditional("UNITY_EDITOR")]
        public static void LogDebugFormatted(string l, params object[] args)
        {
            // Two gates apply: the Conditional attribute removes calls compiled without
            // UNITY_EDITOR, and this runtime check also requires a development build.
            if (Debug.isDebugBuild)
            {
                string o = string.Format(l, args);
                Debug.Log(AppendFrameInfo(o));
            }
        }

        public static void LogErrorFormatted(string l, params object[] args)
        {
            string o = string.Format(l, args);
            Debug.LogError(AppendFrameInfo(o));
        }

        public static void AssertCondition(bool l)
        {
            // Outside debug builds a false condition is ignored; inside them it logs a fixed
            // message that gives no detail of what failed.
            if (Debug.isDebugBuild && !l)
            {
                Debug.LogError(AppendFrameInfo("An error occurred"));
            }
        }

        public static void AssertConditionFormatted(bool l, string o, params object[] args)
        {
            if (Debug.isDebugBuild && !l)
            {
                string s = string.Format(o, args);
                Debug.LogError(AppendFrameInfo(s));
            }
        }

        /// <summary>
        /// Formats only when there are arguments, so a message without any may hold braces.
        /// </summary>
        private static string Format(string l, object[] args)
        {
            return (args == null || args.Length == 0) ? l : string.Format(l, args);
        }

        public static void Log(string l, params object[] args)
        {
            LogMessage(Format(l, args));
        }

        /// <summary>
        /// A false condition skips both formatting and logging, though the caller has already
        /// evaluated the arguments.
        /// </summary>
        public static void Log(bool condition, string l, params object[] args)
        {
            if (condition)
            {
                Log(l, args);
            }
        }

        public static void LogFormat(string l, params object[] args)
        {
            Log(l, args);
        }

        public static void Info(string l, params object[] args)
        {
            Log(l, args);
        }

        public static void Config(string l, params object[] args)
        {
            Log(l, args);
        }

        public static void Warning(string l, params object[] args)
        {
            // Warnings bypass LogMessage and go to Debug.LogWarning, but they still get the frame
            // prefix and the brace-tolerant Format.
            UnityEngine.Debug.LogWarning(AppendFrameInfo(Format(l, args)));
        }

        public static void LogWarning(string l, params object[] args)
        {
            Warning(l, args);
        }

        public static void LogError(object l)
        {
            LogErrorMessage(l);
        }

        public static void LogError(string l, params object[] args)
        {
            LogErrorMessage(Format(l, args));
        }

        public static void Error(string l, params object[] args)
        {
            LogError(l, args);
        }

        public static void LogErrorFormat(string l, params object[] args)
        {
            LogError(l, args);
        }

        public static void ErrorFormat(string l, params object[] args)
        {
            LogError(l, args);
        }

        public static void Assert(bool l)
        {
            AssertCondition(l);
        }

        public static void Assert(bool l, string o, params object[] args)
        {
            AssertConditionFormatted(l, o, args);
        }
    }
}
