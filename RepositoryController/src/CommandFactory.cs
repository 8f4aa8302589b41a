/********************************************
 * Factory Class for Various Actions.
 * ******************************************/
using System.Collections.Generic;

using System.Net;
using System.Data;
using System.IO;

using Utilities;
using Interfaces.Applications;
using Interfaces.Applications.Objects;

using RepositoryController.Commands;

namespace RepositoryController
{
    /// <summary>
    /// Stateless set of static builders: each method creates one command from
    /// RepositoryController.Commands, passes its arguments straight through and returns the command
    /// without running it, so nothing happens until the caller calls Execute. Parameters marked ref
    /// are forwarded by ref, so a command's constructor can assign the caller's variable directly,
    /// as AdvancedLoadRemoteRepository does with the repository.
    /// </summary>
    class CommandFactory
    {
        /// <summary>
        /// Builds a Load command for strCatalogURI; the repository variable goes by ref so the
        /// command can set the caller's reference.
        /// </summary>
        public static ICommand CreateLoadCommand(string strCatalogURI, ref IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.Load(strCatalogURI, ref repository);
            return command;
        }

        /// <summary>
        /// Returns a Save as a plain ICommand; the target, protocol policy and
        /// bFlattenFileStructure go to its constructor unchanged.
        /// </summary>
        public static ICommand CreateSaveCommand(string strTarget, IRepository repository, DownloadManager.ProtocolPolicy policy, bool bFlattenFileStructure)
        {
            ICommand command = new Save(strTarget, repository, policy, bFlattenFileStructure);
            return command;
        }

        /// <summary>
        /// Builds the same Save type as CreateSaveCommand, which therefore implements
        /// IAdvancedCommand too; use this when the caller needs that interface.
        /// </summary>
        public static IAdvancedCommand CreateAdvancedSaveCommand(string strTarget, IRepository repository, DownloadManager.ProtocolPolicy policy, bool bFlattenFileStructure)
        {
            IAdvancedCommand advancedCommand = new Save(strTarget, repository, policy, bFlattenFileStructure);
            return advancedCommand;
        }


        /// <summary>
        /// While being built, the returned command replaces the caller's repository with a new
        /// empty Repository. Loading into it starts only when Execute launches a background thread,
        /// and dispatcher is handed to the load receiver.
        /// </summary>
        public static IAdvancedCommand CreateAdvancedLoadRemoteCommand(string strTarget, ref IRepository repository, object dispatcher)
        {
            IAdvancedCommand command = new global::RepositoryController.Commands.AdvancedLoadRemoteRepository(strTarget, ref repository, dispatcher);
            return command;
        }

        /// <summary>
        /// The caller's repository goes by ref; bConnectionAvailable and dispatcher are passed
        /// through to AdvancedLoadRepository.
        /// </summary>
        public static IAdvancedCommand CreateAdvancedLoadCommand(string strTarget, ref IRepository repository, bool bConnectionAvailable, object dispatcher)
        {
            IAdvancedCommand command = new global::RepositoryController.Commands.AdvancedLoadRepository(strTarget, ref repository, bConnectionAvailable, dispatcher);
            return command;
        }

        /// <summary>
        /// dtFilesTable is passed by value and dtSizes by ref, so the command can assign the
        /// caller's sizes table.
        /// </summary>
        public static IAdvancedCommand CreateAdvancedComponentSizesCommand(string strProtocol, string strBaselocation, DataTable dtFilesTable, ref DataTable dtSizes)
        {
            IAdvancedCommand command = new AdvancedComponentSizes(strProtocol, strBaselocation, dtFilesTable, ref dtSizes);

            return command;
        }

