using System;
using System.Windows.Controls;

namespace QuabeDor.Dialog
{
    /// <summary>
    /// Content shown in a DialogBox. The box hands each of its buttons to Complete; the content
    /// raises ContentCompleted when it is done, and the box closes with that result.
    /// </summary>
    public class DialogContentBase : UserControl
    {
        public event EventHandler<ContentCompletedEventArgs> ContentCompleted;

        /// <summary>
        /// Called with the dialog button pressed (true OK/Yes, false No, null Cancel); by default
        /// the content completes with it at once.
        /// </summary>
        public virtual void Complete(bool? result)
        {
            OnContentCompleted(result);
        }

        protected void OnContentCompleted(bool? result)
        {
            EventHandler<ContentCompletedEventArgs> handler = ContentCompleted;
            if (handler != null)
            {
                handler(this, new ContentCompletedEventArgs(result));
            }
        }
    }
}
