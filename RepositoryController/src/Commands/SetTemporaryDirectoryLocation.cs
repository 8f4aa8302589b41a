using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using Utilities.BRIVOVO;

namespace RepositoryController.Commands
{
    class SetTemporaryDirectoryLocation : ICommand
    {
        private string m_strTarget;

        #region Constructor
        public SetTemporaryDirectoryLocation(string strTarget)
        {
            m_strTarget = strTarget;
        }
        #endregion
        #region ICommand Members

        /// <summary>
        /// Executes the method. After calling the constructor, this method sets up the temporary directory.
        /// </summary>
        public IStatus Execute()
        {
            // Sets a static value, so every later use of TemporaryDirectory in the process uses
            // this path.
            TemporaryDirectory.BaseTempDirectory = m_strTarget;
            return new CommandStatus(eStatus.Ok);
        }

        #endregion
    }
}
