/*
 * Assembles a seven-step wizard scenario: name and description, source repository, inventory,
 * branding, OS selection, system model and summary, with rules attached to several of the steps.
 * GetOmeInventoryStep has to run before the summary step is built and before the scenario receives
 * the inventory model, because it fills the omeInvDataModel field that both of them read. The
 * summary step runs a chain of rules: source load, then compliance, then repository load.
 * AddOmeSummaryRules then puts an inventory check ahead of that chain.
 */
using System;
using System.Collections.Generic;
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.RMDataStructure;
using RMCoreLibrary.CreationWizard.Rules;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard
{
    public class OmeScenarioFactory : CreationScenarioFactory
    {
        private CreationScenario creationScenario;

        private OMEInvDataModel omeInvDataModel;

        public override CreationScenario GetScenario()
        {
            // Create a new scenario, and assign it to the instance variable
            creationScenario = new Scenarios.OmeScenario();
            
            // Add the steps as per the flow
            // Add 1st step - Name, Desc, Save Path
            creationScenario.AddStep(GetNameDescriptionStep());

            // Add 2nd step - Source Inputs
            creationScenario.AddStep(AddSourceLoadRules(GetSourceRepositoryStep()));

            // Add 3rd step - OME Inventory Inputs
            creationScenario.AddStep(GetOmeInventoryStep());

            // Add 4th step - Branding Inputs
            creationScenario.AddStep(GetBrandingStep());

            // Add 5th step - OS Selection and Licenses, Extract, Convert etc.
            creationScenario.AddStep(AddBundleSystemRule(GetOsSelectStep()));

            // Add 6th step - System model selection, with a rule for the selected bundles.
            creationScenario.AddStep(AddSelectedBundlesRule(GetSystemModelStep()));

            // Add 7th step - Summary and final screen
            creationScenario.AddStep(AddOmeSummaryRules(GetSummaryStepforOME(omeInvDataModel)));

            ((Scenarios.OmeScenario)creationScenario).SourceIndex = 2;
            ((Scenarios.OmeScenario)creationScenario).FormIndex = 3;
            ((Scenarios.OmeScenario)creationScenario).SummaryIndex = 6;

            ((Scenarios.OmeScenario)creationScenario).OmeInvDataModel = omeInvDataModel;

            return creationScenario;
        }

        /// <summary>
        /// Creates Step for collecting the OME Inventory info
        /// </summary>
        public CreationStep GetOmeInventoryStep()
        {            
            // The view gets the view model, and the step takes its model from that view model, so
            // the view, view model and step all refer to one step model.
            CreationStep step = new CreationStep();

            step.StepView = new OmeInventory();
            step.StepViewModel = new ViewModels.OmeInventoryViewModel();

            ((OmeInventory)step.StepView).OmeViewModel = step.StepViewModel as ViewModels.OmeInventoryViewModel;
            step.StepModel = (((OmeInventory)step.StepView).OmeViewModel).StepModel;
            step.StepName = "System inventory";

            // The inventory model is kept in a field so that GetScenario can hand it to the
            // summary step builder and to the scenario. The name/description and source repository
            // models are linked in, so the inventory can reach the inputs from steps 1 and 2.
            omeInvDataModel = cwModelManager.GetOMEInvDataModel();
            omeInvDataModel.repoNameDesc = cwModelManager.GetNameDescriptionDataModel();
            omeInvDataModel.sourceRepoDataModel = cwModelManager.GetSourceRepositoryDataModel();
            
            // Add to the List
            AddDataModel(step.StepModel);

            return step;
        }

        /// <summary>
        /// Assigns the rule that loads the source repository
        /// </summary>
        protected new static CreationStep AddSourceLoadRules(CreationStep inputStep)
        {
            // Overwrites whatever rule the step had with a single source-load rule and returns the
            // same step for nesting.
            LoadSourceRepositoryRule loadSourceProvider = new LoadSourceRepositoryRule();
            inputStep.CreationRule = loadSourceProvider;

            return inputStep;
        }

        protected static CreationStep AddOmeSummaryRules(CreationStep inputStep)
        {
            // Builds an inventory check that uses the inventory, with a create-repository rule as
            // its alternative. The step's existing rule becomes the check's NextRule, and the
            // check becomes the step's rule. Because of this order, the check always runs before
            // the chain set up by GetSummaryStepforOME.
            CheckOmeInventoryRule checkOmeInvRule = new CheckOmeInventoryRule { UseInventory = true };
            checkOmeInvRule.AltRule = new CreateRepositoryRule();

            checkOmeInvRule.NextRule = inputStep.CreationRule;
            inputStep.CreationRule = checkOmeInvRule;
            return inputStep;
        }

        
        /// <summary>
        /// Creates a step for Review
        /// </summary>
        protected CreationStep GetSummaryStepforOME(OMEInvDataModel omeDmodel)
        {
            CreationStep step = new CreationStep();
            Summary reviewStep = new Summary();

            reviewStep.SummaryViewModel = new ViewModels.SummaryViewModel();
            SummaryDataModel currentModel = cwModelManager.GetSummaryDataModel();
            // The summary model receives the factory's data model list, which holds the models
            // added by the steps built before this one.
            currentModel.DataModelList = dataModelList;

            reviewStep.SummaryViewModel.StepModel = currentModel;
            step.StepView = reviewStep;
            step.StepViewModel = reviewStep.SummaryViewModel;
            step.StepName = "Summary";
            step.StepModel = reviewStep.SummaryViewModel.StepModel;

            // Rule chain for the summary step: load the source repository, then apply compliance
            // with the bundle header and inventory model, then load the repository using the
            // summary and inventory models from the model manager.
            Rules.LoadSourceRepositoryRule loadSourceProvider = new Rules.LoadSourceRepositoryRule();
            LoadComplianceRule complianceRule = new LoadComplianceRule();
            complianceRule.BundleHeader = "OME bundle for";
            complianceRule.invDatamodel = cwModelManager.GetOMEInvDataModel();
            Rules.LoadRepoRule loadEmbeddedRule = new Rules.LoadRepoRule();
            loadEmbeddedRule.dmodel = cwModelManager.GetSummaryDataModel();
            loadEmbeddedRule.invDatamodel = cwModelManager.GetOMEInvDataModel();

            loadSourceProvider.NextRule = complianceRule;
            complianceRule.NextRule = loadEmbeddedRule;

            step.CreationRule = loadSourceProvider;

            return step;
        }

    }
}
