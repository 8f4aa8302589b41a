using System;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Carries the result a dialog content ends with: true for OK/Yes, false for No/Cancel.
    /// </summary>
    public class ContentCompletedEventArgs : EventArgs
    {
        public ContentCompletedEventArgs(bool? result)
        {
            Result = result;
        }

        public bool? Result { get; private set; }
    }
}
