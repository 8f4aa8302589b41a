using System;

namespace RepositoryManager.Utilities
{
    //===========================================================================
    //Event arguments for the event raised on click of the check box.
    //Only needed when implementing a generic single selection.
    //Currently the collections coming from database have a single selection logic
    //in their implementation.
    //===========================================================================
    public class DataGridViewCheckBoxHeaderCellEventArgs : EventArgs
    {
        //variables
        private bool _bChecked;

        //constructors
        public DataGridViewCheckBoxHeaderCellEventArgs(bool bChecked)
        {
            // Checked is fixed at construction and read-only, so handlers see the header check box
            // state as it was at the click and cannot change it.
            _bChecked = bChecked;
        }

        //properties
        public bool Checked
        {
            get { return _bChecked; }
        }
    }



}
