/*
 * Builds the vCenter repository creation wizard as six steps added in order: name and description,
 * source repository, vCenter inventory, branding, system model and summary. Step builders share
 * data models through cwModelManager. The inventory model is linked to the source repository and
 * name/description models, and the summary rules read the same inventory model. The scenario is
 * given step positions and the inventory model after all steps are added.
 */
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMCoreLibrary.CreationWizard.Scenarios;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;
using RMLibrary;

namespace RMCoreLibrary.RMCore
{
    public class VCenterScenarioFactory : CreationScenarioFactory
    {
        private CreationScenario creationScenario;
        private VCenterInventoryDataModel vcenterDataModel = null;


        public override CreationScenario GetScenario()
        {
            //create Scenario based on steps
            this.creationScenario = new VCenterScenario();
            // Steps are kept in AddStep order, so moving these calls also changes what the
            // position fields set below refer to.
            this.creationScenario.AddStep(this.GetNameDescriptionStep());

            this.creationScenario.AddStep(AddSourceLoadRules(this.GetSourceRepositoryStep()));

            //**** inventory step
            this.creationScenario.AddStep(this.GetVCenterInventoryStep());

            //update the OsSelection
            cwModelManager.GetOsSelectDataModel().OSSelected = OsSelection.Windows;

            // The OS selection is set to Windows just before this, so the branding and system
            // steps that follow see that value (its rule maps it to the OS filter by name).
            this.creationScenario.AddStep(AddBundleSystemRule(this.GetBrandingStep()));

            // Each Add* helper returns the step it was given, so the rule setup happens inline
            // with adding.
            this.creationScenario.AddStep(AddSelectedBundlesRule(this.GetSystemModelStep()));
            this.creationScenario.AddStep(AddVCSummaryRules(this.GetSummaryStepforVCenter()));

            ((VCenterScenario)this.creationScenario).SourceIndex = 2;
            ((VCenterScenario)this.creationScenario).FormIndex = 3;
            ((VCenterScenario)this.creationScenario).SummaryIndex = 5;
            ((VCenterScenario)this.creationScenario).VCenterInvDataModel = vcenterDataModel;
            
            return this.creationScenario;
        }

        /// <summary>
        /// Builds the inventory step and stores its data model in the field. The model is linked to
        /// the shared source repository and name/description models so it can read them later.
        /// </summary>
        private CreationStep GetVCenterInventoryStep()
        {
            CreationStep creationStep = new CreationStep();
            VCenterInventory viewStep = new VCenterInventory();
            viewStep.VCenterInvViewModel = new VCenterInventoryViewModel();
            vcenterDataModel = cwModelManager.GetVCenterInventoryDataModel();
            vcenterDataModel.sourceRepoDataModel = cwModelManager.GetSourceRepositoryDataModel();
            viewStep.VCenterInvViewModel.StepModel = vcenterDataModel as VCenterInventoryDataModel;
            creationStep.StepView = viewStep;
            creationStep.StepViewModel = viewStep.VCenterInvViewModel;
            creationStep.StepName = "System Inventory";
            creationStep.StepModel = viewStep.VCenterInvViewModel.StepModel;
           
           
            AddDataModel(creationStep.StepModel);
            
            NameDescriptionDataModel nameDes = this.cwModelManager.GetNameDescriptionDataModel();
            
            ((VCenterInventoryDataModel)creationStep.StepModel).repoNameDesc = nameDes;

            // Building this step also sets Include11GPlus on the shared system data model, which
            // is a side effect that the later system steps see.
            cwModelManager.GetSystemDataModel().Include11GPlus = true;

            return creationStep;
        }

        /// <summary>
        /// The summary step's rule chain runs in order: load the source repository, then check
        /// compliance against vCenter bundles, then load the repository. Both later rules use the
        /// shared vCenter inventory model.
        /// </summary>
        protected CreationStep GetSummaryStepforVCenter()
        {
            CreationStep creationStep = new CreationStep();
            Summary step = new Summary();
            step.SummaryViewModel = new SummaryViewModel();

            SummaryDataModel summaryDataModel = this.cwModelManager.GetSummaryDataModel();
            // The summary model takes the factory's current dataModelList reference at build time.
            summaryDataModel.DataModelList = this.dataModelList;

            step.SummaryViewModel.StepModel = summaryDataModel;
            creationStep.StepView = step;
            creationStep.StepViewModel = step.SummaryViewModel;
            creationStep.StepName = "Summary";
            creationStep.StepModel = step.SummaryViewModel.StepModel;

            LoadSourceRepositoryRule loadSourceRule = new LoadSourceRepositoryRule();

            LoadComplianceRule invComplianceRule = new LoadComplianceRule();
            invComplianceRule.BundleHeader = "vCenter plug-in bundle for";
            invComplianceRule.VCenterInvDatamodel = this.cwModelManager.GetVCenterInventoryDataModel();
            invComplianceRule.UseVCenter = true;
                            

            LoadRepoRule invLoadRepoRule = new LoadRepoRule();
            invLoadRepoRule.dmodel = (SummaryDataModel)step.SummaryViewModel.StepModel;
            invLoadRepoRule.UseVcenter = true;
            invLoadRepoRule.VCenterInvDatamodel = this.cwModelManager.GetVCenterInventoryDataModel();

            loadSourceRule.NextRule = invComplianceRule;
            invComplianceRule.NextRule = invLoadRepoRule;
            creationStep.CreationRule = loadSourceRule;

            return creationStep;
        }


        /// <summary>
        /// Wraps the step's existing rule chain. The inventory check runs first, with the old chain
        /// as NextRule and CreateRepositoryRule as AltRule. This must be called after the summary
        /// rules are set, or NextRule is null.
        /// </summary>
        protected static CreationStep AddVCSummaryRules(CreationStep inputStep)
        {
            CheckVCenterInventoryRule checkIfNoSupportedSAsExistRule = new CheckVCenterInventoryRule();
            checkIfNoSupportedSAsExistRule.UseInventory = true;
            checkIfNoSupportedSAsExistRule.AltRule = new CreateRepositoryRule();
            checkIfNoSupportedSAsExistRule.NextRule = inputStep.CreationRule;

            inputStep.CreationRule = checkIfNoSupportedSAsExistRule;
            return inputStep;
        }


        /// <summary>
        /// Replaces any rule already on the step with a lone source-repository load rule.
        /// </summary>
        protected static CreationStep AddSourceLoadRules(CreationStep inputStep)
        {
            LoadSourceRepositoryRule loadRule = new LoadSourceRepositoryRule();
            inputStep.CreationRule = loadRule;
            return inputStep;
        }

    }
}
