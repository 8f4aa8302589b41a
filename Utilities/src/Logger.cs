/*
 * Sends each message to up to three static sinks: an optional TextWriter set by SetLogOutput, the
 * console (on by default), and Trace (off by default).
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Utilities
{
    public static class Logger
    {
        static TextWriter m_textWriter;
        static bool m_bWriteToConsole;
        static bool m_bWriteToTrace;

        /// <summary>
        /// Initial state: no writer, console output on, trace output off.
        /// </summary>
        static Logger()
        {
            m_textWriter = null;
            m_bWriteToConsole = true;
            m_bWriteToTrace = false;
        }

        public static bool WriteToTrace
        {
            get
            {
                return m_bWriteToTrace;
            }
            set
            {
                m_bWriteToTrace = value;
            }
        }


        public static bool WriteToConsole
        {
            get
            {
                return m_bWriteToConsole;
            }
            set
            {
                m_bWriteToConsole = value;
            }
        }


        public static void SetLogOutput(TextWriter textWriter)
        {
            m_textWriter = textWriter;
        }

        public static void WriteLine(string strMessage)
        {
            // write to the textwriter
            try
            {
                if (m_textWriter != null)
                {
                    // Locking on the writer itself keeps lines from concurrent callers whole.
                    // Flushing after each line leaves the output current if the process stops.
                    lock (m_textWriter)
                    {
                        m_textWriter.WriteLine(strMessage);
                        m_textWriter.Flush();
                    }
                }
            }
            catch (ObjectDisposedException)
            {
                // swallow if object has already been disposed.
            }

            // write to the console
            if (WriteToConsole)
            {
                lock((object)WriteToConsole)
                {
                    Console.WriteLine(strMessage);
                }
            }

            if (WriteToTrace)
            {
                lock ((object)WriteToTrace)
                {
                    Trace.WriteLine(strMessage);
                }
            }
        }
    }
}
