/*
 * Runs the cabarc tool as a child process to unpack a .cab file into a folder, or to pack a
 * folder's files into a new cab. Both paths build an argument string that quotes the cab path and
 * passes the folder's short form from Win32Tools.GetShortPathName. That string then goes to
 * ProcessRunner.RunProcess.
 */
using System;
using System.IO;
using System.Text;
using System.Xml.Schema;
using ProcessThreads;
using RollingLog;

namespace Utilities.BRIVOVO
{
    public static class CabUtilities
    {
        public static void ExtractCab(string strFileURI, string strDestinationFolder)
        {
            // Input is checked before any process starts. A missing file or a non-.cab extension
            // throws ArgumentException. The extension test lowers case, so ".CAB" passes.
            if (!File.Exists(strFileURI))
            {
                throw new ArgumentException("File Not Found: " + strFileURI);
            }

            FileInfo info = new FileInfo(strFileURI);

            var strExtension = info.Extension;
            if (!strExtension.ToLower().Equals(".cab"))
            {
                throw new ArgumentException("File (" + strFileURI + ") has incorrect extension, expecting '.cab'");
            }

            string strArguments = ExtractArguments(strFileURI, strDestinationFolder);

            ProcessRunner runner = new ProcessRunner();
            string strStdOut = "";
            string strStdErr = "";
            int exitCode = 0;
            runner.RunProcess(CabCommand, strArguments, 0, ref strStdOut, ref strStdErr, ref exitCode);

            // A non-zero exit code only writes stderr to the trace log. The method still returns
            // normally, so callers can't tell failure from success by an exception.
            if (exitCode != 0)
            {
                RollingTrace.TraceError("Cab extraction failed with error: \n" + strStdErr);
            }
        }

        public static void ExtractCab(string strFileURI, TemporaryDirectory tempDir)
        {
            ExtractCab(strFileURI, tempDir.TempDirectoryString);
        }

        public static void CreateCab(string strTargetURI, TemporaryDirectory tempDir)
        {
            string strArguments = CreateArguments(strTargetURI, tempDir.TempDirectoryString);

            ProcessRunner runner = new ProcessRunner();
            string strStdOut = "";
            string strStdErr = "";
            int exitCode = 0;
            // Unlike extraction, the exit code and output are collected here but not examined.
            runner.RunProcess(CabCommand, strArguments, 0, ref strStdOut, ref strStdErr, ref exitCode);
        }

        #region private

        private static string CabCommand
        {
            get
            {
                // A relative path, so it resolves against wherever the process runner starts it
                // from.
                return "BRIVOVO\\CabUtilities\\cabarc";
            }
        }

        private static string CreateArguments(string strTargetURI, string strTempDir)
        {
            StringBuilder shortpath = new StringBuilder(255);
            Win32Tools.GetShortPathName(strTempDir, shortpath, shortpath.Capacity);
            // For example, target "C:\out\x.cab" and folder short form S give: n "C:\out\x.cab"
            // S\*.*, packing every file directly in the folder.
            string[] strArguments = { "n \"", strTargetURI, "\" ", shortpath.ToString(), "\\*.*" };
            return string.Join("", strArguments);
        }

        private static string ExtractArguments(string strFileURI, string strTempDir)
        {
            StringBuilder shortpath = new StringBuilder(255);
            Win32Tools.GetShortPathName(strTempDir, shortpath, shortpath.Capacity);
            // For example, file "C:\in\x.cab" and folder short form S give: -o -p x "C:\in\x.cab"
            // S\, with a trailing separator marking S as the destination folder.
            string[] strArguments = { "-o -p x \"", strFileURI, "\" ", shortpath.ToString(), Path.DirectorySeparatorChar.ToString() };
            return string.Join("", strArguments);
        }

        #endregion
    }
}
