/*
 * A wizard scenario titled Load Repository whose MoveNext never advances.
 */
namespace RMCoreLibrary.CreationWizard.Scenarios
{
  public class LoadRepositoryScenario : CreationScenario
  {
    public LoadRepositoryScenario()
    {
      Title = "Load Repository";
    }

    public override bool MoveNext()
    {
      return false;
    }
  }
}
