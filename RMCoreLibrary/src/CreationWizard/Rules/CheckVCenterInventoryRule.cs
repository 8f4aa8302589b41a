/*
 * A branching wizard rule that compares the vCenter inventory data model's UseInventory flag with
 * the value configured on this rule. A match runs the next rule and a mismatch runs the
 * alternative rule. The chosen rule's result is returned, and an absent branch leaves the result
 * true.
 */
using RMCoreLibrary.RMCore;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.Rules
{
    class CheckVCenterInventoryRule : IRmCoreRule
    {
        private IRmCoreRule nextRule;
        private IRmCoreRule altRule;

        private bool useInventory;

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

        public bool Execute()
        {

            // The model is read again on each Execute, so choices made in earlier wizard steps are
            // seen.
            VCenterInventoryDataModel vcenter = ModelManager.Instance.GetCreationWizardModelManager().GetVCenterInventoryDataModel();
            bool toreturn = true;
            // Example: rule set to false and model set to false gives a match, so nextRule runs; a
            // null nextRule still yields true.
            if (vcenter.UseInventory == useInventory)
            {
                if (nextRule != null)
                {
                    toreturn = nextRule.Execute();
                }
            }
            else
            {
                if (altRule != null)
                {
                    toreturn = altRule.Execute();
                }
            }
            return toreturn;
        }
    }
}
