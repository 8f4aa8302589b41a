/*
 * Wizard scenario for generic inventory that skips the steps between source and summary when the
 * inventory is used.
 */
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.Scenarios
{
    public class GenericScenario : CreationScenario
    {
        GenericInventoryDataModel genericInvDataModel;

        public GenericScenario()
            : base()
        { }

        public GenericInventoryDataModel GenericInvDataModel
        {
            get { return genericInvDataModel; }
            set
            {
                genericInvDataModel = value;
            }
        }

        /// <summary>
        /// With UseInventory set, moving on from SourceIndex jumps straight to SummaryIndex and
        /// sets HasNASteps; otherwise it advances one step, and at the last step it returns false.
        /// </summary>
        public override bool MoveNext()
        {
            if (iCurrent >= steps.Count - 1)
            {
                return false;
            }
            // The step before won't call AddDataModelList so make sure it fires before moving on
            AddDataModelList();

            if (GenericInvDataModel.UseInventory)
            {
                HasNASteps = true;
                if (iCurrent == SourceIndex)
                {
                    iCurrent = SummaryIndex;
                    return true;
                }
            }

            iCurrent += 1;
            return true;
        }


        /// <summary>
        /// Mirror of MoveNext: with UseInventory set, SummaryIndex steps back to SourceIndex after
        /// removing data models; at index 0 it returns false.
        /// </summary>
        public override bool MoveBack()
        {
            if (iCurrent <= 0)
            {
                return false;
            }
            RemoveDataModelList();

            if (GenericInvDataModel.UseInventory)
            {
                HasNASteps = true;
                if (iCurrent == SummaryIndex)
                {
                    iCurrent = SourceIndex;
                    return true;
                }
            }

            iCurrent -= 1;
            return true;
        }
    }
}
