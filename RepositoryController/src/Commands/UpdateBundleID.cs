/*
 * Changes a bundle's ID to a new value through a RepositoryActionReceiver. A null ID or a null
 * bundle throws ArgumentNullException at construction, so Execute can rely on both; an empty ID
 * string passes. Execute passes the stored bundle by ref, so any bundle the receiver assigns lands
 * in this command's field.
 */
using System;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    #region Update Bundle ID

    internal sealed class UpdateBundleID : ICommand
    {
        private readonly string m_strNewBundleID;
        private IBundle m_Bundle;

        private readonly RepositoryActionReceiver repositoryActionReceiver;

        public UpdateBundleID(string strNewBundleID, ref IBundle bundle)
        {
            if (strNewBundleID == null)
                throw new ArgumentNullException("strNewBundleID");

            if (bundle == null)
                throw new ArgumentNullException("bundle");

            m_strNewBundleID = strNewBundleID;
            this.m_Bundle = bundle;
            repositoryActionReceiver = new RepositoryActionReceiver();
        }

        #region ICommand Members

        public IStatus Execute()
        {
            return repositoryActionReceiver.UpdateBundleIDExec(m_strNewBundleID, ref m_Bundle);
        }

        #endregion
    }

    #endregion
}
