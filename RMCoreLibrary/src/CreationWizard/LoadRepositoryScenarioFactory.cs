/*
 * Builds a one-step wizard scenario for loading an existing repository. The source repository step
 * is renamed, and its view model is switched to load mode when it has the expected type. A load
 * rule is then attached, the step is added, and the back button is hidden.
 */
using RMCoreLibrary.RMCore;
using RMDataServiceLibrary.RMDataStructure;

namespace RMCoreLibrary.CreationWizard
{
    public class LoadRepositoryScenarioFactory : CreationScenarioFactory
    {
        private CreationScenario creationScenario;

        public override CreationScenario GetScenario()
        {
            creationScenario = new Scenarios.LoadRepositoryScenario();
            
            CreationStep loadRepoStep = this.GetSourceRepositoryStep();
            loadRepoStep.StepName = "Repository";
            ViewModels.SourceRepositoryViewModel currentVM = loadRepoStep.StepViewModel as ViewModels.SourceRepositoryViewModel;
            if(currentVM != null)
            {
                currentVM.UsageMode = ViewModels.UsageMode.LoadRepository;
            }

            // Add to the Steps
            creationScenario.AddStep(AddLoadRules(loadRepoStep));
            creationScenario.ShowBackButton = false;

            return creationScenario;
        }

        /// <summary>
        /// Replaces any rule already on the step with a new load-repository rule. It returns the
        /// same step so the call can be nested inside AddStep.
        /// </summary>
        protected new static CreationStep AddLoadRules(CreationStep inputStep)
        {
            Rules.LoadRepositoryRule loadRepositoryRule = new Rules.LoadRepositoryRule();
            inputStep.CreationRule = loadRepositoryRule;

            return inputStep;
        }
    }
}
