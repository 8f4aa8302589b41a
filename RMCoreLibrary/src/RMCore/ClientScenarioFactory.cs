using RMCoreLibrary.CreationWizard;
using RMCoreLibrary.CreationWizard.Rules;
using RMCoreLibrary.CreationWizard.Scenarios;

namespace RMCoreLibrary.RMCore
{
    /// <summary>
    /// Client edition wizard: in client mode the rules find systems by component and line of
    /// business instead of by bundle, and the repository is created when the summary step is left.
    /// </summary>
    public class ClientScenarioFactory : CreationScenarioFactory
    {
        public override CreationScenario GetScenario()
        {
            CreationScenario creationScenario = new ClientScenario();
            creationScenario.AddStep(this.GetNameDescriptionStep());
            CreationStep sourceStep = this.GetSourceRepositoryStep();
            sourceStep.CreationRule = new LoadSourceRepositoryRule();
            creationScenario.AddStep(sourceStep);
            // The line of business is chosen before the OS step, whose rule reads it.
            creationScenario.AddStep(this.GetLineofBusinessStep());
            // The Systems step offers the systems of the brands chosen here.
            creationScenario.AddStep(this.GetBrandingStep());
            creationScenario.AddStep(AddBundleSystemRule(this.GetOsSelectStep()));
            creationScenario.AddStep(this.GetSystemModelStep());
            CreationStep summaryStep = this.GetSummaryStep();
            summaryStep.CreationRule = new CreateRepositoryRule();
            creationScenario.AddStep(summaryStep);
            return creationScenario;
        }
    }
}
