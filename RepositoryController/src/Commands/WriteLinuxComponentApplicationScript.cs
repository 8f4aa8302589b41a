/*
 * Linux variant of the component application script writer. It fills in the script-writing steps
 * of WriteComponentApplicationScript and forwards each one to the matching Linux method of the
 * inherited importExportReceiver. The log path given at construction is the only state it adds; it
 * is passed to the writing and tear-down steps and is also returned as the log file name.
 */
namespace RepositoryController.Commands
{
    using System.Collections.Generic;
    using System.IO;
    using Interfaces.Applications.Objects;
    using global::RepositoryController.Receivers;

    /// <summary>Write a Linux application script for a repository component.</summary>
    internal sealed class WriteLinuxComponentApplicationScript : WriteComponentApplicationScript
    {
        private readonly string m_strLogPath;

        public WriteLinuxComponentApplicationScript(
            string strOutputDir,
            List<IComponent> lstComponents,
            string strLogPath) :
            base(strOutputDir, lstComponents)
		{
			m_strLogPath = strLogPath;
		}

        /// <summary>
        /// Each component's section is written to the shared StreamWriter, and the same log path is
        /// passed for every component.
        /// </summary>
        protected internal override IStatus WriteApplicationScript(IComponent component, StreamWriter swApplicationScript)
        {
            return importExportReceiver.LinuxWriteApplicationScript(
                component,
                swApplicationScript,
                this.m_strLogPath);
        }

        protected internal override bool ComponentShouldBeProcessed(IComponent component)
        {
            return importExportReceiver.LinuxComponentShouldBeProcessed(component);
        }

        protected internal override string GetScriptFileName()
        {
            return importExportReceiver.LinuxGetScriptFileName();
        }

        protected internal override string GetLogFileName()
        {
            return m_strLogPath;
        }

        /// <summary>
        /// Setup and tear-down take the writer by ref, so the receiver may replace the StreamWriter
        /// that the caller continues with.
        /// </summary>
        protected internal override void ScriptGenerationTearDown(ref StreamWriter scriptWriter)
        {
            importExportReceiver.LinuxScriptGenerationTearDown(ref scriptWriter, this.m_strLogPath);
        }

        protected internal override void ScriptGenerationSetup(ref StreamWriter swWriter)
        {
            importExportReceiver.LinuxScriptGenerationSetup(ref swWriter);
        }
    }
}
