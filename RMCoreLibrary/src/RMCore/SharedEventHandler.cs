/*
 * Subscribes private handlers to the application-wide SharedEvents when constructed, and
 * RMCoreManager builds it once. The wizard handlers all fetch the director cached in
 * RMCoreManager, launch one wizard and then dispose it. The FTP handler loads the remote
 * repository behind a please-wait dialog, after a duplicate check and a connection check. The
 * update handler runs an update check behind another please-wait dialog, then shows an update
 * dialog or, on any exception, an error dialog. Three subscribed handlers have empty bodies, so
 * their events do nothing here.
 */
using ControlLibrary.Controls.Dialog;
using QuabeDor;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMCoreLibrary.RMCore;
using RMDataModels;
using RMLibrary;
using RollingLog;
using System;
using System.Windows;
using System.Windows.Forms;
using MessageBox = ControlLibrary.Controls.Dialog.Torritix_MessageBox;


namespace RMCoreLibrary.RMCore
{
    public class SharedEventHandler
    {
        /// <summary>
        /// Each construction adds one more subscription per event, so the handlers would run once
        /// per instance. RMCoreManager's private constructor keeps it to one.
        /// </summary>
        internal SharedEventHandler()
        {
            SharedEvents.OnCreateEmptyRepository += this.HandleCreateEmptyRepository;
            SharedEvents.OnCreateGenericRepository += this.HandleCreateGenericRepository;
            SharedEvents.OnCreateOmeRepository += this.HandleCreateOmeRepository;
            SharedEvents.OnCreateVCenterRepository += this.HandleCreateVCenterRepository;
            SharedEvents.OnCreateClientRepository += this.HandleCreateClientRepository;
            SharedEvents.OnRMUpdate += this.HandleRMUpdate;
            SharedEvents.OnInventoryRefresh += this.HandleInventoryRefresh;
            SharedEvents.OnAddRepository += this.HandleLoadRepository;
            SharedEvents.OnOpenFtp += this.HandleOpenFtp;
            SharedEvents.OnRMSettings += this.HandleSettings;
            SharedEvents.OnNewUpdates += this.HandleNewUpdates;
        }

       
        private void HandleCreateEmptyRepository()
        {
            CreateEmptyRepository createEmptyRepo = new CreateEmptyRepository();
            createEmptyRepo.HandleCreateEmptyRepository();

            ModelManager modelManager = ModelManager.Instance;
            // The refresh event is raised with null arguments after creation so that repository
            // lists pick up the new repository.
            SharedEvents.MyRepositoriesRefresh(null, null);
        }

        private void HandleCreateGenericRepository()
        {
            // The director is the shared one cached in RMCoreManager. Dispose is called once the
            // Launch call returns, and the same steps apply in each of the wizard handlers below.
            RMCoreManager manager = RMCoreManager.Instance;
            CreationWizardDirector director = manager.GetCreationWizard();
            director.LaunchGenericCreateWizard();
            director.Dispose();
        }

        private void HandleCreateOmeRepository()
        {
            RMCoreManager manager = RMCoreManager.Instance;
            CreationWizardDirector director = manager.GetCreationWizard();
            director.LaunchOMECreateWizard();
            director.Dispose();
        }

        private void HandleCreateVCenterRepository()
        {
            RMCoreManager manager = RMCoreManager.Instance;
            CreationWizardDirector director = manager.GetCreationWizard();
            director.LaunchVCenterCreateWizard();
            director.Dispose();
        }

        private void HandleCreateClientRepository()
        {
            RMCoreManager manager = RMCoreManager.Instance;
            CreationWizardDirector director = manager.GetCreationWizard();
            director.LaunchClientCreateWizard();
            director.Dispose();
        }

     

        private void HandleLoadRepository()
        {
            RMCoreManager manager = RMCoreManager.Instance;
            CreationWizardDirector director = manager.GetCreationWizard();
            director.LaunchLoadWizard();
            director.Dispose();
        }

