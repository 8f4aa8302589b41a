/*
 * Wraps calls on ICommand and IAdvancedCommand objects so that callers get an IStatus back instead
 * of an exception, and formats byte counts for display. Each status wrapper starts with an Error
 * status that carries the null-command message. It replaces that status with the command's own
 * result when the command is not null. If the call throws, it replaces it with an Error status
 * whose text is the execution message, or the exception's message when that is null or empty. Only
 * the plain ICommand overload writes failures to RollingTrace, and the report wrapper throws
 * instead of returning a status.
 */
using System;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using System.Collections;
using System.Collections.Generic;
using RollingLog;

namespace RepositoryController
{
    internal static class CommandUtilities
    {
        #region " Command Utilities"

        // Generic command routine, returns status object 
        public static IStatus RunCommand(ICommand icomCommand, string strNullCommandMessage, string strExecutionErrorMessage)
        {
            // This preset is the result whenever the command is null, because nothing else assigns
            // it; the caller then gets an Error status with strNullCommandMessage.
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                if (icomCommand != null)
                    statusResult = icomCommand.Execute();
            }
            catch (Exception ex)
            {
                // An empty caller message falls back to the exception text, so the returned status
                // carries the most specific message available.
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;

                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);

                // The chosen message and the stack trace go to the trace as two separate entries,
                // and the stack trace is not part of the returned status.
                RollingTrace.TraceError("Exception running command: " + strExecutionErrorMessage);
                RollingTrace.TraceError("Stack trace: " + ex.StackTrace);
            }

            return statusResult;
        }

        // Runs an advanced command, returns status object
        public static IStatus RunCommand(
            IAdvancedCommand advancedCommand,
            string strNullCommandMessage,
            string strExecutionErrorMessage)
        {
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                // Execute is reached through a cast to ICommand. If the object does not implement
                // ICommand, the InvalidCastException is caught below and reported like any other
                // failure.
                if (advancedCommand != null)
                    statusResult = ((ICommand)advancedCommand).Execute();
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;

                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);
            }

            return statusResult;
        }

        public static IStatus AltActionCommand(
            IAdvancedCommand advancedCommand,
            string strNullCommandMessage,
            string strExecutionErrorMessage)
        {
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                if (advancedCommand != null)
                    statusResult = advancedCommand.AlternateAction();
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;

                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);
            }

            return statusResult;
        }

        // Undo any actions taken by the command
        public static IStatus UndoCommand(
            IAdvancedCommand advancedCommand,
            string strNullCommandMessage,
            string strExecutionErrorMessage)
        {
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                if (advancedCommand != null)
                    statusResult = advancedCommand.Undo();
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;
    
                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);
            }

            return statusResult;
        }

        // Tries to cancel the specified advanced command
        public static IStatus CancelCommand(
            IAdvancedCommand advancedCommand, 
            string strNullCommandMessage,
            string strExecutionErrorMessage)
        {
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                if (advancedCommand != null)
                    statusResult = advancedCommand.Cancel();
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;

                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);
            }

            return statusResult;
        }

        // Gets the progress object for the command
        public static IStatus GetProgressCommand(
            IAdvancedCommand advancedCommand,
            string strNullCommandMessage,
            string strExecutionErrorMessage)
        {
            IStatus statusResult = new CommandStatus(eStatus.Error, strNullCommandMessage);

            try
            {
                // The progress status is returned directly from inside the try, so an exception
                // thrown by GetProgress still lands in the catch below.
                if (advancedCommand != null)
                    return advancedCommand.GetProgress();
            }
            catch (Exception ex)
            {
                if (String.IsNullOrEmpty(strExecutionErrorMessage)) strExecutionErrorMessage = ex.Message;

                statusResult = new CommandStatus(eStatus.Error, strExecutionErrorMessage);
            }

            return statusResult;
        }

        /// <summary>
        /// Unlike the status wrappers, a null command yields an empty SimpleReport rather than an
        /// error. Any exception from GetReport is replaced by an ApplicationException with a fixed
        /// message, so the caller sees only that message.
        /// </summary>
        public static IReport GetReportCommand(
            IAdvancedCommand advancedCommand)
        {
            IReport reportResult = new SimpleReport();

            try
            {
                if (advancedCommand != null)
                    reportResult = advancedCommand.GetReport();
            }
            catch (Exception)
            {
                throw new ApplicationException("Error creating report");
            }

            return reportResult;
        }
    

  // Converts bytes to a discrete size- Bytes, KB, MB, or GB
        public static String ConvertBytesToFileSize(long source)
        {
            // Thresholds are checked from largest to smallest, so each value gets the largest unit
            // it reaches. For example, 1536 is below 1024^2 but at least 1024, which gives
            // 1536/1024 = 1.5, printed as "1.50 KB".
            double dblSource = System.Convert.ToDouble(source);
    
  if (dblSource >= Math.Pow(1024, 3))
            {
                double dblCopySize = Math.Round(dblSource/Math.Pow(1024, 3), 2);
                return dblCopySize.ToString("F2") + " GB";
            }
            if (dblSource >= Math.Pow(1024, 2))
            {
                double dblCopySize = Math.Round(dblSource/Math.Pow(1024, 2), 2);
                return dblCopySize.ToString("F2") + " MB";
            }
            if (dblSource >= 1024)
            {
                double dblCopySize = Math.Round(dblSource/1024, 2);
                return dblCopySize.ToString("F2") + " KB";
            }

            // Values under 1024, including zero and negatives, are printed from the double without
            // formatting; for example, 512 becomes "512 Bytes".
            return dblSource + " Bytes";
        }
        #endregion
    }
}