        /// <summary>
        /// Only the download manager goes by ref here, so the command may replace the caller's
        /// manager; the asset collection and size table are passed as references to the caller's
        /// objects.
        /// </summary>
        public static IAdvancedCommand CreateAdvancedComponentDownloadCommand(string strTargetDir, ICollection<IFileAsset> lstFileAssets, ref IDownloadManager downloadManager, DataTable dtSizeTable)
        {
            IAdvancedCommand command = new global::RepositoryController.Commands.AdvancedComponentDownload(strTargetDir, lstFileAssets, ref downloadManager, dtSizeTable);

            return command;
        }
        /// <summary>
        /// Builds a ClearLocation command; like every method here it does nothing until Execute is
        /// called.
        /// </summary>
        public static ICommand DeleteRepositoryLocation(ref IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.ClearLocation(ref repository);
            return command;
        }
        /// <summary>
        /// Repository in, component results out through lstResults by ref.
        /// </summary>
        public static ICommand CreateSearchCommand(ISearch search, IRepository repository, ref List<IComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SearchCommand(search, repository, ref lstResults);
            return command;
        }
        /// <summary>
        /// Applies the search to an existing component list instead of a repository.
        /// </summary>
        public static ICommand CreateSearchComponentsCommand(ISearch search, List<IComponent> lstComponents, ref List<IComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SearchComponents(search, lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// Bundle list in, bundle results out.
        /// </summary>
        public static ICommand CreateSearchBundlesForBundlesCommand(ISearch search, List<IBundle> lstBundles, ref List<IBundle> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SearchBundlesForBundles(search, lstBundles, ref lstResults);
            return command;
        }

        /// <summary>
        /// Bundle list in, component results out.
        /// </summary>
        public static ICommand CreateSearchBundlesForComponentsCommand(ISearch search, List<IBundle> lstBundles, ref List<IComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SearchBundlesForComponents(search, lstBundles, ref lstResults);
            return command;
        }

        /// <summary>
        /// Same inputs as CreateSearchCommand, but the results are bundles rather than components.
        /// </summary>
        public static ICommand CreateSearchRepositoryForBundlesCommand(ISearch search, IRepository repository, ref List<IBundle> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SearchRepositoryForBundles(search, repository, ref lstResults);

            return command;
        }
        /// <summary>
        /// Fills lstResults by ref with IInventoryComponent entries; that list type is what
        /// CreateUpdateInventoryCollectorsCommand takes.
        /// </summary>
        public static ICommand CreateGetInventoryCollectorDataCommand(IRepository repository, ref List<IInventoryComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetInventoryCollectorData(repository, ref lstResults);
            return command;
        }
        /// <summary>
        /// The collector list goes by value, together with the repository.
        /// </summary>
        public static ICommand CreateUpdateInventoryCollectorsCommand(IRepository repository, List<IInventoryComponent> lstInvCols)
        {
            ICommand command = new global::RepositoryController.Commands.UpdateInventoryCollectors(repository, lstInvCols);
            return command;
        }
        /// <summary>
        /// Component list in, IDevice results out by ref.
        /// </summary>
        public static ICommand CreateGetDevicesCommand(List<IComponent> lstComponents, ref List<IDevice> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetDevices(lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// Component list in, IPlatform results out by ref.
        /// </summary>
        public static ICommand CreateGetPlatformsCommand(List<IComponent> lstComponents, ref List<IPlatform> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetPlatforms(lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// Component list in, IOperatingSystem results out by ref.
        /// </summary>
        public static ICommand CreateGetOperatingSystemsCommand(List<IComponent> lstComponents, ref List<IOperatingSystem> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetOperatingSystems(lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// Builds GetPlatformsForBundles, so the results are IPlatform values.
        /// </summary>
        public static ICommand CreateGetSystemsForBundlesCommand(List<IBundle> lstBundles, ref List<IPlatform> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetPlatformsForBundles(lstBundles, ref lstResults);
            return command;
        }
        /// <summary>
        /// Component list in, bundle results out by ref.
        /// </summary>
        public static ICommand CreateGetBundlesCommand(List<IComponent> lstComponents, ref List<IBundle> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetBundles(lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// The search read from strSearchURI reaches the caller through the ref parameter;
        /// CreateSaveSearchCommand is the counterpart.
        /// </summary>
        public static ICommand CreateLoadSearchCommand(string strSearchURI, ref ISearch search)
        {
            ICommand command = new global::RepositoryController.Commands.LoadSearch(strSearchURI, ref search);
            return command;
        }

        /// <summary>
        /// Here search is an input and is not passed by ref.
        /// </summary>
        public static ICommand CreateSaveSearchCommand(string strSearchURI, ISearch search)
        {
            ICommand command = new global::RepositoryController.Commands.SaveSearch(strSearchURI, search);
            return command;
        }
        /// <summary>
        /// Component overload. C# picks this overload or the bundle overload below at compile time,
        /// from the list element type, and both build SelectLatest.
        /// </summary>
        public static ICommand CreateSelectLatestCommand(List<IComponent> lstComponents, ref List<IComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SelectLatest(lstComponents, ref lstResults);
            return command;
        }
        /// <summary>
        /// Bundle overload; SelectLatest therefore has constructors for both List&lt;IComponent&gt;
        /// and List&lt;IBundle&gt;.
        /// </summary>
        public static ICommand CreateSelectLatestCommand(List<IBundle> lstBundles, ref List<IBundle> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.SelectLatest(lstBundles, ref lstResults);
            return command;
        }
        /// <summary>
        /// Bundles and an output target go in, and a component list comes back by ref.
        /// </summary>
        public static ICommand CreateExportDriversCommand(string strOutTarget, List<IBundle> lstBundles, ref List<IComponent> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.ExportDrivers(strOutTarget, lstBundles, ref lstResults);
            return command;
        }
        /// <summary>
        /// lstInventoryComponents is a List&lt;IFileAsset&gt;; it goes to ExportFileAssetsToDisc
        /// with the download manager by ref.
        /// </summary>
        public static ICommand CreateExportFileAssetsToDiscCommand(string strOutTarget, List<IFileAsset> lstInventoryComponents, ref IDownloadManager downloadManager)
        {
            ICommand command = new global::RepositoryController.Commands.ExportFileAssetsToDisc(strOutTarget, lstInventoryComponents, ref downloadManager);
            return command;
        }
        /// <summary>
        /// Takes strInputFile and the caller's repository variable by ref.
        /// </summary>
        public static ICommand CreateImportComponentCommand(string strInputFile, ref IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.ImportComponent(strInputFile, ref repository);
            return command;
        }
        /// <summary>
        /// Its lstResult has the same type as the lstHashDiffResult input of
        /// CreateDiffToHTMLCommand.
        /// </summary>
        public static ICommand CreateDiffComponentsByHashCodeCommand(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstResult)
        {
            ICommand command = new global::RepositoryController.Commands.DiffComponentsByHashCode(lstComponents, lstCompareTo, ref lstResult);
            return command;
        }
        /// <summary>
        /// Has two by-ref outputs, which match the lstAddedResult and lstRemovedResult inputs of
        /// CreateDiffToHTMLCommand.
        /// </summary>
        public static ICommand CreateDiffComponentsByAddedAndRemovedCommand(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstAdded, ref List<IComponent> lstRemoved)
        {
            ICommand command = new global::RepositoryController.Commands.DiffComponentsByAddedAndRemoved(lstComponents, lstCompareTo, ref lstAdded, ref lstRemoved);
            return command;
        }
        /// <summary>
        /// The output maps each IComponent to a component list, the same shape as
        /// dicVersionDiffResult in CreateDiffToHTMLCommand.
        /// </summary>
        public static ICommand CreateDiffComponentsByVersionCommand(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref Dictionary<IComponent, List<IComponent>> dicResult)
        {
            ICommand command = new global::RepositoryController.Commands.DiffComponentsByVersion(lstComponents, lstCompareTo, ref dicResult);
            return command;
        }
        /// <summary>
        /// Takes the results of the three diff commands above plus both repository names, and
        /// writes to strOutFilePath.
        /// </summary>
        public static ICommand CreateDiffToHTMLCommand(string strBaseRepositoryName, string strComparisonRepositoryName, List<IComponent> lstAddedResult, List<IComponent> lstRemovedResult, List<IComponent> lstHashDiffResult, Dictionary<IComponent, List<IComponent>> dicVersionDiffResult, string strOutFilePath)
        {
            ICommand command = new global::RepositoryController.Commands.DiffToHTML(strBaseRepositoryName, strComparisonRepositoryName, lstAddedResult, lstRemovedResult, lstHashDiffResult, dicVersionDiffResult, strOutFilePath);
            return command;
        }
        /// <summary>
        /// Non-advanced counterpart of CreateAdvancedLoadRemoteCommand; it takes no dispatcher.
        /// </summary>
        public static ICommand CreateLoadRemoteRepositoryCommand(string strTarget, ref IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.LoadRemoteRepository(strTarget, ref repository);
            return command;
        }
        /// <summary>
        /// Overload without lightScript; that setting is left to the matching constructor overload.
        /// </summary>
        public static ICommand CreateExportDeploymentPackForRepositoryCommand(string strOutputDir, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLogFilePath)
        {
            ICommand command = new global::RepositoryController.Commands.ExportDeploymentPackForRepository(strOutputDir, lstBundles, ref downloadManager, strLogFilePath);
            return command;
        }

        /// <summary>
        /// Same as above, but passes lightScript explicitly.
        /// </summary>
        public static ICommand CreateExportDeploymentPackForRepositoryCommand(string strOutputDir, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLogFilePath, bool lightScript)
        {
            ICommand command = new global::RepositoryController.Commands.ExportDeploymentPackForRepository(strOutputDir, lstBundles, ref downloadManager, strLogFilePath, lightScript);
            return command;            
        }
        /// <summary>
        /// Both the component and the bundle go by value.
        /// </summary>
        public static ICommand CreateRemoveComponentFromBundleCommand(IComponent component, IBundle bundle)
        {
            ICommand command = new global::RepositoryController.Commands.RemoveComponentFromBundle(component, bundle);
            return command;
        }
        /// <summary>
        /// AddComponentToRepository casts to the concrete Component and Repository classes in its
        /// constructor, so any other IComponent or IRepository implementation throws
        /// InvalidCastException here rather than at Execute.
        /// </summary>
        public static ICommand AddComponentToRepositoryCommand(IComponent component, IRepository destinationRepository)
        {
            ICommand command = new global::RepositoryController.Commands.AddComponentToRepository(component, destinationRepository);
            return command;
        }
        /// <summary>
        /// Likewise casts to Bundle and Repository at construction; bCreateNewBundleIdOnImport is
        /// passed through to the receiver.
        /// </summary>
        public static ICommand AddExistingBundleToRepositoryCommand(IBundle bundle, IRepository destinationRepo, bool bCreateNewBundleIdOnImport)
        {
            ICommand command = new global::RepositoryController.Commands.AddExistingBundleToRepository(bundle, destinationRepo, bCreateNewBundleIdOnImport);
            return command;
        }
        /// <summary>
        /// The command copies lstOperatingSystems at construction, so later changes to the caller's
        /// list do not reach it; a bundle that is not a Bundle fails the cast.
        /// </summary>
        public static ICommand CreateAddOperatingSystemsToBundleCommand(IBundle bundle, List<IOperatingSystem> lstOperatingSystems)
        {
            ICommand command = new global::RepositoryController.Commands.AddOperatingSystemsToBundle(bundle, lstOperatingSystems);
            return command;
        }
        /// <summary>
        /// Same copy and cast behaviour as the operating-system version, for platforms.
        /// </summary>
        public static ICommand CreateAddPlatformsToBundleCommand(IBundle bundle, List<IPlatform> lstPlatforms)
        {
            ICommand command = new global::RepositoryController.Commands.AddPlatformsToBundle(bundle, lstPlatforms);
            return command;
        }
        /// <summary>
        /// Removal counterpart of CreateAddOperatingSystemsToBundleCommand.
        /// </summary>
        public static ICommand CreateRemoveOperatingSystemsFromBundleCommand(IBundle bundle, List<IOperatingSystem> lstOperatingSystems)
        {
            ICommand command = new global::RepositoryController.Commands.RemoveOperatingSystemsFromBundle(bundle, lstOperatingSystems);
            return command;
        }
        /// <summary>
        /// Removal counterpart of CreateAddPlatformsToBundleCommand.
        /// </summary>
        public static ICommand CreateRemovePlatformsFromBundleCommand(IBundle bundle, List<IPlatform> lstPlatforms)
        {
            ICommand command = new global::RepositoryController.Commands.RemovePlatformsFromBundle(bundle, lstPlatforms);
            return command;
        }
        /// <summary>
        /// The repository goes by ref so the caller's variable can receive the new repository;
        /// strRepoName and isClient are passed on.
        /// </summary>
        public static ICommand CreateEmptyRepositoryCommand(ref IRepository repository, string strRepoName, bool isClient)
        {
            ICommand command = new global::RepositoryController.Commands.CreateEmptyRepository(ref repository, strRepoName, isClient);
            return command;
        }
        public static ICommand CreateRemoveBundleFromRepostiory(IBundle bundle, IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.RemoveBundleFromRepository(bundle, repository);
            return command;
        }
        /// <summary>
        /// Works on a repository; CreateRemoveComponentFromBundleCommand works on a bundle instead.
        /// </summary>
        public static ICommand CreateDeleteComponentFromRepository(IComponent component, IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.DeleteComponentFromRepository(component, repository);
            return command;
        }
        /// <summary>
        /// The validation outcome comes back by ref as an IBundleValidation.
        /// </summary>
        public static ICommand CreateValidateComponentsAsBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation validationResult)
        {
            ICommand command = new global::RepositoryController.Commands.ValidateComponentsAsBundle(lstComponents, bundle, ref validationResult);
            return command;
        }
        /// <summary>
        /// Takes the same inputs as the validation command plus an IAdvancedCommandReporter; report
        /// goes by ref.
        /// </summary>
        public static ICommand CreateCopyComponentsToBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation report, IAdvancedCommandReporter commandReporter)
        {
            ICommand command = new global::RepositoryController.Commands.CopyComponentsToBundle(lstComponents, bundle, ref report, commandReporter);
            return command;
        }
        /// <summary>
        /// Bundles in, IOperatingSystem results out; this is the operating-system partner of
        /// CreateGetSystemsForBundlesCommand.
        /// </summary>
        public static ICommand CreateGetOSesForBundles(List<IBundle> lstBundles, ref List<IOperatingSystem> lstResults)
        {
            ICommand command = new global::RepositoryController.Commands.GetOSesForBundles(lstBundles, ref lstResults);
            return command;
        }
        public static ICommand CreateBRIVOVOReadme(IRepository repository, string strOutFile)
        {
            ICommand command = new global::RepositoryController.Commands.BRIVOVOReadme(repository, strOutFile);
            return command;
        }

        /// <summary>
        /// Takes only strTarget and no repository.
        /// </summary>
        public static ICommand CreateSetTemporaryDirectoryLocation(string strTarget)
        {
            ICommand command = new global::RepositoryController.Commands.SetTemporaryDirectoryLocation(strTarget);
            return command;
        }

        /// <summary>
        /// Proxy goes in by value; CreateGetProxyCommand below hands one back by ref.
        /// </summary>
        public static ICommand CreateSetProxyCommand(IWebProxy proxy)
        {
            ICommand command = new global::RepositoryController.Commands.SetProxy(proxy);
            return command;
        }

        public static ICommand CreateGetProxyCommand(ref IWebProxy proxy)
        {
            ICommand command = new global::RepositoryController.Commands.GetProxy(ref proxy);
            return command;
        }

        /// <summary>
        /// Unlike CreateSaveCommand, takes strBaseLocation and no protocol policy or flatten flag.
        /// </summary>
        public static ICommand CreateSaveRepositoryXMLCommand(string strTarget, string strBaseLocation, IRepository repository)
        {
            ICommand command = new global::RepositoryController.Commands.SaveRepositoryXML(strTarget, strBaseLocation, repository);
            return command;
        }

        /// <summary>
        /// Results come back by ref in a dictionary keyed by bundle.
        /// </summary>
        public static ICommand CreateValidateBundlesAreSuitableForSUUExportCommand(List<IBundle> lstBundles, ref Dictionary<IBundle, IBundleValidation> dicValidationResults)
        {
            ICommand command = new global::RepositoryController.Commands.ValidateBundlesAreSuitableForSUUExport(lstBundles, ref dicValidationResults);
            return command;
        }

        /// <summary>
        /// Has two by-ref outputs: the new repository, and per-bundle reports in the same
        /// dictionary shape as the validation command above.
        /// </summary>
        public static ICommand CreateCreateSUURepositoryCommand(List<IBundle> lstBundles, ref IRepository outputRepository, ref Dictionary<IBundle, IBundleValidation> dicValidationReports)
        {
            ICommand command = new global::RepositoryController.Commands.CreateSUURepository(lstBundles, ref outputRepository, ref dicValidationReports);
            return command;
        }

        /// <summary>
        /// Takes a TextWriter rather than a path string.
        /// </summary>
        public static ICommand CreateSetLogOutputFilePathCommand(TextWriter twLogWriter)
        {
            ICommand command = new global::RepositoryController.Commands.SetLogOutputFilePath(twLogWriter);
            return command;
        }

        /// <summary>
        /// The bundle goes by ref, so the command may replace the caller's bundle reference.
        /// </summary>
        public static ICommand CreateUpdateBundleIDCommand(string strNewBundleID, ref IBundle bundle)
        {
            ICommand command = new global::RepositoryController.Commands.UpdateBundleID(strNewBundleID, ref bundle);
            return command;
        }
    }
}
