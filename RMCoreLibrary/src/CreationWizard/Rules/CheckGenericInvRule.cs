/*
 * Routes a rule chain on the generic inventory setting. Execute reads the shared generic inventory
 * data model from the creation wizard model manager and compares its UseInventory with this rule's
 * own flag.
 */
#region Using Directives

using RMDataModels;
using RMCoreLibrary.RMCore;

#endregion

namespace RMCoreLibrary.CreationWizard.Rules
{
    public class CheckGenericInvRule : IRmCoreRule
    {
        #region Members

        private IRmCoreRule nextRule;

        private IRmCoreRule altRule;

        private bool useInventory;

        #endregion

        #region Properties

        public bool UseInventory
        {
            get { return useInventory; }
            set { useInventory = value; }
        }

        public IRmCoreRule NextRule
        {
            get { return nextRule; }
            set { nextRule = value; }
        }

        public IRmCoreRule AltRule
        {
            get { return altRule; }
            set { altRule = value; }
        }

        #endregion

        #region Public Methods


        public bool Execute()
        {
            var dataModel = ModelManager.Instance.GetCreationWizardModelManager().GetGenericInventoryDataModel();

            // Stays true if the branch to run is null, so an unset branch passes instead of
            // failing.
            bool success = true;

            // A match runs NextRule and a mismatch runs AltRule; for example, a flag of true with
            // a model value of false takes AltRule.
            if (dataModel.UseInventory == useInventory)
            {
                if (nextRule != null)
                    success = nextRule.Execute();
            }
            else
            {
                if (altRule != null)
                    success = altRule.Execute();
            }

            return success;
        }

        #endregion
    }
}
