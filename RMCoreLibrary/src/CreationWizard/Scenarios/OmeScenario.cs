/*
 * Wizard scenario for OME repository creation that skips steps once OME is marked installed.
 * Moving forward from the source step jumps straight to the summary, and moving back from the
 * summary returns to the source; otherwise navigation goes one step at a time.
 */
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;

namespace RMCoreLibrary.CreationWizard.Scenarios
{
    public class OmeScenario : CreationScenario
    {
        #region Constructor

        public OmeScenario()
        {
            Title = "Create Repository for Torritix OpenManage Essentials";
        }
        #endregion

        OMEInvDataModel omeInvDataModel;
        public OMEInvDataModel OmeInvDataModel
        {
            get { return omeInvDataModel; }
            set
            {
                omeInvDataModel = value;
            }
        }

        /// <summary>
        /// OmeInvDataModel must be set before navigating. AddDataModelList runs before the index
        /// changes, and false means the wizard is already on the last step.
        /// </summary>
        public override bool MoveNext()
        {
            if (iCurrent >= steps.Count - 1)
            {
                return false;
            }
            AddDataModelList();

            if (OmeInvDataModel.IsOmeInstalled == true)
            {
                if (iCurrent == SourceIndex)
                {
                    iCurrent = SummaryIndex;
                    return true;
                }
            }
            iCurrent++;
            return true;
        }

        public override bool MoveBack()
        {
            if (iCurrent <= 0)
            {
                return false;
            }
            RemoveDataModelList();

            if (OmeInvDataModel.IsOmeInstalled == true)
            {
                if (iCurrent == SummaryIndex)
                {
                    iCurrent = SourceIndex;
                    return true;
                }
            }
            iCurrent--;
            return true;
        }
    }
}
