using System;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Configuration;
using System.Globalization;

namespace RollingLog
{
    /// <summary>
    /// RollingTrace class to log traces into Server and Client seperately.
    /// During Managment Console Service All Trace needs to be logged Seperately, And This is FOr that case.
    /// Use Trace Class To Trace..
    /// </summary>
    public static class RollingTrace
    {
        public static TraceSwitch DebugSwitch = new TraceSwitch("DebugSwitch", "main switch");
        public static bool IsArchieveLogFileAccessible = true;
        public static bool IsClientMode = false;
        private static AltXmlWriterTraceListener rmListener = null;
        /// <summary>
        /// To Add The Trace Listener in Both Client And Server Mode .
        /// </summary>
        /// <param name="bIsClientMode"></param>
        public static void SetTraceListener(bool bIsClientMode)
        {
            const string strServerFileName = "TorritixRepositoryManager_Server.svclog";
            const string strClientFileName = "TorritixRepositoryManager_Client.svclog";
            // Set before the log root check, so the mode is recorded even when no listener gets
            // added.
            IsClientMode = bIsClientMode;
            string rmLogRoot = GetLogRoot();
            // With no usable log folder, no listener is added and traces go only to the listeners
            // already configured.
            if (rmLogRoot == string.Empty) return;
            if (bIsClientMode == false)
            {
                rmListener = new AltXmlWriterTraceListener(Path.Combine(rmLogRoot, strServerFileName), "XMLListener_Server");
            }
            else
            {
                rmListener = new AltXmlWriterTraceListener(Path.Combine(rmLogRoot, strClientFileName), "XMLListener_Client");
            }
            // Default limit in kilobytes (10 MB) used when MaxLogFileSize is missing, empty or not
            // a whole number.
            long iFileSize = 10240;
            NameValueCollection appSettings = ConfigurationManager.AppSettings;
            if ((appSettings["MaxLogFileSize"] != null) && !string.IsNullOrEmpty(appSettings["MaxLogFileSize"]))
            {
                long tempVal = 0;
                string val = appSettings["MaxLogFileSize"];
                // Parsed with the invariant culture so the setting reads the same on every machine
                // locale.
                if (long.TryParse(val, out tempVal)) iFileSize = long.Parse(appSettings["MaxLogFileSize"], NumberFormatInfo.InvariantInfo);
            }
            rmListener.SetMaxLogFileSize(iFileSize); // Set the Maxsize of log file.
            // Appended to the shared Trace listeners; calling this again adds a second listener,
            // while rmListener keeps only the latest.
            Trace.Listeners.Add(rmListener); // Add the RM Listener
        }

        /// <summary>
        /// To Close the Listener.
        /// </summary>
        public static void CloseLog()
        {
            Trace.Close ();
            // Closed explicitly as well, since this listener is the one opened by
            // SetTraceListener.
            if (rmListener != null) rmListener.Close();
            // Clearing afterwards keeps later Trace calls from writing to the closed listener.
            Trace.Listeners.Clear ();
        }

        /// <summary>
        /// Get the Log Root path.
        /// </summary>
        /// <returns></returns>
        private static string GetLogRoot()
        {
              // Returns the log folder under the user's local application data. When that folder
              // is missing or the subfolder cannot be created, it falls back to a path relative to
              // the current working directory. An empty string means neither could be created.
              DirectoryInfo dInfo = new DirectoryInfo ( Environment.GetFolderPath ( Environment.SpecialFolder.LocalApplicationData ) );
                if ( dInfo.Exists )
                {
                    if ( !Directory.Exists ( Path.Combine ( dInfo.FullName, "RepositoryManager\\Log" ) ) )
                    {
                        try
                        {
                            Directory.CreateDirectory ( Path.Combine ( dInfo.FullName, "RepositoryManager\\Log" ) );
                            return Path.Combine ( dInfo.FullName, "RepositoryManager\\Log" );
                        }
                        catch ( Exception )
                        {
                            try
                            {
                                // A relative path, so where it lands depends on the process's
                                // current directory at startup.
                                Directory.CreateDirectory ( "RepositoryManager\\Log" );
                                return "RepositoryManager\\Log";
                            }
                            catch ( Exception )
                            {
                                return string.Empty;
                            }
                        }
                    }
                    else
                    {
                        return Path.Combine ( dInfo.FullName, "RepositoryManager\\Log" );
                    }
                }
                else
                {
                    try
                    {
                        Directory.CreateDirectory ( "RepositoryManager\\Log" );
                        return "RepositoryManager\\Log";
                    }
                    catch ( Exception )
                    {
                        return string.Empty;
                    }
                }
        }

        /// <summary>
        /// To Call Trace Flush.
        /// </summary>
        public static void Flush ( )
        {
            Trace.Flush ( );
        }
        #region <<Public Utility Methods>>
        /// <summary>
        /// To Log Error type of Traces in Log.
        /// </summary>
        /// <param name="message"></param>
        public static void TraceError(string message)
        {
            // Each level is gated by DebugSwitch, whose level comes from the "DebugSwitch" entry
            // in configuration.
            if (DebugSwitch.TraceError == true)
                Trace.TraceError("{0}: {1}", GetCallingMethod(), message);
        }
        /// <summary>
        /// To Log Warning type of Traces in Log.
        /// </summary>
        /// <param name="message"></param>
        public static void TraceWarning(string message)
        {
            if (DebugSwitch.TraceWarning == true)
                Trace.TraceWarning("{0}: {1}", GetCallingMethod(), message);
        }
        /// <summary>
        /// To Log Info type of Traces in Log.
        /// </summary>
        /// <param name="message"></param>
        public static void TraceInformation(string message)
        {
            if (DebugSwitch.TraceInfo == true)
                Trace.TraceInformation("{0}: {1}", GetCallingMethod(), message);
        }
        /// <summary>
        /// To Log Verbose type of Traces in Log.
        /// </summary>
        /// <param name="message"></param>
        public static void TraceVerbose(string message)
        {
            if (DebugSwitch.TraceVerbose == true)
                Trace.TraceInformation(String.Format("{0}: {1}", GetCallingMethod(), message));
        }
        #endregion

        /// <summary>
        /// To Get the Current Method.
        /// </summary>
        /// <returns></returns>
        private static string GetCallingMethod ( )
        {
            // SkipWhile drops this method's own frames. Frame 0 is then the public Trace wrapper
            // and frame 1 its caller. Example: Foo.Bar calling TraceError yields "Foo.Bar".
            StackTrace stackTrace = new StackTrace ( );
            var stackFrames = stackTrace.GetFrames ( )
                                             .SkipWhile ( frame => frame.GetMethod ( ).Name == "GetCallingMethod" )
                                             .ToList ( );
            // A stack too shallow to have a caller gives an empty prefix, not an exception.
            if ( stackFrames.Count ( ) < 2 )
            {
                return string.Empty;
            }
            else
            {
                string className = stackFrames [ 1 ].GetMethod ( ).ReflectedType.Name;
                string methodName = stackFrames [ 1 ].GetMethod ( ).Name;
                return String.Format ( "{0}.{1}", className, methodName );
            }
        }
    }
}
