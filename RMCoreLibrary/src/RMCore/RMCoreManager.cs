/*
 * Creates the shared event handler once, when the singleton is built, which hooks the
 * application's shared events. It also hands out one creation wizard director that is made on
 * first request and then reused.
 */
using System.Windows.Forms;
using ControlLibrary.Controls.Dialog;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;
using RMCoreLibrary;
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMCoreLibrary.CreationWizard.Scenarios;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMCoreLibrary.RMCore;
using RMDataModels;
using RMDataServiceLibrary;
using RollingLog;
using MessageBox = ControlLibrary.Controls.Dialog.Torritix_MessageBox;

namespace RMCoreLibrary.RMCore
{
    public class RMCoreManager 
    {
        public static RMCoreManager Instance = new RMCoreManager();
        private RMCoreManager()
        {
            this.sharedEventHandler = new SharedEventHandler();
        }

        public CreationWizardDirector GetCreationWizard()
        {
            // The director is created on first call and cached in the field, so every later
            // caller, including each wizard handler in SharedEventHandler, gets this same
            // instance.
            return this.creationWizardDirector ?? (this.creationWizardDirector = new CreationWizardDirector());
        }
        private ModelManager modelManager = ModelManager.Instance;
        private SharedEventHandler sharedEventHandler;

        private CreationWizardDirector creationWizardDirector;
    }
}
