/*
 * Writes a component application script through an ImportExportReceiver, with the
 * platform-specific parts supplied by subclasses. The base constructor fixes ScriptPath from the
 * output folder and the subclass's script file name. Execute hands the receiver the output folder,
 * the components and the command itself, which carries the setup, per-component write, filter and
 * teardown hooks. The Windows subclass forwards every hook to the receiver's matching
 * Windows-prefixed method.
 */
using System.Collections.Generic;
using System.IO;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region WriteComponentApplicationScript

    public abstract class WriteComponentApplicationScript : ICommand
    {
        protected readonly ImportExportReceiver importExportReceiver;
        protected string m_strOutputDir;
        protected string ScriptPath { get; private set; }
        protected List<IComponent> Components { get; private set; }

        public WriteComponentApplicationScript(string strOutputDir, List<IComponent> lstComponents)
        {
            m_strOutputDir = strOutputDir;
            // The receiver must be assigned before GetScriptFileName is called below. That is a
            // virtual call made from the constructor, and the Windows override uses
            // importExportReceiver before any subclass constructor body has run.
            importExportReceiver = new ImportExportReceiver();
            Components = lstComponents;
            // FileInfo resolves a relative folder against the current directory, so ScriptPath is
            // absolute; e.g. "pack" run from /work gives /work/pack, then a separator, then the
            // script name.
            FileInfo fileInfo = new FileInfo(strOutputDir);
            ScriptPath = fileInfo.FullName + Path.DirectorySeparatorChar + GetScriptFileName();
        }

        /// <summary>
        /// Setup and teardown receive the writer by ref, so an override may open or replace it and
        /// the caller's variable then holds the new writer.
        /// </summary>
        protected internal abstract void ScriptGenerationTearDown(ref StreamWriter scriptWriter);
        protected internal abstract IStatus WriteApplicationScript(IComponent component, StreamWriter scriptWriter);
        protected internal abstract void ScriptGenerationSetup(ref StreamWriter swWriter);
        protected internal abstract string GetScriptFileName();
        protected internal abstract string GetLogFileName();
        protected internal abstract bool ComponentShouldBeProcessed(IComponent component);

        #region ICommand Members

        public IStatus Execute()
        {
            return importExportReceiver.WriteComponentApplicationScriptExec(m_strOutputDir, Components, this);
        }

        #endregion
    }

    #endregion

    #region WriteWindowsComponentApplicationScript

    internal sealed class WriteWindowsComponentApplicationScript : WriteComponentApplicationScript
    {
        public WriteWindowsComponentApplicationScript(string strOutputDir, List<IComponent> lstComponents)
            : base(strOutputDir, lstComponents) { }

        protected internal override IStatus WriteApplicationScript(IComponent component, StreamWriter swApplicationScript)
        {
            return importExportReceiver.WindowsWriteApplicationScript(component, swApplicationScript);
        }

        protected internal override bool ComponentShouldBeProcessed(IComponent component)
        {
            return importExportReceiver.WindowsComponentShouldBeProcessed(component);
        }

        protected internal override void ScriptGenerationTearDown(ref StreamWriter scriptWriter)
        {
            importExportReceiver.WindowsScriptGenerationTearDown(ref scriptWriter);
        }

        protected internal override string GetScriptFileName()
        {
            return importExportReceiver.WindowsGetScriptFileName();
        }

        protected internal override string GetLogFileName()
        {
            return importExportReceiver.WindowsGetLogFileName();
        }

        protected internal override void ScriptGenerationSetup(ref StreamWriter swWriter)
        {
            importExportReceiver.WindowsScriptGenerationSetup(ref swWriter);
        }
    }

    #endregion
}
