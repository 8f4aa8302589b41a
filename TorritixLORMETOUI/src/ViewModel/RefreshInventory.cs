/*
 * Collects a repository's inventory again from the source recorded for it and, if the inventory
 * differs from the stored one, updates the repository and saves the new inventory. Refresh reads
 * the refresh record, and Collect picks the way of gathering from the record's repository type.
 * The result is compared with the saved XML, and a compliance step run behind a wait dialog adds
 * the needed updates from the source repository. Only after that succeeds are the new inventory
 * saved and InventoryXML and NewInventoryAvailable set, so callers read them after Refresh
 * returns.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Linq;
using ControlLibrary.Controls.Dialog;
using Interfaces.Applications.Objects;
using QuabeDor.Dialog;
using QuabeDor.Dialogs;
using RepositoryController;
using RMDataServiceLibrary.RMDatabase.Create;
using RMDataServiceLibrary.RMDatabase.Read;
using RMDataServiceLibrary.RMDataStructure;

namespace Torritix.LORMETO.UI.ViewModel
{
    /// <summary>
    /// Collects a repository's inventory again from where it came from (an inventory file, the
    /// OpenManage Essentials console, or the vCenter plug-in appliance) and, when it changed,
    /// adds the updates the new inventory needs to the repository.
    /// </summary>
    public class RefreshInventory
    {
        private const string Title = "Refresh Inventory";

        public XDocument InventoryXML { get; private set; }
        public bool NewInventoryAvailable { get; private set; }

        public void Refresh(IRepository repository)
        {
            // The repository's ID string must parse as a Guid, or the Guid constructor throws.
            Guid repositoryId = new Guid(repository.ID);
            RepoRefreshCoreModel info = new ReadDbRepository().GetRepositoryRefreshInfo(repositoryId);
            if (info == null)
            {
                Torritix_MessageBox.Show("No inventory is recorded for this repository.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            XDocument inventory = Collect(info);
            // Null covers a cancelled or failed collection and a missing inventory file, and no
            // message is shown for these.
            if (inventory == null || inventory.Root == null)
                return;

            // The roots are compared structurally: the same names, attributes and content in the
            // same order count as unchanged, any difference in child order counts as changed, and
            // a record with no stored inventory always goes on to the update.
            if (!string.IsNullOrEmpty(info.InventoryXML) && XNode.DeepEquals(XDocument.Parse(info.InventoryXML).Root, inventory.Root))
            {
                Torritix_MessageBox.Show("The inventory has not changed since the repository was created or last refreshed.", Title, MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            // The updates come from the source repository recorded for this one, opened from the
            // database.
            IRepository source = Legacy2ApiBridge.OpenRepositoryFromDb(info.SourceRepository_ID);
            var compliance = new InvCompliancePleaseWaitViewModel(inventory, source, BundleHeader(info.Repo_Type), repository, info.GetAllDeviceUpdates, true, false);
            bool? done = new PleaseWaitDialog(compliance).ShowDialog();
            // A wait dialog that ends with false or null counts the same as a reported error, so
            // nothing is saved.
            if (done != true || compliance.bError)
            {
                Torritix_MessageBox.Show("Error updating the repository for the new inventory.", Title, MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // The host fields and source id are written back unchanged along with the new XML, so
            // the next refresh compares against this inventory.
            new CreateDbRefreshInfo().UpdateInventoryXML(repositoryId, info.Host, info.VCHost, info.SourceRepository_ID, inventory.ToString());
            InventoryXML = inventory;
            NewInventoryAvailable = true;
        }

        /// <summary>
        /// The header of the names of the bundles added, as the creation wizard of the
        /// repository's inventory source gives it.
        /// </summary>
        private static string BundleHeader(int repoType)
        {
            // Any type without its own case, including 0, gets the generic header.
            switch (repoType)
            {
                case 1:
                    return "OME bundle for";
                case 2:
                    return "vCenter plug-in bundle for";
                default:
                    return "Inv bundle for";
            }
        }

        /// <summary>
        /// The inventory as its source gives it now; null when it could not be collected or the
        /// user cancelled.
        /// </summary>
        private static XDocument Collect(RepoRefreshCoreModel info)
        {
            switch (info.Repo_Type)
            {
                case 0:
                    // For type 0 the recorded host is a file path; a file that no longer exists
                    // gives null without a message.
                    return File.Exists(info.Host) ? ConvertInventoryFile(info.Host) : null;
                case 1:
                    return CollectOme(info.Host);
                case 2:
                    return CollectVCenter(info.Host, info.VCHost);
                default:
                    return null;
            }
        }

        /// <summary>
        /// An inventory collector file, turned into the inventory layout as the creation wizard
        /// does it.
        /// </summary>
        private static XDocument ConvertInventoryFile(string path)
        {
            XDocument result = null;
            // The converter fills the ref argument; if it leaves it null, Refresh stops without a
            // message.
            RMCoreLibrary.CreationWizard.LoadComplianceRule.ConvertIc2LormetoXml(path, ref result);
            return result;
        }

        private static XDocument CollectOme(string host)
        {
            // The dialog starts with the recorded host, which the user may change along with the
            // credentials before collection.
            var credentials = new OMEHostCredentials { Host = host };
            if (!ShowDialog("OpenManage Essentials", credentials))
                return null;

            var collector = new OMEPleaseWaitViewModel(credentials.Host, credentials.UserName, credentials.Domain, credentials.Password);
            bool? done = new PleaseWaitDialog(collector).ShowDialog();
            // Inventory is returned only when the dialog returned true and the collector reports
            // no error.
            return done == true && !collector.bError ? collector.InvXML : null;
        }

        private static XDocument CollectVCenter(string applianceHost, string vCenterHost)
        {
            // Collection takes two runs: the first lists the hosts, and the second collects
            // inventory from that list with the same credentials.
            var credentials = new SpectreUserCredentials { SpectreHost = applianceHost, VCHost = vCenterHost };
            if (!ShowDialog("Torritix Management Virtual Appliance", credentials))
                return null;

            var hosts = new SpectrePleaseWaitViewModel(credentials.SpectreHost, credentials.VCHost, credentials.UserName,
                credentials.SpectreHostPassword, credentials.VCPassword, false) { UseAdminMode = credentials.NeedAdminHeader };
            bool? found = new PleaseWaitDialog(hosts).ShowDialog();
            // A missing or empty host list stops here, so the second run never starts with no
            // hosts.
            if (found != true || hosts.bError || hosts.HostList == null || hosts.HostList.Count == 0)
                return null;

            var collector = new SpectrePleaseWaitViewModel(credentials.SpectreHost, credentials.VCHost, credentials.UserName,
                credentials.SpectreHostPassword, credentials.VCPassword, hosts.HostList) { UseAdminMode = credentials.NeedAdminHeader };
            bool? done = new PleaseWaitDialog(collector).ShowDialog();
            return done == true && !collector.bError ? collector.m_invXML : null;
        }

        private static bool ShowDialog(string title, object content)
        {
            var dialog = new ControlLibrary.Controls.Dialog.DialogBox
            {
                Title = title,
                EnableDoNotShowThisAgain = false,
                IconType = IconType.Information,
                ResizeMode = ResizeMode.NoResize,
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch,
                WindowStartupLocation = WindowStartupLocation.CenterOwner,
                MainContent = content
            };
            // Only an explicit true counts as confirmation; a dialog closed any other way returns
            // false.
            return dialog.ShowDialog() == true;
        }
    }
}
