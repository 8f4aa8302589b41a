using Interfaces.Applications.Objects;
using RMCoreLibrary.CreationWizard.ViewModels;
using RMDataModels;
using System.Windows;


namespace RMCoreLibrary.CreationWizard.Scenarios
{
    /// <summary>
    /// This reflects the flow of steps for Creation Wizard Torritix Custom Repository
    /// </summary>
    public class VCenterScenario: CreationScenario
    {
        private VCenterInventoryDataModel vCenterInvDataModel;

        public VCenterScenario()
        {
            Title="Create Repository for Torritix Mgmt plug-in for VMware vCenter";
        }

        public VCenterInventoryDataModel VCenterInvDataModel
        {
            get { return vCenterInvDataModel; }
            set { vCenterInvDataModel = value; }
        }

        public override bool MoveNext()
        {
            //reached to end
            if (iCurrent >= steps.Count - 1)
                return false;
            
            //Add the Data model
            AddDataModelList();

            // Once inventory is loaded, Next from the source step goes straight to the summary and
            // skips the steps between.
            if ( VCenterInvDataModel.UseInventory && (iCurrent == SourceIndex))
            {
                iCurrent = SummaryIndex; return true;
            }

            iCurrent++;

            return true;
        }

        public override bool MoveBack()
        {
            //already went till on top
            if (iCurrent <= 0)
                return false;

            //remove the Data model of current step
            RemoveDataModelList();
            // This mirrors MoveNext, so Back from the summary returns to the source step.
            if ( VCenterInvDataModel.UseInventory && (iCurrent == SummaryIndex))
            {
                iCurrent = SourceIndex; return true;
            }

            iCurrent--;

            return true;
        }
    }
}
