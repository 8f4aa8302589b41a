/*
 * Builds an ImportData request from the creation wizard's data models held by the model manager.
 * GetImportData copies name and description, source repository settings, the OS filter, bundles,
 * selected systems and line-of-business flags into one ImportData instance that the factory owns
 * and returns. Each call re-reads the models and overwrites that same instance, so repeated calls
 * return the same object with refreshed values.
 */
using System.Linq;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using RMDataModels;
using RMDataServiceLibrary.DataServiceAPIDataObjects;

namespace RMCoreLibrary.CreationWizard
{
    public class ImportDataFactory
    {
        private ImportData importData;
        private CreationWizardModelManager cwModelManager;

        /// <summary>
        /// AdditionalComponents gets its final value from the source repository model during
        /// GetImportData; CreateEmpty is never changed here and stays false.
        /// </summary>
        public ImportDataFactory()
        {
            cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();
            importData = new ImportData();
            importData.AdditionalComponents = false;
            importData.CreateEmpty = false;
        }

        public ImportData GetImportData()
        {
            SetNameDescription();
            SetSourceRepository();
            SetOsSelection();
            SetBundles();
            SetSystems();
            SetLineofBusiness();
            return importData;
        }

        private void SetOsSelection()
        {
            switch(cwModelManager.GetOsSelectDataModel().OSSelected)
            {
                case OsSelection.Windows:
                    importData.OsFilter = OperatingSystemFilter.Windows;
                    break;
                case OsSelection.Linux:
                    importData.OsFilter = OperatingSystemFilter.Linux;
                    break;
                case OsSelection.Other:
                    importData.OsFilter = OperatingSystemFilter.Other;
                    break;
                // All and any unlisted selection both mean no OS filtering.
                case OsSelection.All:
                default:
                    importData.OsFilter = OperatingSystemFilter.None;
                    break;
            }
        }

        private void SetLineofBusiness()
        {
            var lineOfBusiness = cwModelManager.GetLineofBusinessDataModel();
            importData.Optiplex = lineOfBusiness.IsOptiplex;
            importData.Latitude = lineOfBusiness.IsLatitude;
            importData.Precision = lineOfBusiness.IsPrecision;
        }

        private void SetNameDescription()
        {
            var nameDescription = cwModelManager.GetNameDescriptionDataModel();
            importData.Name = nameDescription.Name;
            importData.Description = nameDescription.Description;
        }

        private void SetSourceRepository()
        {
            var sourceRepository = cwModelManager.GetSourceRepositoryDataModel();

            importData.RepositorySource = sourceRepository.RepositoryPath;
            importData.FtpTorritixCom = sourceRepository.FtpCatalog;
            importData.LocalRepository = sourceRepository.LocalCatalog;
            importData.RecentRepository = sourceRepository.RecentCatalog;
            importData.Repository = sourceRepository.SourceRepository;
            importData.AdditionalComponents = sourceRepository.AdditionalComponents;
        }

        private void SetBundles()
        {
            var sourceRepository = cwModelManager.GetSourceRepositoryDataModel();
            // ToList copies the collections, so later edits to the model's bundle lists do not
            // change this request.
            importData.Bundles = sourceRepository.Bundles.ToList();
            importData.SelectedBundles = sourceRepository.SelectedBundles.ToList();
        }

        private void SetSystems()
        {
            var systemModel = cwModelManager.GetSystemDataModel();
            // Selected systems are reduced to their ActualPlatform values.
            importData.SelectedSystemModels = systemModel.SelectedSystems.Select(sys => sys.ActualPlatform).ToList();
            // In client mode (compared case-insensitively) an explicit selection wins over the
            // all-systems flag: with mode "Client", two systems selected and AllSystems true,
            // AllSystemModels becomes false. With no selection, or outside client mode, the
            // model's AllSystems value is used.
            if (Utility.RMMode.ToLower()=="client" && importData.SelectedSystemModels.Count() >0)
                importData.AllSystemModels = false;
            else
                importData.AllSystemModels = systemModel.AllSystems;
        }
    }
}