        private void HandleOpenFtp()
        {
            IRepository repository = null;
            if (repository == null)
            {
                // The remote path is looked up among loaded repositories with an empty first
                // argument. If it is already loaded, the user is told so and nothing is loaded.
                if (LoadedRepositories.IsLoaded("" ,Utility.RemoteRepositoryPath, out repository ) == true)
                {
                    MessageBox.Show("Repository is already loaded!", "Duplicate Repository", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                    return;
                }

                //Check connection for the remote repository
                bool bIsConnected = CheckConnectionUtility.CheckConnection( Utility.RemoteRepositoryPath);
                // A failed connection check ends the handler here without a message of its own.
                if (!bIsConnected)
                {
                    return;
                }

                LoadPleaseWaitViewModel model = new LoadPleaseWaitViewModel(Utility.RemoteRepositoryPath, ref repository, true, true);
                PleaseWaitDialog pleaseWaitDialog = new PleaseWaitDialog(model);
                bool? dialogStatus = pleaseWaitDialog.ShowDialog();
                // A null dialog result counts the same as false and takes the cancelled branch.
                bool returnStatus = dialogStatus.HasValue ? dialogStatus.Value : false;
                if (returnStatus)
                {
                    // A true result alone does not prove success. A null repository or an empty
                    // Location is reported as a load error using the model's last error text.
                    if (repository == null  || string.IsNullOrEmpty(repository.Location))
                    {
                        MessageBox.Show(string.Format("Error loading repository.\n{0}", model.LastErrorMessage), "Loading Repository", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return;
                    }
                    LoadedRepositories.AddRepository(repository, true);

                    return;
                }
                else
                {
                    // dialog cancelled
                    MessageBox.Show("Loading repository is cancelled", "Load Repository", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
                }
            }
        }

        private void HandleRMUpdate()
        {
            try
            {
                RMLibrary.IRepositoryManagerInstaller updater = new RepositoryManagerInstaller();               

                QuabeDor.Dialog.UpdateDialog details = new QuabeDor.Dialog.UpdateDialog();

                // This gives time for Repository systems to check for updates.
                RMUpdatePleaseWaitViewModel model = new RMUpdatePleaseWaitViewModel();
                PleaseWaitDialog pleaseWaitDialog = new PleaseWaitDialog(model);
                bool? dialogStatus = pleaseWaitDialog.ShowDialog();
                bool returnStatus = dialogStatus.HasValue ? dialogStatus.Value : false;
                // A cancelled wait dialog or an error flagged by the model ends the update check
                // silently.
                if (returnStatus == false || model.bError == true)
                    return;
            
                details.UpdateNeeded = updater.isUpdateNeeded;
                // If any one of the version, release date or installer location is missing, the
                // dialog is set to show no update, with ErrorSet marking the failed check.
                if (string.IsNullOrEmpty(updater.SupportedVersion) || string.IsNullOrEmpty(updater.releaseDate)  || string. IsNullOrEmpty(updater.MsiLocation) )
                {
                    details.UpdateNeeded = false;
                    details.ErrorSet = true; // There was an error in the update check. So dont show critical error.
                }
                details.isCalledWithIn = true;
                details.ShowModal = true;
                
                details.SetPropertiesForUpdateDialog(updater.SupportedVersion, updater.ReadReleaseNotesfromVersionFile,
                                                    updater.InstalledVersion,updater.releaseDate,updater.MsiLocation);
                // The update details become the content of a shared host dialog, which is then
                // shown modally.
                DialogBox dialogBox = QuabeDor.Dialog.UpdateDialog.HostDialog;
                dialogBox.MainContent = details;
                dialogBox.ShowDialog();
            }
            catch (System.Exception exp)
            {
                // Any exception in the check or dialog setup is logged and then shown through the
                // error host dialog instead of propagating to the event source.
                RollingTrace.TraceError(exp.Message);

                DialogBox dialogBox = QuabeDor.Dialog.ErrorDialog.HostDialog;
                QuabeDor.Dialog.ErrorDialog errorDialog = new QuabeDor.Dialog.ErrorDialog(exp.Message);
                dialogBox.MainContent = errorDialog;
                dialogBox.ShowDialog();
            }
        }

        private void HandleInventoryRefresh()
        {
        }

        private void HandleSettings()
        {
        }
 
        private void HandleNewUpdates()
        {
         
        }



    }
}
