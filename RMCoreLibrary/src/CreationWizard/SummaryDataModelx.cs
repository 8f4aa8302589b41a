/*
 * Holds a list of data models to summarise and a save flag that starts as true. SummaryText joins
 * the string form of each list item, with a carriage return and line feed after each one.
 */
#region Using Directives

using System.Collections;
using System.Linq;

#endregion

namespace RMCoreLibrary.CreationWizard
{
    public class SummaryDataModelx
    {
        #region Memebers

        private IList dataModelList;

        private bool saveRepository = true;

        #endregion

        #region Properties

        public IList DataModelList
        {
            get { return dataModelList; }
            set { dataModelList = value; }
        }

        public string SummaryText
        {
            get
            {
                // A null list throws here, and an empty list gives an empty string.
                string summaryString = dataModelList.Cast<object>().Aggregate("", (current, dataModel) => current + (dataModel + "\r\n"));

                return summaryString;
            }
        }

        public bool SaveRepository
        {
            get { return saveRepository; }
            set { saveRepository = value; }
        }

        #endregion
    }
}
