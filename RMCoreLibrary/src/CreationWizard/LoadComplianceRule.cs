/*
 * Builds a compliant repository by checking an inventory against the source repository chosen
 * earlier in the wizard, then runs the next rule in the chain. Execute picks one of three
 * inventory sources: a generic inventory file converted through an XSL transform, OpenManage
 * Essentials inventory, or a vCenter inventory gathered through a please-wait dialog. The
 * inventory XML from that source goes to InvCompliancePleaseWaitViewModel. Its output repository
 * is stored on the matching data model as CompliantRepo for later rules to read; an empty result
 * is deleted and reported. UseVCenter and the data model fields must be set before Execute is
 * called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;
using System.Xml.Xsl;
using System.Xml;

using RMCoreLibrary.RMCore;
using System.Windows;

using RMDataModels;

using RepositoryManager.Utilities;
using RepositoryController.Objects;
using Interfaces.Applications;
using Interfaces.Applications.Objects;

using QuabeDor.Dialogs;
using ControlLibrary.Controls.Dialog;

using RollingLog;

namespace RMCoreLibrary.CreationWizard
{
    public class LoadComplianceRule : IRmCoreRule
    {
        /// <summary>
        /// BundleHeader is passed unchanged to every compliance view model this rule creates.
        /// </summary>
        public string Reponame = string.Empty;
        public string BundleHeader = string.Empty;

        /// <summary>
        /// Rule run after a successful Execute; its own return value is ignored here.
        /// </summary>
        private IRmCoreRule nextRule;

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }

        public GenericInventoryDataModel GenInvdataModel;
        public OMEInvDataModel invDatamodel;
        public VCenterInventoryDataModel VCenterInvDatamodel;

        /// <summary>
        /// Selects the vCenter path in Execute; when false, the generic file model is used if it is
        /// set, and the OME model otherwise.
        /// </summary>
        public bool UseVCenter = false;

        /// <summary>
        /// Returns true only after a compliant repository was stored on the data model for the
        /// chosen source and the next rule, if any, has run; failures return false, mostly after a
        /// message box, while exceptions from the XSL conversion propagate.
        /// </summary>
        public bool Execute()
        {
            // Source repository picked earlier in the wizard; the inventory is checked against it.
            SourceRepositoryDataModel srcrepMdl = ModelManager.Instance.GetCreationWizardModelManager().GetSourceRepositoryDataModel();

            if (UseVCenter == false)
            {
                if (GenInvdataModel != null)
                {
                    // Placeholder only; ConvertIc2LormetoXml replaces it through the ref parameter
                    // with the transformed document.
                    XDocument xmlInventoryDoc = new XDocument();

                    ConvertIc2LormetoXml(GenInvdataModel.InventoryPath, ref xmlInventoryDoc);

                    if (xmlInventoryDoc == null || xmlInventoryDoc.Root == null)
                    {
                        RollingTrace.TraceError("Error loading generic inventory XML file");
                        return false;
                    }

                    // Kept on the model so LoadRepoRule can save it in the refresh record.
                    GenInvdataModel.InventoryXML = xmlInventoryDoc;

                    // The final false flag marks a non-vCenter run; the vCenter branch passes
                    // true.
                    InvCompliancePleaseWaitViewModel compliancePwd = new InvCompliancePleaseWaitViewModel(xmlInventoryDoc, srcrepMdl.SourceRepository, BundleHeader, GenInvdataModel.repoNameDesc.Name, GenInvdataModel.repoNameDesc.Description, GenInvdataModel.GetAllDeviceUpdates, false);

                    PleaseWaitDialog dlgCompliance = new PleaseWaitDialog(compliancePwd);
                    var results = dlgCompliance.ShowDialog(); // Show Please wait dialog here
                    // ShowDialog returns a nullable bool; a null result counts as failure here,
                    // whereas GetOMEInventory and GetVCenterInventory treat null as success.
                    var result = results != null ? results.Value : false;
                    if (result == true && compliancePwd.bError == false)
                    {
                        GenInvdataModel.CompliantRepo = compliancePwd.outputRepository;

                        // The output repository already exists with an ID, so an empty one is
                        // deleted before the warning to keep it out of the store.
                        if (((Repository)GenInvdataModel.CompliantRepo).Components.Count == 0)
                        {
                            RMDataServiceLibrary.DataServiceAPI.DataServiceApi.Instance.DeleteRepository(Guid.Parse(GenInvdataModel.CompliantRepo.ID));
                            Torritix_MessageBox.Show("No compliant updates found in the selected repository.\nPlease select a different source repository and retry the operation.",
                                                 "Compliant updates",
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Warning);
                            return false;
                        }

                        // The next rule's result is ignored; this rule reports success once its
                        // own repository is stored.
                        if (nextRule != null)
                        {
                            nextRule.Execute();
                        }
                        return true;
                    }
                    else
                    {
                        // Reached when the dialog ended without a true result or the view model
                        // set bError.
                        Torritix_MessageBox.Show("Error parsing inventory data from file", "Creating new repository", MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
                else if (string.IsNullOrEmpty(invDatamodel.OMEHost) == false && invDatamodel.UseOMEDBMethod == false || GetOMEInventory())
                {
                    InvCompliancePleaseWaitViewModel compliancePwd = new InvCompliancePleaseWaitViewModel(invDatamodel.OMEInventoryXML, srcrepMdl.SourceRepository, BundleHeader, invDatamodel.repoNameDesc.Name, invDatamodel.repoNameDesc.Description, invDatamodel.GetAllDeviceUpdates, false);

                    PleaseWaitDialog dlgCompliance = new PleaseWaitDialog(compliancePwd);
                    var results = dlgCompliance.ShowDialog(); // Show Please wait dialog here
                    var result = results != null ? results.Value : false;
                    if (result == true && compliancePwd.bError == false)
                    {
                        invDatamodel.CompliantRepo = compliancePwd.outputRepository;

                        // A null output is checked here before the cast below.
                        if (invDatamodel.CompliantRepo == null)
                        {
                            RollingTrace.TraceError("Error creating compliant OME repository.");
                            return false;
                        }

                        if (((Repository)invDatamodel.CompliantRepo).Components.Count == 0)
                        {
                            RMDataServiceLibrary.DataServiceAPI.DataServiceApi.Instance.DeleteRepository(Guid.Parse(invDatamodel.CompliantRepo.ID));
                            Torritix_MessageBox.Show("No compliant updates found in the selected repository.\nPlease select a different source repository and retry the operation.",
                                                 "Compliant updates",
                                                 MessageBoxButton.OK,
                                                 MessageBoxImage.Warning);
                            return false;
                        }

                        if (nextRule != null)
                        {
                            nextRule.Execute();
                        }
                        return true;
                    }
                }

                // Reached when OME inventory could not be obtained, and also when the OME
                // compliance dialog did not succeed, since that case falls through to here.
                Torritix_MessageBox.Show("Error retrieving inventory from Torritix OpenManage Essentials", "Getting inventory", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            else if (GetVCenterInventory())
            {
                // The final true flag marks the vCenter run.
                InvCompliancePleaseWaitViewModel compliancePwd = new InvCompliancePleaseWaitViewModel
                                                                        (VCenterInvDatamodel.InvXML, 
                                                                        srcrepMdl.SourceRepository, 
                                                                        BundleHeader, 
                                                                        VCenterInvDatamodel.repoNameDesc.Name, 
                                                                        VCenterInvDatamodel.repoNameDesc.Description, 
                                                                        VCenterInvDatamodel.GetAllDeviceUpdates, 
                                                                        true);

                PleaseWaitDialog dlgCompliance = new PleaseWaitDialog(compliancePwd);
                var results = dlgCompliance.ShowDialog(); // Show Please wait dialog here
                var result = results != null ? results.Value : false;
                if (result == true && compliancePwd.bError == false)
                {
                    // A null output skips this empty check and goes straight to filtering.
                    if (compliancePwd.outputRepository != null && ((Repository)compliancePwd.outputRepository).Components.Count == 0)
                    {
                        RMDataServiceLibrary.DataServiceAPI.DataServiceApi.Instance.DeleteRepository(Guid.Parse(compliancePwd.outputRepository.ID));
                        Torritix_MessageBox.Show("No compliant updates found in the selected repository.\nPlease select a different source repository and retry the operation.",
                                             "Compliant updates",
                                             MessageBoxButton.OK,
                                             MessageBoxImage.Warning);
                        return false;
                    }

                    // Filtering changes the output repository in place and returns the same
                    // instance, so CompliantRepo and outputRepository refer to one object.
                    VCenterInvDatamodel.CompliantRepo = FilterWindowsBundles(compliancePwd.outputRepository);

                    if (VCenterInvDatamodel.CompliantRepo == null)
                    {
                        RollingTrace.TraceError("Error filtering out Windows bundles from final Torritix Management Appliance repository");
                        return false;
                    }

                    if (nextRule != null)
                    {
                        nextRule.Execute();
                    }
                    return true;
                }
            }

            // If we failed to return, then there was an error inventorying
            // Check if this is the error path
            if (VCenterInvDatamodel.InvXML == null)
            {
                // Only the vCenter path reaches here, since every non-vCenter branch returns
                // earlier. GetVCenterInventory stores InvXML when it has already shown its own
                // no-systems message, so this message appears only while InvXML is still null.
                Torritix_MessageBox.Show("Error retrieving inventory from Torritix Management Virtual Appliance.\nPlease check logs for details.", "Torritix Management Virtual Appliance inventory", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            return false;
        }

        /// <summary>
        /// Collects OME inventory only when OME is installed; returns true and stores the document
        /// on invDatamodel after a successful dialog, false otherwise.
        /// </summary>
        private bool GetOMEInventory()
        {
            if(InvCollectors.OMEInventory.OMEInstalled())
            {
                XDocument inventoryDoc = null;

                //Need to create inventory
                OMEPleaseWaitViewModel InventoryPwd = new OMEPleaseWaitViewModel(false, ref inventoryDoc);
                PleaseWaitDialog dlg = new PleaseWaitDialog(InventoryPwd);

                var results = dlg.ShowDialog(); // Show Please wait dialog here
                // Here a null dialog result counts as success, so only bError can reject it.
                var result = results != null ? results.Value : true;
                if(result == true && InventoryPwd.bError == false)
                {
                    // inventoryDoc holds whatever the view model constructor assigned through its
                    // ref parameter.
                    invDatamodel.OMEInventoryXML = inventoryDoc;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Removes from inputRepo, in place, every bundle whose OSType is not "windows" (compared
        /// lower-cased), together with the components tied to it, and returns the same repository.
        /// Example: bundles with OSType "Windows", "Linux" and "windows" leave the two Windows
        /// bundles, while the Linux bundle and its components are removed.
        /// </summary>
        private IRepository FilterWindowsBundles(IRepository inputRepo)
        {
            // Get all non-Windows bundles (we only include Linux bundles when inventorying)
            IEnumerable<IBundle> winBundles = ((Repository)inputRepo).Bundles.Where(bundle => bundle.OSType.ToLower() != "windows".ToLower());

            foreach(IBundle bundle in winBundles)
            {
                // Get all components tied to this bundle
                Bundle winBundle = (Bundle)bundle;
                // The component list is taken before the bundle is removed, so those components
                // can still be removed from the repository afterwards.
                ICollection<IComponent> winComponents = ((Bundle)bundle).Components;

                // Remove this bundle from our repository
                ((Repository)inputRepo).RemoveBundle(ref winBundle);

                // Remove all components tied to this bundle and removed from repository
                foreach(IComponent winComponent in winComponents)
                {
                    // RemoveComponent takes a ref to a concrete Component, so each interface item
                    // is cast into a local first.
                    Component removeComponent = (Component)winComponent;
                    ((Repository)inputRepo).RemoveComponent(ref removeComponent);
                }
            }

            return inputRepo;
        }

        /// <summary>
        /// Gathers vCenter inventory only when the appliance host, vCenter host, vCenter user and
        /// vCenter password are all present; otherwise returns false without showing anything.
        /// </summary>
        private bool GetVCenterInventory()
        {
            if (string.IsNullOrEmpty(VCenterInvDatamodel.SpectreHost) == false &&
                string.IsNullOrEmpty(VCenterInvDatamodel.VCHost) == false &&
                string.IsNullOrEmpty(VCenterInvDatamodel.VCUsername) == false &&
                VCenterInvDatamodel.VCHostPass != null)
            {
                //Show Get inventory window and get host details
                SpectrePleaseWaitViewModel pwdModel = new SpectrePleaseWaitViewModel(VCenterInvDatamodel.SpectreHost, 
                                                                                    VCenterInvDatamodel.VCHost, 
                                                                                    VCenterInvDatamodel.VCUsername, 
                                                                                    VCenterInvDatamodel.SpectreHostPass, 
                                                                                    VCenterInvDatamodel.VCHostPass, 
                                                                                    VCenterInvDatamodel.HostList);

                pwdModel.UseAdminMode = VCenterInvDatamodel.NeedAdminHeader;

                PleaseWaitDialog dlgCompliance = new PleaseWaitDialog(pwdModel);
                var results = dlgCompliance.ShowDialog(); // Show Please wait dialog here
                // A null dialog result counts as success here.
                var result = results != null ? results.Value : true;

                // Host errors are copied whatever the outcome, so LoadRepoRule can list the failed
                // hosts in its report.
                if (pwdModel.HostErrorlist != null)
                {
                    VCenterInvDatamodel.SpectreHostErrorList = pwdModel.HostErrorlist;
                }

                if (result == true && pwdModel.bError == false)
                {
                    VCenterInvDatamodel.InvXML = pwdModel.m_invXML;
                    return true;
                }
                else if (pwdModel.m_invXML.Descendants("System").Count() <= 0)
                {
                    // In this case we did not encounter a fatal error, however we did not get a successful inventory for any systems
                    VCenterInvDatamodel.InvXML = pwdModel.m_invXML;
                    // The XML is stored even though no systems were found, so Execute sees a
                    // non-null InvXML and skips its second error message.
                    Torritix_MessageBox.Show("No systems with inventory found.\nPlease try again with different Torritix Management Appliance Host.", "Torritix Management Virtual Appliance inventory", MessageBoxButton.OK, MessageBoxImage.Error);
                }
            }
            return false;
        }

        /// <summary>
        /// Applies Ic2Lormeto.xsl from the assembly folder to the inventory file and replaces lormetoXmlDoc
        /// with the parsed result.
        /// </summary>
        public static void ConvertIc2LormetoXml(string strIcXmlPath, ref XDocument lormetoXmlDoc)
        {
            // The stylesheet is expected next to the executing assembly, located through its
            // CodeBase.
            string executableLocation = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().GetName().CodeBase), "Ic2Lormeto.xsl");

            XmlReaderSettings readerSettings = new XmlReaderSettings();
            // DTDs are ignored and no resolver is set, so the input file cannot pull in external
            // DTDs or entities.
            readerSettings.DtdProcessing = DtdProcessing.Ignore;
            readerSettings.XmlResolver = null;

            XPathDocument icXmlPath;
            // The reader is opened outside the try block, so a missing or malformed input file
            // throws straight to the caller.
            using (XmlReader reader = XmlReader.Create(strIcXmlPath, readerSettings))
            {
                icXmlPath = new XPathDocument(reader);
            }
            StringWriter stringWriter = new StringWriter();
            XmlWriterSettings settings = new XmlWriterSettings();

            settings.Encoding = Encoding.UTF8;
            settings.Indent = true;
            settings.OmitXmlDeclaration = false;

            // Output goes to an in-memory string as indented UTF-8 with a declaration, and is
            // parsed back below.
            XmlWriter writer = XmlWriter.Create(stringWriter, settings);
            XslCompiledTransform transform = new XslCompiledTransform();

            try
            {

                transform.Load(executableLocation);
                writer.WriteStartDocument();
                transform.Transform(icXmlPath, null, writer);

                if (lormetoXmlDoc == null)
                {
                    lormetoXmlDoc = new XDocument();
                }

                // Any document the caller passed in is replaced by the parsed transform output,
                // not merged with it.
                lormetoXmlDoc = XDocument.Parse(stringWriter.ToString());
            }
            catch(Exception e)
            {
                throw e;
            }
        }

    }
}
