/*
 * Keeps a trace listener's XML log file under a size limit by rolling it over before each write.
 * Every tracing and writing override first asks IsMaxSizeReached, which reads the current file's
 * length from disk. If that length exceeds maxSize, it calls StartNewLogFile before handing the
 * call to the base listener. StartNewLogFile copies the file to a single "_arc" archive beside it,
 * then deletes and recreates the log and swaps in a new Writer. The shared
 * RollingTrace.IsArchieveLogFileAccessible flag gates both steps, so once it is cleared, rollovers
 * stop until something sets it back to true.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace RollingLog
{
    /// <summary>
    /// To Get the LogFile name as Individual Application Name, and it Should be as Like Its Application Trace XML.
    /// </summary>
    public sealed class AltXmlWriterTraceListener : XmlWriterTraceListener
    {
        //File AutoRollover - Start
        const long ONEKILOBYTE = 1024;
        /// <summary>
        /// Limit in bytes (1 MB), used until SetMaxLogFileSize receives a positive size.
        /// </summary>
        const long DEFAULTMAXSIZE = 1048576;
        /// <summary>
        /// Kept so a rollover can derive the archive name from it and recreate the log at the same
        /// path.
        /// </summary>
        string baseFileName = string.Empty;
        long maxSize = DEFAULTMAXSIZE;

        public AltXmlWriterTraceListener(string filename, string listenerName) : base(filename)
        {
            baseFileName = filename;
            Name = listenerName;
        }

        /// <summary>
        /// Lets a configuration entry for this listener carry a maxSize attribute without it being
        /// rejected as unknown.
        /// </summary>
        protected override string[] GetSupportedAttributes()
        {
            return new string[] { "maxSize" };
        }

        public override void Fail(string message)
        {
            // Each override below repeats this check before delegating. A file therefore rolls
            // over only on the write after the one that took it past the limit, and that earlier
            // entry goes into the archive.
            if (IsMaxSizeReached) StartNewLogFile();
            base.Fail(message);
        }
        /// <summary>
        /// To Set the Maxsize of the Individual log File.
        /// </summary>
        /// <param name="iLogFileSize"></param>
        public void SetMaxLogFileSize(long iLogFileSize)
        {
            // The size is given in kilobytes: 10240 becomes 10240 * 1024 = 10485760 bytes. Zero or
            // a negative value leaves the current limit unchanged.
            if (iLogFileSize > 0) maxSize = (iLogFileSize * ONEKILOBYTE);
        }

        public override void Fail ( string message, string detailMessage )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.Fail ( message, detailMessage );
        }
        public override void TraceTransfer ( TraceEventCache eventCache, string source, int id, string message, Guid relatedActivityId )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceTransfer ( eventCache, source, id, message, relatedActivityId );
        }

        public override void Write ( object o )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.Write ( o );
        }

        public override void Write ( object o, string category )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.Write ( o, category );
        }
        public override void Write ( string message )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.Write ( message );
        }
        public override void Write ( string message, string category )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.Write ( message, category );
        }

        protected override void WriteIndent ( )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.WriteIndent ( );
        }

        public override void WriteLine ( object o )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.WriteLine ( o );
        }

        public override void WriteLine ( object o, string category )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.WriteLine ( o, category );
        }
        public override void WriteLine ( string message )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.WriteLine ( message );
        }
        public override void TraceData ( TraceEventCache eventCache, string source, TraceEventType eventType, int id, object data )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceData ( eventCache, source, eventType, id, data );
        }

        public override void TraceData ( TraceEventCache eventCache, string source, TraceEventType eventType, int id, params object[] data )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceData ( eventCache, source, eventType, id, data );
        }
        public override void TraceEvent ( TraceEventCache eventCache, string source, TraceEventType eventType, int id )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceEvent ( eventCache, source, eventType, id );
        }

        public override void TraceEvent ( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string format, params object[] args )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceEvent ( eventCache, source, eventType, id, format, args );
        }
        public override void TraceEvent ( TraceEventCache eventCache, string source, TraceEventType eventType, int id, string message )
        {
            if ( IsMaxSizeReached ) StartNewLogFile ( );
            base.TraceEvent ( eventCache, source, eventType, id, message );
        }
        private void StartNewLogFile ( )
        {
            // Assumes the writer is a StreamWriter over a FileStream; any other writer makes these
            // casts throw InvalidCastException.
            StreamWriter sw = (StreamWriter)Writer;
            FileStream fileStream = (FileStream)sw.BaseStream;
            // Flushing first pushes buffered entries to disk so the copy below includes them.
            sw.Flush ( );
            if ( baseFileName != null )
            {
                string logDir = Path.GetDirectoryName ( baseFileName );
                // GetDirectoryName returns null for a root path; an empty string keeps
                // Path.Combine usable.
                if ( logDir == null ) logDir = string.Empty;
                // For example, "logs\app.svclog" gives "logs\app_arc.svclog". Only this one
                // archive exists, so each rollover replaces the previous one.
                string archieveFile = Path.Combine ( logDir, Path.GetFileNameWithoutExtension ( baseFileName ) + "_arc" + Path.GetExtension ( baseFileName ) );
                if ( RollingTrace.IsArchieveLogFileAccessible )
                {
                    try
                    {
                        // The old archive is deleted first because File.Copy without overwrite
                        // throws when the target exists.
                        if ( File.Exists ( archieveFile ) ) File.Delete ( archieveFile );
                        File.Copy ( baseFileName, archieveFile );
                    }
                    catch ( Exception exp )
                    {
                        // The flag is cleared before the error is traced. If that trace comes back
                        // through this listener, its rollover check skips the copy and truncation
                        // instead of repeating the failing copy.
                        RollingTrace.IsArchieveLogFileAccessible = false;
                        RollingTrace.TraceError ( string.Format ( "Cannot access archieve log file ({0}).\n{1}", archieveFile, exp.Message ) );
                    }
                }
                // Checked again so the live log is discarded only when its copy succeeded;
                // otherwise the current file is kept and keeps growing.
                if ( RollingTrace.IsArchieveLogFileAccessible )
                {
                    fileStream.Close ( );
                    if ( File.Exists ( baseFileName ) ) File.Delete ( baseFileName );
                    // FileMode.Create starts the new log empty, and later entries from the base
                    // listener go to this new writer.
                    Writer = new StreamWriter ( new FileStream ( baseFileName, FileMode.Create ) );
                }
            }
        }
        private bool IsMaxSizeReached
        {
            get
            {
                StreamWriter sw = (StreamWriter)Writer;
                FileStream fileStream = (FileStream)sw.BaseStream;
                string fileName = fileStream.Name;
                FileInfo fileInfo = new FileInfo ( fileName );
                // Length comes from the file on disk, so unflushed entries are not counted. The
                // comparison is strict, so a file exactly at maxSize does not roll over.
                return fileInfo.Length > maxSize;
            }
        }
        //File AutoRollover - End
    }
}
