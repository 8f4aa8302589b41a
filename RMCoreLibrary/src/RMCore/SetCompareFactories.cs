/*
 * Two factories each build a one-step wizard scenario around the source repository step. Each sets
 * that step's view model usage mode, attaches a single rule and hides the back button. The compare
 * factory also fills the view model from stored Utility settings before returning: whether the
 * source repository is the remote one or a local one, and whether auto-check is on.
 */
using RepositoryManager.Utilities;
using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMCoreLibrary.CreationWizard.Scenarios;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.RMCore
{
    public class SetDefaultRepositoryScenarioFactory : CreationScenarioFactory
    {
        private CreationScenario creationScenario;

        public override CreationScenario GetScenario()
        {
            // A new scenario is built on every call and replaces the one held in the field.
            this.creationScenario = new SetDefaultRepositoryScenario();
            var inputStep = this.GetSourceRepositoryStep();
            inputStep.StepName = "Repository";
            // If the step's view model is not a SourceRepositoryViewModel, the cast yields null
            // and the usage mode is skipped, but the step is still added below.
            var viewModel = inputStep.StepViewModel as SourceRepositoryViewModel;
            if (viewModel != null)
            {
                viewModel.UsageMode = UsageMode.SetDefault;
            }

            // AddLoadRules sets the rule on the step and returns that same step, so the step can
            // be passed straight into AddStep.
            this.creationScenario.AddStep(AddLoadRules(inputStep));
            this.creationScenario.ShowBackButton = false;
            return this.creationScenario;
        }

        protected static CreationStep AddLoadRules(CreationStep inputStep)
        {
            var loadRepositoryRule = new SetDefaultRepositoryRule();
            inputStep.CreationRule = loadRepositoryRule;
            return inputStep;
        }
    }

    public class SetCompareRepositoryScenarioFactory : CreationScenarioFactory
    {
        private CreationScenario creationScenario;

        public override CreationScenario GetScenario()
        {
            this.creationScenario = new SetCompareRepositoryScenario();
            var inputStep = this.GetSourceRepositorySettingStep();
            inputStep.StepName = "Repository";
            var viewModel = inputStep.StepViewModel as SourceRepositoryViewModel;
            
            if (viewModel != null)
            {
                viewModel.UsageMode = UsageMode.SetSourceRepo;

                if (Utility.IsSourceRepositorySet == true)
                {
                    // The match ignores case and surrounding spaces, so "abc " and "ABC" count as
                    // the same path and select the remote (FTP) mode.
                    if (Utility.SourceRepositoryPath.Trim().ToUpper() == Utility.RemoteRepositoryPath.Trim().ToUpper())
                    {
                        viewModel.IsFtpRepo = true;
                        viewModel.IsLocalRepo = false;
                    }
                    else
                    {
                        viewModel.IsFtpRepo = false;
                        viewModel.IsLocalRepo = true;
                        // Only the local case preselects a repository, using the stored source
                        // path.
                        viewModel.SelectedLoadedRepo = Utility.SourceRepositoryPath;
                    }
                }

                bool result = false;
                // TryParse accepts only "true" or "false" in any case; any other stored value,
                // such as "yes" or null, leaves auto-check off.
                if (bool.TryParse(Utility.IsAutoCheckSourceRepo, out result))
                {
                    viewModel.IsAutoChkSourceRepo = result;
                }
                else
                {
                    viewModel.IsAutoChkSourceRepo = false;
                }
            }

            this.creationScenario.AddStep(AddLoadRules(inputStep));
            this.creationScenario.ShowBackButton = false;
            return this.creationScenario;
        }

        protected static CreationStep AddLoadRules(CreationStep inputStep)
        {
            var loadRepositoryRule = new SetCompareRepositoryRule();
            inputStep.CreationRule = loadRepositoryRule;
            return inputStep;
        }
    }




}
