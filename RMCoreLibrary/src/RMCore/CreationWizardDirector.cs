namespace RMCoreLibrary.RMCore
{
    using System;
    using System.Windows;
    using System.Windows.Data;
    using ControlLibrary.Controls.Dialog;
    using RMCoreLibrary.CreationWizard;
    using RMCoreLibrary.CreationWizard.ViewModels;
    using RMDataModels;

    /// <summary>
    /// This Class is used to hold Creation Scenario.
    /// </summary>
    public class CreationWizardDirector : IDisposable
    {
        #region Private Variables
        /// <summary>
        /// Set by each Launch method right before LaunchCreateWizard, which reads it; calling
        /// LaunchCreateWizard directly before any Launch method leaves it null.
        /// </summary>
        private CreationScenarioFactory scenarioFactory;
        #endregion

        /// <summary>
        /// Enumeration that has various types of repository creation.
        /// </summary>
        public enum CreationWizardScenarioEnum
        {
            /// <summary>
            /// This is for Generic Selection.
            /// </summary>
            Generic,

            /// <summary>
            /// This is for OME Selection.
            /// </summary>
            OME,

            /// <summary>
            /// This is for vCenter.
            /// </summary>
            vCenter,

            /// <summary>
            /// This is for client.
            /// </summary>
            Client,

            /// <summary>
            /// This is for Load.
            /// </summary>
            Load,

            /// <summary>
            /// This is to set default.
            /// </summary>
            SetDefault,

            /// <summary>
            /// This is to set comparison.
            /// </summary>
            SetCompare,

            /// <summary>
            /// This is to set source repository.
            /// </summary>
            SetSourceRepo
        }

        /// <summary>
        /// This method launches the Client Creation Wizard.
        /// </summary>
        public void LaunchClientCreateWizard()
        {
            this.scenarioFactory = new ClientScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.Client);
        }

        /// <summary>
        /// This method launches the Generic Creation Wizard.
        /// </summary>
        public void LaunchGenericCreateWizard()
        {
            this.scenarioFactory = new GenericScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.Generic);
        }

        /// <summary>
        /// This method launches the OME Creation Wizard.
        /// </summary>
        public void LaunchOMECreateWizard()
        {
            this.scenarioFactory = new OmeScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.OME);
        }

        /// <summary>
        /// This method launches the vCenter Creation Wizard.
        /// </summary>
        public void LaunchVCenterCreateWizard()
        {
            this.scenarioFactory = new VCenterScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.vCenter);
        }

        /// <summary>
        /// This method launches the Load Wizard.
        /// It is not part of creation wizard, however we have used it here.
        /// </summary>
        public void LaunchLoadWizard()
        {
            this.scenarioFactory = new LoadRepositoryScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.Load);
        }

        /// <summary>
        /// This method launches the Set Default Repo Wizard.
        /// It is not part of creation wizard, however we have used it here.
        /// </summary>
        public void LaunchSetDefaultWizard()
        {
            this.scenarioFactory = new SetDefaultRepositoryScenarioFactory();
            LaunchCreateWizard(CreationWizardScenarioEnum.SetDefault);
        }

        /// <summary>
        /// This method launches the Set Compare Repo Wizard.
        /// It is not part of creation wizard, however we have used it here.
        /// </summary>
        public void LaunchSetCompareWizard()
        {
            this.scenarioFactory = new SetCompareRepositoryScenarioFactory();
            // Passes SetSourceRepo, not SetCompare, for this wizard.
            LaunchCreateWizard(CreationWizardScenarioEnum.SetSourceRepo);
        }

        /// <summary>
        /// This function takes a particular scenario as input 
        /// and performs its specific operation.
        /// </summary>
        /// <param name="cwScenarioType">This is CreationWizardScenario types.</param>
        public void LaunchCreateWizard(CreationWizardScenarioEnum cwScenarioType)
        {
            RMCoreLibrary.CreationWizard.CreationWizard creationWizardWindow;
            creationWizardWindow = new RMCoreLibrary.CreationWizard.CreationWizard(); 
            creationWizardWindow.CwViewModel = new CreationWizardViewModel();
            // The scenario is built anew on each launch, so every wizard opening starts from
            // freshly assembled steps and rules.
            creationWizardWindow.CwViewModel.CreationScenario = scenarioFactory.GetScenario();
            DialogBox creationWizardBox = new DialogBox
            {
                Title = "Repository Properties", 
                EnableDoNotShowThisAgain = false,
                IconType = IconType.IT_Hidden, 
                ResizeMode = ResizeMode.NoResize, 
                HorizontalContentAlignment = HorizontalAlignment.Stretch,
                VerticalContentAlignment = VerticalAlignment.Stretch
            };
            // OneWay binding lets the dialog title follow the scenario's Title as steps change,
            // replacing the fixed "Repository Properties" set above.
            Binding bind = new Binding("Title") { Source = creationWizardWindow.CwViewModel.CreationScenario, Mode = BindingMode.OneWay };
            creationWizardBox.SetBinding(System.Windows.Window.TitleProperty, bind);
            creationWizardBox.MainContent = creationWizardWindow;

            // Modal call; it returns only after the dialog closes, so the wizard has finished by
            // the time the Launch method returns.
            creationWizardBox.ShowDialog();
        }

        /// <summary>
        /// Releasing the resources to avoid memory leakage.
        /// </summary>
        public void Dispose()
        {
            // Releases the shared wizard model manager from the ModelManager singleton, so models
            // obtained from it in any open wizard must not be used after this.
            ModelManager.Instance.DisposeCreationWizardModelManager();
        }
    }
    
}
