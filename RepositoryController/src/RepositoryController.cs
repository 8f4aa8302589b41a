/*
 * Implements the controller as a thin layer over command objects. Most public methods ask
 * CommandFactory for an ICommand built from their arguments and pass it to the private Execute
 * helper, which runs it through CommandUtilities.RunCommand and returns the resulting IStatus. Ref
 * parameters are forwarded by reference to the factory methods, so whatever value they end up
 * holding comes from the factory or the command. A few methods skip commands and work directly on
 * concrete Repository, Bundle and Component objects. The class declares no fields, so its methods
 * share no state with each other.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.IO;

using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RepositoryController.Commands;

using RMDataServiceLibrary;

using DownloadManager;

using Utilities;
using Utilities.BRIVOVO;



namespace RepositoryController
{
    /// <summary>
    /// Has no access modifier, so the class is internal. It declares no constructor and no fields,
    /// so any instance is interchangeable with any other.
    /// </summary>
    class RepositoryController : IController
    {


		#region Internal Helper Methods
		/// <summary>
		/// Every command-based method in the class runs through this helper. The first message
		/// argument is the same text that the Get*ForComponents methods return themselves when the
		/// factory gives them a null command. The second argument is left empty.
		/// </summary>
		private IStatus Execute(ICommand command)
		{
			IStatus returnStatus = CommandUtilities.RunCommand(command, "Controller failed creating the command, command is unavailable", "");
			return returnStatus;
		}
		#endregion

		#region IController Interface
		/// <summary>
		/// Passes the catalog URI and the caller's repository reference to the load command.
		/// Whatever repository the command produces reaches the caller through the ref.
		/// </summary>
		public IStatus LoadRepository(string strCatalogURI, ref IRepository repository)
		{
			ICommand command = CommandFactory.CreateLoadCommand(strCatalogURI, ref repository);
			IStatus returnStatus = Execute(command);
			return returnStatus;
		}

		/// <summary>
		/// Uses a default-constructed ProtocolPolicy, the same as SaveRepository below. The only
		/// difference is the true flatten flag passed to the shared private overload.
		/// </summary>
		public IStatus SaveAsFlattenedRepository(string strTarget, IRepository repository, ref IDownloadManager downloadManager)
		{
			ProtocolPolicy policy = new ProtocolPolicy();
			return SaveRepository(strTarget, repository, ref downloadManager, policy, true);
		}

		public IStatus SaveRepository(string strTarget, IRepository repository, ref IDownloadManager downloadManager)
		{
			ProtocolPolicy policy = new ProtocolPolicy();
			return SaveRepository(strTarget, repository, ref downloadManager, policy, false);
		}
        /// <summary>
        /// The policy starts with HTTP and the default retry count, and then has UNC_FILE added.
        /// The saved policy therefore names two protocols, in that order of addition.
        /// </summary>
        public IStatus SaveRepositoryByHTTP(string strTarget, IRepository repository, ref IDownloadManager downloadManager)
        {
            ProtocolPolicy policy = new ProtocolPolicy(Protocol.HTTP, Defaults.DEFAULT_RETRY_COUNT);
            policy.AddProtocol(Protocol.UNC_FILE);
            return SaveRepository(strTarget, repository, ref downloadManager, policy, false);
        }

        /// <summary>
        /// Follows the same pattern as the HTTP variant, but starts the policy with FTP before
        /// adding UNC_FILE.
        /// </summary>
        public IStatus SaveRepositoryByFTP(string strTarget, IRepository repository, ref IDownloadManager downloadManager)
        {
            ProtocolPolicy policy = new ProtocolPolicy(Protocol.FTP, Defaults.DEFAULT_RETRY_COUNT);
            policy.AddProtocol(Protocol.UNC_FILE);
            return SaveRepository(strTarget, repository, ref downloadManager, policy, false);
        }
		
		/// <summary>
		/// All four public save methods funnel into this overload, which differ only in policy and
		/// flatten flag. Unlike the other command methods, it reads a property off the command
		/// before running it.
		/// </summary>
		private IStatus SaveRepository(string strTarget, IRepository repository, ref IDownloadManager downloadManager, ProtocolPolicy policy, bool bFlattenFileStructure)
		{
			ICommand command = CommandFactory.CreateSaveCommand(strTarget, repository, policy, bFlattenFileStructure);
			// The caller's download manager is taken from the command before Execute runs. The ref
			// is therefore set whatever status execution returns. The cast requires
			// CreateSaveCommand to return a Save instance.
			downloadManager = ((Save)command).DownloadManager;
            IStatus returnStatus = Execute(command);
			return returnStatus;
		}

        /// <summary>
        /// The repository is passed by reference, so the command may replace or clear the caller's
        /// reference.
        /// </summary>
        public IStatus DeleteRepositoryLocation(ref IRepository repository)
        {
            ICommand command = CommandFactory.DeleteRepositoryLocation(ref repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Builds the search object directly instead of going through a command.
        /// </summary>
        public IStatus CreateSearch(ref ISearch result)
        {
			try
			{
				// If the SearchObject constructor throws, this assignment never happens and the
				// caller's result keeps its previous value.
				result = new SearchObject();
				return new CommandStatus(eStatus.Success, "");
			}
			catch (Exception e)
			{
				// The full exception text, including its stack trace, follows a newline in the
				// failure message.
				return new CommandStatus(eStatus.Failed, "Exception while creating search object:\n" + e.ToString());
			}            
        }

        /// <summary>
        /// Five search methods differ only in their source (a repository, a bundle list or a
        /// component list) and in their result element type. Each one forwards the search and the
        /// ref result list to its own factory method.
        /// </summary>
        public IStatus SearchRepositoryForComponents(ISearch search, IRepository repository, ref List<IComponent> lstResults)
        {
            ICommand command = CommandFactory.CreateSearchCommand(search, repository, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
           
        }

        public IStatus SearchRepositoryForBundles(ISearch search, IRepository repository, ref List<IBundle> lstResults)
        {
            ICommand command = CommandFactory.CreateSearchRepositoryForBundlesCommand(search, repository, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Searches within a caller-supplied list of bundles rather than a whole repository,
        /// returning bundles.
        /// </summary>
        public IStatus SearchBundlesForBundles(ISearch search, List<IBundle> lstBundles, ref List<IBundle> lstResults)
        {
            ICommand command = CommandFactory.CreateSearchBundlesForBundlesCommand(search, lstBundles, ref lstResults);
			IStatus returnStatus = Execute(command);
			return returnStatus;
        }

        public IStatus SearchBundlesForComponents(ISearch search, List<IBundle> lstBundles, ref List<IComponent> lstResults)
        {
            ICommand command = CommandFactory.CreateSearchBundlesForComponentsCommand(search, lstBundles, ref lstResults);
			IStatus returnStatus = Execute(command);
			return returnStatus;
        }

        /// <summary>
        /// Narrows an existing component list, for example the results of an earlier search, with a
        /// further search.
        /// </summary>
        public IStatus SearchComponentsForComponents(ISearch search, List<IComponent> lstComponents, ref List<IComponent> lstResults)
        {
            ICommand command = CommandFactory.CreateSearchComponentsCommand(search, lstComponents, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Unlike most methods here, this checks for a null command itself. It does not hand a null
        /// command to Execute.
        /// </summary>
        public IStatus GetDevicesForComponents(List<IComponent> lstComponents, ref List<IDevice> lstResults)
        {
            IStatus returnStatus;
			ICommand command = CommandFactory.CreateGetDevicesCommand(lstComponents, ref lstResults);
			if (command != null)
			{
				returnStatus = Execute(command);
			}
			else
			{
				// Only reached when the factory returns null. The status is GeneralInternalFailure
				// rather than Failed, and Execute is never called.
				returnStatus = new CommandStatus(eStatus.GeneralInternalFailure, "Controller failed creating the command, command is unavailable");
			}
            return returnStatus;

        }
        
        /// <summary>
        /// Follows the same null-check pattern as GetDevicesForComponents, but the results are
        /// platforms.
        /// </summary>
        public IStatus GetSystemsForComponents(List<IComponent> lstComponents, ref List<IPlatform> lstResults)
        {
            IStatus returnStatus;
			ICommand command = CommandFactory.CreateGetPlatformsCommand(lstComponents, ref lstResults);
			if (command != null)
			{
				returnStatus = Execute(command);
			}
			else
			{
				returnStatus = new CommandStatus(eStatus.GeneralInternalFailure, "Controller failed creating the command, command is unavailable");
			}
            return returnStatus;
        }

        /// <summary>
        /// Follows the same null-check pattern again, this time collecting operating systems.
        /// </summary>
        public IStatus GetOSesForComponents(List<IComponent> lstComponents, ref List<IOperatingSystem> lstResults)
        {
            IStatus returnStatus;
			ICommand command = CommandFactory.CreateGetOperatingSystemsCommand(lstComponents, ref lstResults);
			if (command != null)
			{
				returnStatus = Execute(command);
			}
			else
			{
				returnStatus = new CommandStatus(eStatus.GeneralInternalFailure, "Controller failed creating the command, command is unavailable");
			}
            return returnStatus;
        }

        /// <summary>
        /// Has no null check on the command, unlike GetSystemsForComponents. Whatever the factory
        /// returns goes straight to Execute.
        /// </summary>
        public IStatus GetSystemsForBundles(List<IBundle> lstBundles, ref List<IPlatform> lstResults)
        {
            ICommand command = CommandFactory.CreateGetSystemsForBundlesCommand(lstBundles, ref lstResults);
			IStatus returnStatus = Execute(command);
			return returnStatus;
        }

        /// <summary>
        /// Returns Execute's status directly instead of through a local variable. The behaviour
        /// matches the other wrappers.
        /// </summary>
        public IStatus GetBundlesForComponents(List<IComponent> lstComponents, ref List<IBundle> lstResults)
		{
			ICommand command = CommandFactory.CreateGetBundlesCommand(lstComponents, ref lstResults);
			return Execute(command);

		}

		/// <summary>
		/// The loaded search reaches the caller through the ref parameter.
		/// </summary>
		public IStatus LoadSearch(string strSearchURI, ref ISearch search)
		{
			ICommand command = CommandFactory.CreateLoadSearchCommand(strSearchURI, ref search);
			return Execute(command);
		}

		/// <summary>
		/// Produces no output besides the status.
		/// </summary>
		public IStatus SaveSearch(string strTarget, ISearch search)
		{
			ICommand command = CommandFactory.CreateSaveSearchCommand(strTarget, search);
			return Execute(command);
		}

		/// <summary>
		/// The two LatestVersions overloads are chosen by the element type of the list. Each calls
		/// the CreateSelectLatestCommand overload that matches that type.
		/// </summary>
		public IStatus LatestVersions(List<IComponent> lstComponents, ref List<IComponent> lstResults)
		{
			ICommand command = CommandFactory.CreateSelectLatestCommand(lstComponents, ref lstResults);
			return Execute(command);
		}

		/// <summary>
		/// This is the bundle overload. Its results are bundles rather than components.
		/// </summary>
		public IStatus LatestVersions(List<IBundle> lstBundles, ref List<IBundle> lstResults)
		{
			ICommand command = CommandFactory.CreateSelectLatestCommand(lstBundles, ref lstResults);
			return Execute(command);
		}

		/// <summary>
		/// Takes bundles as input but returns components through the ref list, alongside the output
		/// target.
		/// </summary>
		public IStatus ExportDrivers(string strOutTarget, List<IBundle> lstBundles, ref List<IComponent> lstResults)
		{
			ICommand command = CommandFactory.CreateExportDriversCommand(strOutTarget, lstBundles, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
		}

        /// <summary>
        /// The repository ref is forwarded, so the command may hand back a different repository
        /// object than the one passed in.
        /// </summary>
        public IStatus ImportComponent(string strInputFile, ref IRepository repository)
        {
            ICommand command = CommandFactory.CreateImportComponentCommand(strInputFile, ref repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// The three Diff methods each compare lstComponents with lstCompareTo. Their results have
        /// the shapes that OuptutDiffAsHTML takes.
        /// </summary>
        public IStatus DiffComponentsByHashCode(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstResult)
        {
            ICommand command = CommandFactory.CreateDiffComponentsByHashCodeCommand(lstComponents, lstCompareTo, ref lstResult);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// The only diff with two outputs. Both the added list and the removed list are forwarded
        /// by reference.
        /// </summary>
        public IStatus DiffComponentsByAddedAndRemoved(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstAdded, ref List<IComponent> lstRemoved)
        {
            ICommand command = CommandFactory.CreateDiffComponentsByAddedAndRemovedCommand(lstComponents, lstCompareTo, ref lstAdded, ref lstRemoved);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// The result maps each component to a list of components.
        /// </summary>
        public IStatus DiffComponentsByVersion(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref Dictionary<IComponent, List<IComponent>> dicResult)
        {
            ICommand command = CommandFactory.CreateDiffComponentsByVersionCommand(lstComponents, lstCompareTo, ref dicResult);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// The parameters match the outputs of the three Diff methods, plus the names of the two
        /// repositories being compared and an output path.
        /// </summary>
        public IStatus OuptutDiffAsHTML(string strBaseRepositoryName, string strComparisonRepositoryName, List<IComponent> lstAddedResult, List<IComponent> lstRemovedResult, List<IComponent> lstHashDiffResult, Dictionary<IComponent, List<IComponent>> dicVersionDiffResult, string strOutFilePath)
        {
            ICommand command = CommandFactory.CreateDiffToHTMLCommand(strBaseRepositoryName, strComparisonRepositoryName, lstAddedResult, lstRemovedResult, lstHashDiffResult, dicVersionDiffResult, strOutFilePath);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Takes a target string rather than a catalog URI. Otherwise it matches LoadRepository.
        /// </summary>
        public IStatus LoadRemoteRepository(string strTarget, ref IRepository repository)
        {
            ICommand command = CommandFactory.CreateLoadRemoteRepositoryCommand(strTarget, ref repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// The four bundle OS and platform methods return only a status. Any change lands on the
        /// bundle object the caller already holds.
        /// </summary>
        public IStatus AddOperatingSystemsToBundle(IBundle bundle, List<IOperatingSystem> lstOperatingSystems)
        {
            ICommand command = CommandFactory.CreateAddOperatingSystemsToBundleCommand(bundle, lstOperatingSystems);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        public IStatus AddPlatformsToBundle(IBundle bundle, List<IPlatform> lstPlatforms)
        {
            ICommand command = CommandFactory.CreateAddPlatformsToBundleCommand(bundle, lstPlatforms);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Mirrors AddOperatingSystemsToBundle, with the same argument order.
        /// </summary>
        public IStatus RemoveOperatingSystemsFromBundle(IBundle bundle, List<IOperatingSystem> lstOperatingSystems)
        {
            ICommand command = CommandFactory.CreateRemoveOperatingSystemsFromBundleCommand(bundle, lstOperatingSystems);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        public IStatus RemovePlatformsFromBundle(IBundle bundle, List<IPlatform> lstPlatforms)
        {
            ICommand command = CommandFactory.CreateRemovePlatformsFromBundleCommand(bundle, lstPlatforms);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Collects inventory components from the repository into the ref list.
        /// </summary>
        public IStatus GetInventoryCollectorData(IRepository repository, ref List<IInventoryComponent> lstResults)
        {
            ICommand command = CommandFactory.CreateGetInventoryCollectorDataCommand(repository, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }
        
        /// <summary>
        /// Calls the same factory method as the light-script variant below, but without the
        /// trailing argument.
        /// </summary>
        public IStatus ExportDeploymentPackForRepository(string strOutputDir, List<IBundle> lstBundles, ref IDownloadManager downloadManager,string strLogFilePath)
        {
            ICommand command = CommandFactory.CreateExportDeploymentPackForRepositoryCommand(strOutputDir, lstBundles, ref downloadManager,strLogFilePath);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

		/// <summary>
		/// Differs from ExportDeploymentPackForRepository only by passing true as the final factory
		/// argument.
		/// </summary>
		public IStatus ExportLightScriptDeploymentPackForRepository(string strOutputDir, List<IBundle> lstBundles,ref IDownloadManager downloadManager, string strLogFilePath)
		{
			ICommand command = CommandFactory.CreateExportDeploymentPackForRepositoryCommand(strOutputDir, lstBundles, ref downloadManager, strLogFilePath, true);
			IStatus returnStatus = Execute(command);
			return returnStatus;
		}

        /// <summary>
        /// Takes the component first and the bundle second. The RemoveXFromBundle methods above
        /// take the bundle first.
        /// </summary>
        public IStatus RemoveComponentFromBundle(IComponent component, IBundle bundle)
        {
            ICommand command = CommandFactory.CreateRemoveComponentFromBundleCommand(component, bundle);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Creates the bundle directly on the concrete Repository instead of through a command. The
        /// repository must be a Repository instance for the cast to succeed.
        /// </summary>
        public IStatus AddNewWindowsBundle(IRepository repository, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType= BRIVOVOBundles.WindowsBundle;
            Bundle b=null;
            ((Repository)repository).CreateNewBundle(strBundleType,ref b);
            bundle = b;
            // Replaces the earlier Failed status whenever CreateNewBundle returns. Nothing in the
            // method catches exceptions, so a failed cast or call propagates to the caller instead
            // of becoming a status.
            stat = new CommandStatus(eStatus.Success);
            return stat;

        }
        /// <summary>
        /// This overload passes a name and version through to CreateNewBundle. The status handling
        /// is the same as the overload above.
        /// </summary>
        public IStatus AddNewWindowsBundle(IRepository repository, string name, string version, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType = BRIVOVOBundles.WindowsBundle;
            Bundle b = null;
            ((Repository)repository).CreateNewBundle(strBundleType, name, version, ref b);
            bundle = b;
            stat = new CommandStatus(eStatus.Success);
            return stat;

        }
        /// <summary>
        /// Follows the same flow as AddNewWindowsBundle, but with the BRIVOVOBundles.LinuxBundle
        /// type string.
        /// </summary>
        public IStatus AddNewLinuxBundle(IRepository repository, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType = BRIVOVOBundles.LinuxBundle;
            Bundle b = null;
            ((Repository)repository).CreateNewBundle(strBundleType, ref b);
            bundle = b;
            stat = new CommandStatus(eStatus.Success);
            return stat;

        }
        /// <summary>
        /// The named Linux overload. Its flow matches the named Windows overload.
        /// </summary>
        public IStatus AddNewLinuxBundle(IRepository repository, string name, string version, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType = BRIVOVOBundles.LinuxBundle;
            Bundle b = null;
            ((Repository)repository).CreateNewBundle(strBundleType, name, version, ref b);
            bundle = b;
            stat = new CommandStatus(eStatus.Success);
            return stat;

        }
        /// <summary>
        /// Uses BRIVOVOBundles.NoneBundle as the bundle type. The flow matches the other new-bundle
        /// methods.
        /// </summary>
        public IStatus AddNewOSIndBundle(IRepository repository, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType = BRIVOVOBundles.NoneBundle;
            Bundle b = null;
            ((Repository)repository).CreateNewBundle(strBundleType, ref b);

            bundle = b;
            stat = new CommandStatus(eStatus.Success);
            return stat;
        }
        /// <summary>
        /// The named overload for the NoneBundle type.
        /// </summary>
        public IStatus AddNewOSIndBundle(IRepository repository, string name, string version, ref IBundle bundle)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            string strBundleType = BRIVOVOBundles.NoneBundle;
            Bundle b = null;
            ((Repository)repository).CreateNewBundle(strBundleType, name, version, ref b);

            bundle = b;
            stat = new CommandStatus(eStatus.Success);
            return stat;
        }

        /// <summary>
        /// Reads the Repository property of the concrete Component. The status is Success whenever
        /// the cast and the property read succeed. A non-Component argument throws
        /// InvalidCastException instead of returning a failure.
        /// </summary>
        public IStatus GetRepositoryForComponent(IComponent component, ref IRepository componentRepository)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            Component c = (Component)component;
            componentRepository = c.Repository;
            stat = new CommandStatus(eStatus.Success);
            return stat;
        }

        /// <summary>
        /// Follows the same approach for bundles, reading Repository off the concrete Bundle.
        /// </summary>
        public IStatus GetRepositoryForBundle(IBundle bundle, ref IRepository bundleRepository)
        {
            IStatus stat = new CommandStatus(eStatus.Failed, Strings.ProblemCreatingNewBundle);
            Bundle b = (Bundle)bundle;
            bundleRepository = b.Repository;
            stat = new CommandStatus(eStatus.Success);
            return stat;

        }

        /// <summary>
        /// Starts as Success, so an empty list returns Success without running any command.
        /// </summary>
        public IStatus AddComponentsToRepository(List<IComponent> components, IRepository desintationRepository)
        {
            IStatus returnStatus = new CommandStatus(eStatus.Success);

			// Runs one command per component and stops at the first non-Success status. Components
			// added before that point stay added. For example, with three components where the
			// second fails: the first is added, the third is never attempted, and the second's
			// status is returned.
			foreach (IComponent component in components)
			{
				ICommand command = CommandFactory.AddComponentToRepositoryCommand(component, desintationRepository);
				returnStatus = Execute(command);
				if (returnStatus.Status != eStatus.Success) { break; }
			}
            return returnStatus;

        }

        /// <summary>
        /// Follows the same per-item loop and early exit as AddComponentsToRepository.
        /// </summary>
        public IStatus AddBundlesToRepository(List<IBundle> bundles, IRepository destinationRepo)
        {

            IStatus returnStatus = new CommandStatus(eStatus.Success);

			foreach (IBundle bundle in bundles)
			{
				// Passes false as the third argument. CloneBundlesInRepository makes the same call
				// with true, and this flag is the only difference between the two methods.
				ICommand command = CommandFactory.AddExistingBundleToRepositoryCommand(bundle, destinationRepo, false);
				returnStatus = Execute(command);
				if (returnStatus.Status != eStatus.Success) { break; }
			}
            return returnStatus;
        }
        /// <summary>
        /// Starts as Success for an empty list and stops at the first bundle whose command does not
        /// succeed.
        /// </summary>
        public IStatus CloneBundlesInRepository(List<IBundle> bundles, IRepository repo)
        {
            IStatus returnStatus = new CommandStatus(eStatus.Success);
			
			foreach (IBundle bundle in bundles)
			{
				ICommand command = CommandFactory.AddExistingBundleToRepositoryCommand(bundle, repo, true);
				returnStatus = Execute(command);
				if (returnStatus.Status != eStatus.Success) { break; }
			}
            return returnStatus;

        }
		/// <summary>
		/// isClient defaults to false, so callers that omit it get that value forwarded to the
		/// factory.
		/// </summary>
		public IStatus CreateEmptyRepository(ref IRepository repository, string strRepoName, bool isClient = false)
		{
			ICommand command = CommandFactory.CreateEmptyRepositoryCommand(ref repository, strRepoName, isClient);
			IStatus returnStatus = Execute(command);
			return returnStatus;
		}

        public IStatus RemoveBundleFromRepository(IBundle bundle, IRepository repository)
        {
            // The factory method's name is used exactly as it is declared.
            ICommand command = CommandFactory.CreateRemoveBundleFromRepostiory(bundle, repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }


        public IStatus RemoveComponentFromRepository(IComponent component, IRepository repository)
        {
            ICommand command = CommandFactory.CreateDeleteComponentFromRepository(component, repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Validation results come back through the ref parameter. The returned status describes
        /// only how the command ran.
        /// </summary>
        public IStatus ValidateComponentsAsBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result)
        {
            ICommand command = CommandFactory.CreateValidateComponentsAsBundle(lstComponents, bundle, ref result);
            IStatus returnStatus = Execute(command);
            return returnStatus;

        }

        /// <summary>
        /// Also fills the validation result, and additionally hands the reporter to the command.
        /// </summary>
        public IStatus CopyComponentsToBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result, IAdvancedCommandReporter commandReporter)
        {
            ICommand command = CommandFactory.CreateCopyComponentsToBundle(lstComponents, bundle, ref result, commandReporter);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// This is the bundle counterpart of GetOSesForComponents. It has no null check on the
        /// command.
        /// </summary>
        public IStatus GetOSesForBundles(List<IBundle> lstBundles, ref List<IOperatingSystem> lstResults)
        {
            ICommand command = CommandFactory.CreateGetOSesForBundles(lstBundles, ref lstResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Passes the repository and an output file path to the command.
        /// </summary>
        public IStatus BRIVOVOReadme(IRepository repository, string strOutFile)
        {
            ICommand command = CommandFactory.CreateBRIVOVOReadme(repository, strOutFile);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

		/// <summary>
		/// Unlike most methods here, this affects settings rather than a repository object.
		/// </summary>
		public IStatus SetTemporaryDirectoryLocation(string strTarget)
		{
			ICommand command = CommandFactory.CreateSetTemporaryDirectoryLocation(strTarget);
			IStatus returnStatus = Execute(command);
			return returnStatus;
		}

        /// <summary>
        /// SetProxy and GetProxy form a pair. The getter returns its value through the ref
        /// parameter.
        /// </summary>
        public IStatus SetProxy(IWebProxy proxy)
        {
            ICommand command = CommandFactory.CreateSetProxyCommand(proxy);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        public IStatus GetProxy(ref IWebProxy proxy)
        {
            ICommand command = CommandFactory.CreateGetProxyCommand(ref proxy);
            IStatus returnStatus = Execute(command);
            return returnStatus;

        }

        /// <summary>
        /// Takes a base location alongside the target, which the plain SaveRepository methods do
        /// not.
        /// </summary>
        public IStatus SaveRepositoryXML(string strTarget, string strBaseLocation, IRepository repository)
        {
            ICommand command = CommandFactory.CreateSaveRepositoryXMLCommand(strTarget, strBaseLocation, repository);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        public IStatus SaveInventoryCollectors(string strOutTarget, List<IInventoryComponent> lstInventoryComponents, ref IDownloadManager downloadManager)
        {
            // ConvertAll builds a new list with one converted element per inventory component,
            // using the converter returned by TypeConverter.ArbitraryCast. This list feeds the
            // same export command that SaveComponentsToDisc uses.
            List<IFileAsset> lstFileAssets = lstInventoryComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IInventoryComponent, IFileAsset>());
            ICommand command = CommandFactory.CreateExportFileAssetsToDiscCommand(strOutTarget, lstFileAssets, ref downloadManager);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }
        public IStatus UpdateInventoryCollectors(IRepository repo, List<IInventoryComponent> lstInventoryComponents)
        {
            // Passes the repository and the inventory list to the command, with no ref output.
            ICommand command = CommandFactory.CreateUpdateInventoryCollectorsCommand(repo, lstInventoryComponents);
            IStatus returnStatus = Execute(command);
            return returnStatus;

        }
        public IStatus SaveComponentsToDisc(string strOutTarget, List<IComponent> lstComponents, ref IDownloadManager downloadManager)
        {
            // Converts components to file assets the same way as SaveInventoryCollectors before
            // calling the shared export command.
            List<IFileAsset> lstFileAssets = lstComponents.ConvertAll<IFileAsset>(TypeConverter.ArbitraryCast<IComponent, IFileAsset>());
            ICommand command = CommandFactory.CreateExportFileAssetsToDiscCommand(strOutTarget, lstFileAssets, ref downloadManager);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Results come back per bundle in the ref dictionary, keyed by bundle.
        /// </summary>
        public IStatus ValidateBundlesAreSuitableForSUUExport(List<IBundle> lstBundles, ref Dictionary<IBundle, IBundleValidation> dicValidationResults)
        {
            ICommand command = CommandFactory.CreateValidateBundlesAreSuitableForSUUExportCommand(lstBundles,ref dicValidationResults);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        /// <summary>
        /// Fills both the output repository and a dictionary of validation reports keyed by bundle.
        /// </summary>
        public IStatus CreateSUURepository(List<IBundle> lstBundles, ref IRepository outputRepository, ref Dictionary<IBundle, IBundleValidation> dicValidationReports)
        {
            ICommand command = CommandFactory.CreateCreateSUURepositoryCommand(lstBundles,ref outputRepository, ref dicValidationReports);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }

        
        public IStatus SetLogOutputFilePath(TextWriter twLogWriter)
        {
            // Despite the method name, the argument is a TextWriter, and it is forwarded as is.
            ICommand command = CommandFactory.CreateSetLogOutputFilePathCommand(twLogWriter);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }


        public IStatus UpdateBundleID(string strNewBundleID, ref IBundle bundle)
        {
            // The bundle is passed by reference, so the command may hand back a different bundle
            // object.
            ICommand command = CommandFactory.CreateUpdateBundleIDCommand(strNewBundleID, ref bundle);
            IStatus returnStatus = Execute(command);
            return returnStatus;
        }




        #endregion

    }
}
