using System;
using Interfaces.Applications;
using System.IO;
using Interfaces.Applications.Objects;
using Utilities;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    /// <summary>
    /// This class sets the feed output file. Once thats done all the subsequent RepositoryController.EmitToScreen calls will go
    /// into the logfile. This is used when you want to call the Controller Without it's GUI.
    /// </summary>
    sealed class SetLogOutputFilePath : ICommand
    {
        private readonly System.IO.TextWriter m_twLogWriter;

        /// <summary>
        /// Creates an instance of the SetLogOutputFilePath class.
        /// </summary>
        /// <param name="twLogWriter">TextWriter for logging operations</param>
        public SetLogOutputFilePath(TextWriter twLogWriter)
        {
            if(twLogWriter == null)
            {
                throw new ArgumentNullException("twLogWriter");
            }

            m_twLogWriter = twLogWriter;
        }

        /// <summary>
        /// Executes the Command And returns a Status object saying how it went
        /// </summary>
        /// <returns></returns>
        public IStatus Execute()
        {
            // Console output is turned off first so that log lines go only to the given writer.
            Logger.WriteToConsole = false;
            // The logger uses the writer from here on; this command never closes or disposes it.
            Logger.SetLogOutput(m_twLogWriter);
            return new CommandStatus(eStatus.Ok);
        }
    }
}
