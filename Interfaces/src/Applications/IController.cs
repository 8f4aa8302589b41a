using System;
using System.Collections.Generic;
using System.Linq;
using Interfaces.Applications.Objects;
using Interfaces.Database;
using Interfaces.Filters;
using Interfaces.Read_Objects;
using System.Net;
using Interfaces.BRIVOVO.Objects;

namespace Interfaces.Applications
{
    /// <summary>
    /// Facade for all repository operations. Every method returns an IStatus and hands its results
    /// back through ref or out parameters, so callers should check the status before using those
    /// results.
    /// </summary>
    public interface IController
    {
        /// <summary>
        /// Method that will take the location of a catalog and save it as a list of baseComponents in the ref'ed
        /// repository object.
        /// </summary>
        /// <param name="strCatalogURI"></param>
        /// <returns></returns>
        IStatus LoadRepository(String strCatalogURI, ref IRepository repository);

        /// <summary>
        /// Imports the catalog from a root torritix repository and sets use_base_location to true, also re-configures 
        /// the basecomponent paths for use with p4-repo-tools
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus LoadRemoteRepository(String strTarget, ref IRepository repository);

        /// <summary>
        /// Saves the specified repository as a flattened repository on disc for use with the GUI and also
        /// saves the current repository as a compatible catalog tool for dathe P4-repo-tools utility.
        /// Expects a repository object that has already read in the catalog.
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus SaveAsFlattenedRepository(String strTarget, IRepository repository, ref IDownloadManager downloadManager);

        /// <summary>
        /// Saves the repository both as an xml catalog and a local flattened repository.
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus SaveRepository(String strTarget, IRepository repository, ref IDownloadManager downloadManager);

        /// <summary>
        /// Saves the repository both as an xml catalog and a local flattened repository.
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus SaveRepositoryByHTTP(String strTarget, IRepository repository, ref IDownloadManager downloadManager);

        /// <summary>
        /// Saves the repository both as an xml catalog and a local flattened repository.
        /// </summary>
        /// <param name="strTarget"></param>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus SaveRepositoryByFTP(String strTarget, IRepository repository, ref IDownloadManager downloadManager);

        /// <summary>
        /// Saves the repository list of components.
        /// </summary>
        /// <param name="strOutTarget"></param>
        /// <param name="lstComponents"></param>
        /// <returns></returns>
        IStatus SaveComponentsToDisc(String strOutTarget, List<IComponent> lstComponents, ref IDownloadManager downloadManager);


        /// <summary>
        /// Deleted all of the components resident under a repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus DeleteRepositoryLocation(ref IRepository repository);

        /// <summary>
        /// Create search method that returns a search object reference.
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        IStatus CreateSearch(ref ISearch result);

        /// <summary>
        /// Search a repository using an isearch object.
        /// Result holds the result of searching an entire repository for components.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="repository"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus SearchRepositoryForComponents(ISearch search, IRepository repository, ref List<IComponent> lstResults); 
        
        /// <summary>
        /// Search a repository using an isearch object.
        /// Result holds the result of searching a repository for bundles.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="repository"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus SearchRepositoryForBundles(ISearch search, IRepository repository, ref List<IBundle> lstResults);

        /// <summary>
        /// Search a list of bundles using an isearch object.
        /// Result holds the result of searching a list of bundles for bundles.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus SearchBundlesForBundles(ISearch search, List<IBundle> lstBundles, ref List<IBundle> lstResults);

        /// <summary>
        /// Search a list of bundles using an isearch object.
        /// Result holds the result of searching a list of bundles for components.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus SearchBundlesForComponents(ISearch search, List<IBundle> lstBundles, ref List<IComponent> lstResults);

        /// <summary>
        /// Search a list of components using an isearch object.
        /// Result holds the result of searching a list of components for components.
        /// </summary>
        /// <param name="search"></param>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus SearchComponentsForComponents(ISearch search, List<IComponent> lstComponents, ref List<IComponent> lstResults);

        /// <summary>
        /// Searches a list of components for compatible devices.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetDevicesForComponents(List<IComponent> lstComponents, ref List<IDevice> lstResults);

        /// <summary>
        /// Searches a list of components for compatible systems.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetSystemsForComponents(List<IComponent> lstComponents, ref List<IPlatform> lstResults);

        /// <summary>
        /// Searches a list of component for compatible operating systems.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetOSesForComponents(List<IComponent> lstComponents, ref List<IOperatingSystem> lstResults);

        /// <summary>
        /// Stores the underlying OSes for the selected list of bundles in lstResults.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetOSesForBundles(List<IBundle> lstBundles, ref List<IOperatingSystem> lstResults);

