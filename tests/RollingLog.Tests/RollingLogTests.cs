/*
 * Exercises the RollingLog library. The rolling XML listener must move a full log to an _arc file
 * on the next write and start a fresh log. RollingTrace must prefix messages with the calling
 * method and drop those below its switch level. Each test instance works in its own temporary
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using RollingLog;
using Xunit;

namespace RollingLog.Tests
{
    public class RollingLogTests : IDisposable
    {
        private readonly string _dir = Path.Combine(Path.GetTempPath(), "RollingLogTests_" + Guid.NewGuid().ToString("N"));

        public RollingLogTests()
        {
            Directory.CreateDirectory(_dir);
        }

        public void Dispose()
        {
            Directory.Delete(_dir, true);
        }

        [Fact]
        public void Listener_PastMaxSize_ArchivesToArcFileAndStartsNewLog()
        {
            string log = Path.Combine(_dir, "App_Server.svclog");
            // The archive name is the log name with "_arc" inserted before the extension.
            string arc = Path.Combine(_dir, "App_Server_arc.svclog");
            var listener = new AltXmlWriterTraceListener(log, "XMLListener_Test");
            listener.SetMaxLogFileSize(1); // 1 KB

            // The size is checked before each write, and the listener is flushed after each write.
            // The loop therefore stops right after the first write that pushes the file past 1024
            // bytes.
            for (int i = 0; !File.Exists(log) || new FileInfo(log).Length <= 1024; i++)
            {
                listener.TraceEvent(null, "src", TraceEventType.Error, i, "first file entry " + i);
                listener.Flush();
            }
            // Crossing the limit alone does not roll the file; the archive appears only at the
            // next write.
            Assert.False(File.Exists(arc));

            listener.TraceEvent(null, "src", TraceEventType.Error, 99, "second file entry");
            listener.Flush();
            listener.Close();

            Assert.True(File.Exists(arc));
            // Entry 0 in the archive shows the whole first file was moved, not trimmed.
            Assert.Contains("first file entry 0", File.ReadAllText(arc));
            string live = File.ReadAllText(log);
            Assert.Contains("second file entry", live);
            Assert.DoesNotContain("first file entry", live);
        }

        [Fact]
        public void TraceError_NamesTheCallingMethod_AndSwitchGatesLowerLevels()
        {
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            TraceLevel oldLevel = RollingTrace.DebugSwitch.Level;
            // Warning lets errors through and filters out information messages. The old level is
            // restored in finally because the switch is static.
            RollingTrace.DebugSwitch.Level = TraceLevel.Warning;
            try
            {
                RollingTrace.TraceError("disk full");
                RollingTrace.TraceInformation("routine step");
                Trace.Flush();
            }
            finally
            {
                RollingTrace.DebugSwitch.Level = oldLevel;
                Trace.Listeners.Remove(listener);
            }

            string text = output.ToString();
            // The message is prefixed with the calling class and method, followed by a colon.
            Assert.Contains("RollingLogTests.TraceError_NamesTheCallingMethod_AndSwitchGatesLowerLevels: disk full", text);
            Assert.DoesNotContain("routine step", text);
        }
    }
}
