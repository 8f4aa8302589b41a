/*
 * Base for wizard step view models, exposing a step model and a required-completion flag.
 */
namespace RMCoreLibrary.CreationWizard.ViewModels
{
  public abstract class CreationStepViewModel : NotifyPropertyChangedViewModel
  {
    public abstract object StepModel { get; set; }

    public abstract bool IsRequiredComplete { get; }
  }
}