        /// <summary>
        /// Stores the system list for the selected list of bundles in lstResutls.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetSystemsForBundles(List<IBundle> lstBundles, ref List<IPlatform> lstResults);

        /// <summary>
        /// Searches a list of components for driver packs that those components are assigned to.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetBundlesForComponents(List<IComponent> lstComponents, ref List<IBundle> lstResults);

        /// <summary>
        /// Attempts to locate a componenet in a local repository on disc.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="componentRepository"></param>
        /// <returns></returns>
        IStatus GetRepositoryForComponent(IComponent component, ref IRepository componentRepository);

        /// <summary>
        /// Attempts to locate a list of components that are resident in a repository.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="bundleRepository"></param>
        /// <returns></returns>
        IStatus GetRepositoryForBundle(IBundle bundle, ref IRepository bundleRepository);

        /// <summary>
        /// Gets a List of all Inventory Collectors and their UiInventoryCollectorData objects that
        /// live resident in the Local Cache Repo.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus GetInventoryCollectorData(IRepository repository, ref List<IInventoryComponent> lstResults);

        /// <summary>
        /// Provided a repository and list of inventory components, this method will add those components 
        /// to that repositories collection of inventory collectors.
        /// </summary>
        /// <param name="repo"></param>
        /// <param name="lstInventoryComponents"></param>
        /// <returns></returns>
        IStatus UpdateInventoryCollectors(IRepository repo, List<IInventoryComponent> lstInventoryComponents);

        /// <summary>
        /// Save a list of components as inventory collectors at the target output location.
        /// </summary>
        /// <param name="strOutTarget"></param>
        /// <param name="lstInventoryComponents"></param>
        /// <param name="downloadManager"></param>
        /// <returns></returns>
        IStatus SaveInventoryCollectors(String strOutTarget, List<IInventoryComponent> lstInventoryComponents, ref IDownloadManager downloadManager);

        /// <summary>
        /// Provided a list of components, determine and return all components sharing an identical SubCode field with a
        /// newer version.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus LatestVersions(List<IComponent> lstComponents, ref List<IComponent> lstResults);

        /// <summary>
        /// Provided a list of bundles, determines all of the contained components sharing an identical SubCode field with a
        /// newer version.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus LatestVersions(List<IBundle> lstBundles, ref List<IBundle> lstResults);

        /// <summary>
        /// Exports the list of drivers packs to disk and a result list.
        /// </summary>
        /// <param name="strOutTarget"></param>
        /// <param name="lstBundles"></param>
        /// <param name="lstResults"></param>
        /// <returns></returns>
        IStatus ExportDrivers(string strOutTarget, List<IBundle> lstBundles, ref List<IComponent> lstResults);

        /// <summary>
        /// Imports a component that is listed in a catalog file into the supplied repository.
        /// </summary>
        /// <param name="strInputFile"> Component XML file to import into the repository.</param>
        /// <param name="repository"> Reference to repository object to load the component to.</param>
        /// <returns></returns>
        IStatus ImportComponent(string strInputFile, ref IRepository repository);

        /// <summary>
        /// Runs a comparison between two repositories and returns the list of baseComponents that have differing hashcodes.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstCompareTo"></param>
        /// <param name="lstResult"></param>
        /// <returns></returns>
        IStatus DiffComponentsByHashCode(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstResult);

        /// <summary>
        /// Returns a set of lists that sumamrize any components added and removed between one repository, and that of the comparison repository
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstCompareTo"></param>
        /// <param name="lstAdded"></param>
        /// <param name="lstRemoved"></param>
        /// <returns></returns>
        IStatus DiffComponentsByAddedAndRemoved(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstAdded, ref List<IComponent> lstRemoved);

        /// <summary>
        /// Searches identical components between the repositories and returns a dictionary object for easy HTML report writing.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="lstCompareTo"></param>
        /// <param name="lstResult"></param>
        /// <returns></returns>
        IStatus DiffComponentsByVersion(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref Dictionary<IComponent, List<IComponent>> lstResult);

        /// <summary>
        /// Writes one HTML report from the results of the added/removed, hash and version diff
        /// methods, so those diffs have to be run first and their results passed in here.
        /// </summary>
        IStatus OuptutDiffAsHTML(string strBaseRepositoryName, string strComparisonRepositoryName, List<IComponent> lstAddedResult, List<IComponent> lstRemovedResult,
                                                                          List<IComponent> lstHashDiffResult, Dictionary<IComponent, List<IComponent>> dicVersionDiffResult,
                                                                          string strOutFilePath);

