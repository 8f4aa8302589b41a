using System;
using System.Windows;
using System.Windows.Controls;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Delegate method signature for the checkbox checked event
    /// </summary>
    public delegate void CheckboxCheckedFunc();
}
