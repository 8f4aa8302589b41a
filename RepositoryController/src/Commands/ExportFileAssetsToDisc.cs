using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using DownloadManager;
using Utilities;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    class ExportFileAssetsToDisc : ICommand
    {
        private ICollection<IFileAsset> m_lstFileAssets;
        private DownloadManager.DownloadManager m_downloadManager;
        private string m_strTarget;
        private readonly ImportExportReceiver importExportReceiver = new ImportExportReceiver();

        /// <summary>
        /// Export a list of IInventoryComponents to a Target directory
        /// </summary>
        /// <param name="strTargetDir">Directory you would like to save files to</param>
        /// <param name="lstComponents">This List was cast from IInventoryComponent to a List<IFileAsset> child of IInventoryComponent</param>
        /// <param name="downloadManager"> OUT Reference to the DownloadManager</param>
        public ExportFileAssetsToDisc(string strTargetDir, List<IInventoryComponent> lstComponents, ref IDownloadManager downloadManager)
        {
            // Every component is cast to IFileAsset; the cast helper decides what happens when an
            // item does not implement it.
            ICollection<IFileAsset> lstFileAssets = lstComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IInventoryComponent, IFileAsset>());

            m_strTarget = strTargetDir;
            m_lstFileAssets = lstFileAssets;
            //Create a download manager for the files selected from UI
            // The cast requires the receiver to return the concrete DownloadManager class.
            m_downloadManager = (DownloadManager.DownloadManager)importExportReceiver.CreateDownloadManager(strTargetDir, lstFileAssets);
            // The receiver downloads the files itself, so the caller watches the receiver.
            downloadManager = importExportReceiver;
        }

        /// <summary>
        /// Export a list of IComponents to a Target directory
        /// </summary>
        /// <param name="strTargetDir">Directory you would like to save files to</param>
        /// <param name="lstComponents"></param>
        /// <param name="downloadManager"></param>
        public ExportFileAssetsToDisc(string strTargetDir, List<IComponent> lstComponents, ref IDownloadManager downloadManager)
        {
            ICollection<IFileAsset> lstFileAssets = lstComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IComponent, IFileAsset>());
            m_strTarget = strTargetDir;
            m_lstFileAssets = lstFileAssets;
            m_downloadManager = (DownloadManager.DownloadManager)importExportReceiver.CreateDownloadManager(strTargetDir, lstFileAssets);
            // The receiver downloads the files itself, so the caller watches the receiver.
            downloadManager = importExportReceiver;
        }

        /// <summary>
        /// Export a list of IFileAssets to a Target directory
        /// NOTE-downloadManager will ve populated with the files from the list for you
        /// </summary>
        /// <param name="strTargetDir">Directory you would like to save files to</param>
        /// <param name="lstFileAssets"></param>
        /// <param name="downloadManager"></param>
        public ExportFileAssetsToDisc(string strTargetDir, ICollection<IFileAsset> lstFileAssets, ref IDownloadManager downloadManager)
        {
            m_lstFileAssets = lstFileAssets;
            m_strTarget = strTargetDir;
            //Create a download manager for the files selected from UI
            m_downloadManager = (DownloadManager.DownloadManager)importExportReceiver.CreateDownloadManager(strTargetDir, lstFileAssets);
            // The receiver downloads the files itself, so the caller watches the receiver.
            downloadManager = importExportReceiver;
        }

        #region ICommand Members
        /// <summary>
        /// Execute the export. After calling the constructor, the m_downloadManager will be populated with the desired objects to export
        /// </summary>
        IStatus ICommand.Execute()
        {
            // Uses the download manager made in the constructor, so each instance exports one set
            // of files.
            return importExportReceiver.ExportFileAssetsToDiscExec(m_strTarget, m_lstFileAssets, m_downloadManager);
        }
        #endregion
    }
}