        /// <summary>
        /// Exports the list of bundles as deployment pack xml+cab files.
        /// </summary>
        /// <param name="strOutputDir"></param>
        /// <param name="lstBundles"></param>
        /// <param name="downloadManager"></param>
        /// <param name="strLogFilePath"></param>
        /// <returns></returns>
        IStatus ExportDeploymentPackForRepository(string strOutputDir, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLogFilePath);

        /// <summary>
        /// Exports the list of bundles as deployment pack xml+cab files.
        /// </summary>
        /// <param name="strOutputDir"></param>
        /// <param name="lstBundles"></param>
        /// <param name="downloadManager"></param>
        /// <param name="strLogFilePath"></param>
        /// <returns></returns>
        IStatus ExportLightScriptDeploymentPackForRepository(string strOutputDir, List<IBundle> lstBundles, ref IDownloadManager downloadManager, string strLogFilePath);

        /// <summary>
        /// Create a blank Windows bundle with default parameters, and add it to the given repository.
        /// </summary>
        /// <param name="repository"> Repository to load the new bundle into.</param>
        /// <param name="bundle"> Reference object to pass back the newly created bundle.</param>
        /// <returns></returns>
        IStatus AddNewWindowsBundle(IRepository repository, ref IBundle bundle);

        /// <summary>
        /// Create a blank Linux bundle, and add it to the given repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="bundle"></param>
        /// <returns></returns>
        IStatus AddNewLinuxBundle(IRepository repository, ref IBundle bundle);

        /// <summary>
        /// Create a blank OS independent bundle, and add it to the given repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="bundle"></param>
        /// <returns></returns>
        IStatus AddNewOSIndBundle(IRepository repository, ref IBundle bundle);

        /// <summary>
        /// Create a blank Windows bundle, supply with a bundle name and version number, and add it to the given repository.
        /// </summary>
        /// <param name="repository"> Repository to load the new bundle into.</param>
        /// <param name="name"> Name of the new bundle.</param>
        /// <param name="version"> The version of the bundle, typically Major.Minor.Build.Revision</param>
        /// <param name="bundle"> Reference object to pass back the newly created bundle.</param>
        /// <returns></returns>
        IStatus AddNewWindowsBundle(IRepository repository, string name, string version, ref IBundle bundle);
        /// <summary>
        /// Overload that sets the name and version up front, in the same way as the Windows
        /// overload above.
        /// </summary>
        IStatus AddNewLinuxBundle(IRepository repository, string name, string version, ref IBundle bundle);
        /// <summary>
        /// Overload that sets the name and version up front, in the same way as the Windows
        /// overload above.
        /// </summary>
        IStatus AddNewOSIndBundle(IRepository repository, string name, string version, ref IBundle bundle);


        /// <summary>
        /// Adds a list of components to an output repository.
        /// </summary>
        /// <param name="components"></param>
        /// <param name="desintationRepository"></param>
        /// <returns></returns>
        IStatus AddComponentsToRepository(List<IComponent> components, IRepository desintationRepository);

        /// <summary>
        /// Adds a list of bundles to an output repository.
        /// </summary>
        /// <param name="bundles"></param>
        /// <param name="destinationRepo"></param>
        /// <returns></returns>
        IStatus AddBundlesToRepository(List<IBundle> bundles, IRepository destinationRepo);

        /// <summary>
        /// Clones a collection of bundles into the repository, Bundles will simply become new bundles, new GUIDs will be given
        /// and the name of the bundle will become 'No Name'.
        /// </summary>
        /// <param name="bundles"></param>
        /// <param name="repo"></param>
        /// <returns></returns>
        IStatus CloneBundlesInRepository(List<IBundle> bundles, IRepository repo);

        /// <summary>
        /// Loads an empty repository into the app.
        /// </summary>
        /// <param name="repository"></param>
        /// <param name="strRepoName"></param>
        /// <param name="isClient"></param>
        /// <returns></returns>
        IStatus CreateEmptyRepository(ref IRepository repository, String strRepoName, bool isClient = false);

        /// <summary>
        /// Removes a component reference from a given bundle.
        /// </summary>
        /// <param name="component"></param>
        /// <param name="bundle"></param>
        /// <returns></returns>
        IStatus RemoveComponentFromBundle(IComponent component, IBundle bundle);

        /// <summary>
        /// Removes a bundle from a given repository.
        /// </summary>
        /// <param name="bundle"> Remove the references to this bundle from the 'repository' argument.</param>
        /// <param name="repository"> Repository to remove the bundle from.</param>
        /// <returns></returns>
        IStatus RemoveBundleFromRepository(IBundle bundle, IRepository repository);

