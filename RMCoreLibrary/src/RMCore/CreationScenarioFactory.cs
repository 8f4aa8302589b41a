using System.Collections;
using System.Collections.Generic;
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMCoreLibrary.CreationWizard.UserControls;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;

namespace RMCoreLibrary.RMCore
{
    /// <summary>
    /// Base of the wizard factories: builds the shared steps, each with its view, view model and
    /// the data model the creation wizard model manager holds for this run.
    /// </summary>
    public abstract class CreationScenarioFactory
    {
        /// <summary>
        /// Models of the steps built so far, in step order; the summary step shows this list.
        /// </summary>
        protected IList dataModelList = new List<object>();

        protected CreationWizardModelManager cwModelManager = ModelManager.Instance.GetCreationWizardModelManager();

        public abstract CreationScenario GetScenario();

        protected void AddDataModel(object dataModel)
        {
            this.dataModelList.Add(dataModel);
        }

        protected CreationStep GetNameDescriptionStep()
        {
            NameDescription view = new NameDescription();
            view.NameDescriptionViewModel = new NameDescriptionViewModel { StepModel = this.cwModelManager.GetNameDescriptionDataModel() };
            return this.CreateStep("Name", view, view.NameDescriptionViewModel);
        }

        protected CreationStep GetSourceRepositoryStep()
        {
            SourceRepository view = new SourceRepository();
            view.SourceRepoViewModel = new SourceRepositoryViewModel { StepModel = this.cwModelManager.GetSourceRepositoryDataModel() };
            return this.CreateStep("Source", view, view.SourceRepoViewModel);
        }

        /// <summary>
        /// The settings variant of the source step; its view marks the view model as a setting.
        /// </summary>
        protected CreationStep GetSourceRepositorySettingStep()
        {
            SourceRepositorySetting view = new SourceRepositorySetting();
            view.SourceRepoViewModel = new SourceRepositoryViewModel { StepModel = this.cwModelManager.GetSourceRepositoryDataModel() };
            return this.CreateStep("Source", view, view.SourceRepoViewModel);
        }

        protected CreationStep GetBrandingStep()
        {
            BrandingView view = new BrandingView();
            view.BrandingVM = new BrandingViewModel { StepModel = this.cwModelManager.GetBrandingDataModel() };
            return this.CreateStep("Branding", view, view.BrandingVM);
        }

        protected CreationStep GetLineofBusinessStep()
        {
            LineofBusiness view = new LineofBusiness();
            view.LbViewModel = new LineofBusinessViewModel { StepModel = this.cwModelManager.GetLineofBusinessDataModel() };
            return this.CreateStep("Line of Business", view, view.LbViewModel);
        }

        protected CreationStep GetOsSelectStep()
        {
            OsSelect view = new OsSelect();
            view.OSViewModel = new OsSelectViewModel { StepModel = this.cwModelManager.GetOsSelectDataModel() };
            return this.CreateStep("Operating System", view, view.OSViewModel);
        }

        protected CreationStep GetSystemModelStep()
        {
            SystemModel view = new SystemModel();
            view.SystemModelViewModel = new SystemModelViewModel { StepModel = this.cwModelManager.GetSystemDataModel() };
            return this.CreateStep("Systems", view, view.SystemModelViewModel);
        }

        protected CreationStep GetBundleStep()
        {
            BundleView view = new BundleView();
            view.BundleViewModel = new BundleViewModel { StepModel = this.cwModelManager.GetBundleDataModel() };
            return this.CreateStep("Bundles", view, view.BundleViewModel);
        }

        protected CreationStep GetAddnComponentStep()
        {
            AddnComponent view = new AddnComponent();
            view.AddnComponentViewModel = new AddnComponentViewModel { StepModel = this.cwModelManager.GetAddnComponentDataModel() };
            return this.CreateStep("Additional Components", view, view.AddnComponentViewModel);
        }

        /// <summary>
        /// The summary shows the models of all steps registered with AddDataModel; it is not
        /// registered itself.
        /// </summary>
        protected CreationStep GetSummaryStep()
        {
            Summary view = new Summary();
            SummaryDataModel summaryDataModel = this.cwModelManager.GetSummaryDataModel();
            summaryDataModel.DataModelList = this.dataModelList;
            view.SummaryViewModel = new SummaryViewModel { StepModel = summaryDataModel };
            return new CreationStep { StepName = "Summary", StepView = view, StepViewModel = view.SummaryViewModel, StepModel = summaryDataModel };
        }

        /// <summary>
        /// Fills the source model's bundles and systems for the chosen filters when leaving the step.
        /// </summary>
        protected static CreationStep AddBundleSystemRule(CreationStep inputStep)
        {
            inputStep.CreationRule = new GetBundlesSystemRule();
            return inputStep;
        }

        /// <summary>
        /// Works out the bundles of the selected systems when leaving the step.
        /// </summary>
        protected static CreationStep AddSelectedBundlesRule(CreationStep inputStep)
        {
            inputStep.CreationRule = new GetSelectedBundlesRule();
            return inputStep;
        }

        /// <summary>
        /// Gathers the bundles chosen per system when leaving the step.
        /// </summary>
        protected static CreationStep AddSetSelectedBundlesRule(CreationStep inputStep)
        {
            inputStep.CreationRule = new SetSelectedBundlesRule();
            return inputStep;
        }

        private CreationStep CreateStep(string stepName, System.Windows.Controls.UserControl view, CreationStepViewModel viewModel)
        {
            CreationStep creationStep = new CreationStep { StepName = stepName, StepView = view, StepViewModel = viewModel, StepModel = viewModel.StepModel };
            this.AddDataModel(creationStep.StepModel);
            return creationStep;
        }
    }
}
