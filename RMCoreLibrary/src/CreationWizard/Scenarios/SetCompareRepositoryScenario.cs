/*
 * A wizard scenario titled Source Repository. MoveNext always returns false, so this class never
 * moves forward itself.
 */
using RepositoryManager.Utilities;
using System.Windows;
using QuabeDor.Dialogs;
using Interfaces.Applications.Objects;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.Scenarios
{
  public class SetCompareRepositoryScenario : CreationScenario
  {
    public SetCompareRepositoryScenario()
    {
      Title = "Source Repository";
    }

    public override bool MoveNext()
    {
      return false;
    }
  }
}