        /// <summary>
        /// Removes a component from a repository; whether bundles that refer to it are changed as
        /// well depends on the implementation.
        /// </summary>
        IStatus RemoveComponentFromRepository(IComponent component, IRepository repository);


        /// <summary>
        /// Adds a list of components to the specified bundle.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="bundle"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        IStatus CopyComponentsToBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result, IAdvancedCommandReporter commandReporter);

        /// <summary>
        /// Adds a list of Operating systems to a bundle.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="lstOperatingSystems"></param>
        /// <returns></returns>
        IStatus AddOperatingSystemsToBundle(IBundle bundle, List<IOperatingSystem> lstOperatingSystems);

        /// <summary>
        /// Adds a list of platforms to a bundle.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="lstPlatforms"></param>
        /// <returns></returns>
        IStatus AddPlatformsToBundle(IBundle bundle, List<IPlatform> lstPlatforms);

        /// <summary>
        /// Removes a list of OSes from a bundle.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="lstOperatingSystems"></param>
        /// <returns></returns>
        IStatus RemoveOperatingSystemsFromBundle(IBundle bundle, List<IOperatingSystem> lstOperatingSystems);

        /// <summary>
        /// Removes a list of platforms from a bundle.
        /// </summary>
        /// <param name="bundle"></param>
        /// <param name="lstPlatforms"></param>
        /// <returns></returns>
        IStatus RemovePlatformsFromBundle(IBundle bundle, List<IPlatform> lstPlatforms);

        /// <summary>
        /// Validates a list of components and ensures compatibility with the supplied bundle.
        /// </summary>
        /// <param name="lstComponents"></param>
        /// <param name="bundle"></param>
        /// <param name="result"></param>
        /// <returns></returns>
        IStatus ValidateComponentsAsBundle(List<IComponent> lstComponents, IBundle bundle, ref IBundleValidation result);

        /// <summary>
        /// Exports a system readme that will show release notes for all bundles in the repository.
        /// </summary>
        /// <param name="repository"></param>
        /// <returns></returns>
        IStatus BRIVOVOReadme(IRepository repository, String strOutFile);

        /// <summary>
        /// Modifies the temporary output directory the app will use to hold call executables, batch files, and cab archives.
        /// </summary>
        /// <param name="strTarget"></param>
        /// <returns></returns>
        IStatus SetTemporaryDirectoryLocation(string strTarget);

        /// <summary>
        /// Sets the web proxy that this app will use to check for updates and to download components.
        /// </summary>
        /// <param name="proxy"></param>
        /// <returns></returns>
        IStatus SetProxy(IWebProxy proxy);

        /// <summary>
        /// Gets the web proxy that this app is currently using.
        /// </summary>
        /// <returns></returns>
        IStatus GetProxy(ref IWebProxy proxy);

        /// <summary>
        /// Method to save a repository and all of the listed components to a specified location.
        /// </summary>
        IStatus SaveRepositoryXML(String strTarget, String strBaseLocation, IRepository repository);

        /// <summary>
        /// Method used to validate list of bundles for export as SUU's.
        /// </summary>
        /// <returns></returns>
        IStatus ValidateBundlesAreSuitableForSUUExport(List<IBundle> lstBundles, ref Dictionary<IBundle, IBundleValidation> dicValidationResults); 

        /// <summary>
        /// Method used to export a list of bundles to SUU exportable components and a catalog package.  
        /// The ref'ed outputRepository object will contain all of the information needed for creating the SUU.
        /// </summary>
        /// <param name="lstBundles"></param>
        /// <param name="outputRepository"></param>
        /// <returns></returns>
        IStatus CreateSUURepository(List<IBundle> lstBundles, ref IRepository outputRepository, ref Dictionary<IBundle, IBundleValidation> dicValidationReports);

        /// <summary>
        /// Sets the controller to save all output to a log file instead of the command window
        /// Expects a writer for the output log file.
        /// </summary>
        /// <param name="twLogWriter"></param>
        /// <returns></returns>
        IStatus SetLogOutputFilePath(System.IO.TextWriter twLogWriter);

        /// <summary>
        /// Modifies the located repository and enforces the bundle's unique ID, if the repository is not found, creates a new repo.
        /// </summary>
        /// <param name="strNewBundleID"></param>
        /// <param name="bundle"></param>
        /// <returns></returns>
        IStatus UpdateBundleID(String strNewBundleID, ref IBundle bundle);
    }
}
