using System;
using System.Runtime.InteropServices;
using System.Text;

namespace ProcessThreads
{
    /// <summary>
    /// Windows calls the tools' command lines need.
    /// </summary>
    public static class Win32Tools
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, EntryPoint = "GetShortPathName")]
        private static extern uint NativeGetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer);

        /// <summary>
        /// Writes the short 8.3 form of lpszLongPath into lpszShortPath and returns its length.
        /// Hosts without short names give the path unchanged.
        /// </summary>
        public static uint GetShortPathName(string lpszLongPath, StringBuilder lpszShortPath, int cchBuffer)
        {
            if (Environment.OSVersion.Platform != PlatformID.Win32NT)
            {
                lpszShortPath.Clear().Append(lpszLongPath);
                return (uint)lpszLongPath.Length;
            }
            return NativeGetShortPathName(lpszLongPath, lpszShortPath, cchBuffer);
        }
    }
}
