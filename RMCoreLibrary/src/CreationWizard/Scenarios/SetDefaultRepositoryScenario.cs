/*
 * A wizard scenario titled Default Repository. MoveNext always returns false, so this class never
 * moves forward itself.
 */
using RepositoryManager.Utilities;
using System.Windows;
using RMDataModels;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;

namespace RMCoreLibrary.CreationWizard.Scenarios
{
  public class SetDefaultRepositoryScenario : CreationScenario
  {
    public SetDefaultRepositoryScenario()
    {
      Title = "Default Repository";
    }

    public override bool MoveNext()
    {
      return false;
    }
  }
}
