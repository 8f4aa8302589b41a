using System;
using System.ComponentModel;

namespace Torritix.LORMETO.UI.Forms.Wizards
{
    /// <summary>
    /// Delegate method signature for the Next/Prev button pressed
    /// </summary>
    public delegate void ButtonPressedDelegate(CancelEventArgs e);
    /// <summary>
    /// Interface defining a wizard.
    /// </summary>
    public interface IWizard
    {
        /// <summary>
        ///    Wizard controller requests the next step's panel to be displayed after this event
        /// </summary>
        event ButtonPressedDelegate NextButtonPressed;
        /// <summary>
        ///  Enables or disables the next button.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
		void EnableNextButton(Boolean bEnable);
        /// <summary>
        /// Enables or disables the back button.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
		void EnableBackButton(Boolean bEnable);
        /// <summary>
        /// Enables or disables the cancel button.
        /// </summary>
        /// <param name="bEnable">if set to <c>true</c> [b enable].</param>
		void EnableCancelButton(Boolean bEnable);
        /// <summary>
        /// Sets the window's title.
        /// </summary>
        /// <param name="strTitle">The title.</param>
		void SetTitle(String strTitle);
    }
}
