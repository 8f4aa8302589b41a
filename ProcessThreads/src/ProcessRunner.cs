using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

namespace ProcessThreads
{
    /// <summary>
    /// Runs an outside tool to its end and hands back what it wrote and its exit code.
    /// </summary>
    public class ProcessRunner
    {
        /// <summary>
        /// Runs strProgram with strArguments without a window. A timeout of 0 waits until the
        /// tool ends; otherwise the tool is killed after that many seconds. Throws when the
        /// program cannot be started.
        /// </summary>
        public void RunProcess(string strProgram, string strArguments, short timeout, ref string strStdOut, ref string strStdErr, ref int exitCode)
        {
            ProcessStartInfo info = new ProcessStartInfo(strProgram.Replace('\\', Path.DirectorySeparatorChar), strArguments);
            info.UseShellExecute = false;
            info.CreateNoWindow = true;
            info.RedirectStandardOutput = true;
            info.RedirectStandardError = true;

            using (Process process = Process.Start(info))
            {
                // Both pipes are read at once so neither can fill up and stall the tool.
                Task<string> stdOut = process.StandardOutput.ReadToEndAsync();
                Task<string> stdErr = process.StandardError.ReadToEndAsync();
                if (!process.WaitForExit(timeout > 0 ? timeout * 1000 : -1))
                {
                    process.Kill();
                    process.WaitForExit();
                }
                strStdOut = stdOut.Result;
                strStdErr = stdErr.Result;
                exitCode = process.ExitCode;
            }
        }
    }
}
