/*
 * Static file-system helpers: launching a file through a new process, creating a directory if it
 * is absent, reading the current directory, and joining two path parts with a single forward
 * slash.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace App.Layout
{
    public static class PathHelper
    {
        private static readonly char Separator = '/';
        private static readonly char[] Separators = new char[]{ Separator };
        public static void OpenFile(string path)
        {
            Process p = new Process()
            {
                StartInfo = {
                    FileName = path
                }
            };
            p.Start();
        }

        public static void EnsureDirectory(string path)
        {
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }

        }

        public static string GetWorkingDirectory()
        {
            return Directory.GetCurrentDirectory();
        }

        /// <summary>
        /// A null or empty part returns the other one unchanged; otherwise all trailing slashes of
        /// first and all leading slashes of second are trimmed, so "a//" and "/b" give "a/b".
        /// </summary>
        public static string CombinePath(string first, string second)
        {
            if (string.IsNullOrEmpty(first))
            {
                return second;
            }
            if (string.IsNullOrEmpty(second))
            {
                return first;
            }
            return first.TrimEnd(Separators) + Separator + second.TrimStart(Separators);
        }
    }

}
