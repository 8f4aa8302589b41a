/*
 * Builds the step list for the generic repository scenario. GetScenario creates a new
 * GenericScenario, appends nine steps in a fixed order, and attaches rule objects to the source,
 * OS, system model, bundle and summary steps. The inventory step stores its data model in a field.
 * AddGenSummaryRules then fills that model with the name/description and source repository models,
 * and GetScenario hands it to the scenario. So the inventory step must be built before the summary
 * rules.
 */
namespace RMCoreLibrary.RMCore
{
    using RMCoreLibrary.CreationWizard;
    using RMCoreLibrary.CreationWizard.Rules;
    using RMCoreLibrary.CreationWizard.Scenarios;
    using RMDataModels;
    using RMCoreLibrary.CreationWizard.ViewModels;

    /// <summary>
    /// This class represents generic scenario.
    /// </summary>
    public class GenericScenarioFactory : CreationScenarioFactory
    {
        /// <summary>
        /// The creation scenario.
        /// </summary>
        private CreationScenario creationScenario;
        /// <summary>
        /// Set by GetGenericInventoryStep and read by AddGenSummaryRules and GetScenario; it is
        /// null until the inventory step has been built once.
        /// </summary>
        private GenericInventoryDataModel genericInvDataModel;

        /// <summary>
        /// Overriding the Base Class method to get the complete generic scenario.
        /// </summary>
        /// <returns>returns the scenario that is built up.</returns>
        public override CreationScenario GetScenario()
        {
            // Each call starts a fresh scenario and replaces the one kept from an earlier call.
            this.creationScenario = new GenericScenario();
            this.creationScenario.AddStep(this.GetNameDescriptionStep());
            this.creationScenario.AddStep(AddSourceLoadRules(this.GetSourceRepositoryStep()));
            // Must stay before the summary step: AddGenSummaryRules writes into
            // genericInvDataModel, which on a first call is still null until this step runs.
            this.creationScenario.AddStep(this.GetGenericInventoryStep());
            this.creationScenario.AddStep(GetBrandingStep());
            this.creationScenario.AddStep(AddBundleSystemRule(this.GetOsSelectStep()));
            this.creationScenario.AddStep(AddSelectedBundlesRule(this.GetSystemModelStep()));
            this.creationScenario.AddStep(AddSetSelectedBundlesRule(this.GetBundleStep()));
            this.creationScenario.AddStep(this.GetAddnComponentStep());
            this.creationScenario.AddStep(AddGenSummaryRules(this.GetSummaryStep()));
            this.creationScenario.SourceIndex = 2;
            this.creationScenario.FormIndex = 3;
            // Steps are added at positions 0 through 8, so 8 is the zero-based position of the
            // summary step, the ninth and last added.
            this.creationScenario.SummaryIndex = 8;

            ((GenericScenario)this.creationScenario).GenericInvDataModel = this.genericInvDataModel;

            return this.creationScenario;
        }

        /// <summary>
        /// This method builds the generic inventory step.
        /// </summary>
        /// <returns>returns CreationStep after Initializing all Step attributes.</returns>
        private CreationStep GetGenericInventoryStep()
        {
            CreationStep creationStep = new CreationStep();
            GenericInventory inventory = new GenericInventory();
            inventory.GenericInventoryViewModel = new GenericInventoryViewModel();
            
            // Keeping the model in the field lets the summary rules and the scenario share the
            // same instance that this step's view model edits.
            this.genericInvDataModel = this.cwModelManager.GetGenericInventoryDataModel();
            inventory.GenericInventoryViewModel.StepModel = this.genericInvDataModel;

            creationStep.StepView = inventory;
            creationStep.StepViewModel = inventory.GenericInventoryViewModel;
            creationStep.StepName = "Generic Inventory";
            creationStep.StepModel = inventory.GenericInventoryViewModel.StepModel;
            // Registers the step model with the factory as well as attaching it to the step.
            this.AddDataModel(creationStep.StepModel);
            return creationStep;
        }

        /// <summary>
        /// This method adds the rule for load repo.
        /// </summary>
        /// <param name="inputStep">The input step.</param>
        /// <returns>returns the CreationStep.</returns>
        protected static CreationStep AddSourceLoadRules(CreationStep inputStep)
        {
            LoadSourceRepositoryRule loadRule = new LoadSourceRepositoryRule();
            // The step holds a single rule, so this replaces any rule already set on it.
            inputStep.CreationRule = loadRule;
            return inputStep;
        }

        /// <summary>
        /// This method adds both the rules for data model and load repo.
        /// </summary>
        /// <param name="inputStep">The input step.</param>
        /// <returns>returns the CreationStep.</returns>
        protected CreationStep AddGenSummaryRules(CreationStep inputStep)
        {

            CheckGenericInvRule genericRule = new CheckGenericInvRule();
            genericRule.UseInventory = true;
            genericRule.AltRule = new CreateRepositoryRule();
            // Links the name/description and source repository models into the inventory model so
            // the rules below can read them through it.
            this.genericInvDataModel.repoNameDesc = cwModelManager.GetNameDescriptionDataModel();
            this.genericInvDataModel.sourceRepoDataModel = cwModelManager.GetSourceRepositoryDataModel();
            LoadRepoRule createRule = new LoadRepoRule();
            LoadComplianceRule complianceBundleRule = new LoadComplianceRule();
            complianceBundleRule.BundleHeader = "Inv bundle for";
            complianceBundleRule.GenInvdataModel = cwModelManager.GetGenericInventoryDataModel();
            createRule.GenInvDataModel = cwModelManager.GetGenericInventoryDataModel();
            createRule.dmodel = cwModelManager.GetSummaryDataModel();
            complianceBundleRule.NextRule = createRule;
            // The chain runs genericRule, then complianceBundleRule, then createRule through
            // NextRule links, with CreateRepositoryRule as genericRule's alternative; the step
            // stores only the head of the chain.
            genericRule.NextRule = complianceBundleRule;
            inputStep.CreationRule = genericRule;
            return inputStep;
        }
    }
}
