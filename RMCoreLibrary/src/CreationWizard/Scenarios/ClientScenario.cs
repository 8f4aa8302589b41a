namespace RMCoreLibrary.CreationWizard.Scenarios
{
    public class ClientScenario : CreationScenario
    {
        public override bool MoveNext()
        {
            // At the last step the index does not move.
            if (iCurrent >= steps.Count - 1)
            {
                return false;
            }
            // The step before won't call AddDataModelList so make sure it fires before moving on
            AddDataModelList();
            iCurrent += 1;
            return true;
        }
    }
}
