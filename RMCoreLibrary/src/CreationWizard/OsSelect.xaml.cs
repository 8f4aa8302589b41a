/*
 * Hosts a XAML-defined view and points its data bindings at whichever view model is assigned
 * through OSViewModel.
 */
using System.Collections.Concurrent;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;
using ControlLibrary;
using Microsoft.Win32;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Utilities;
using System.Linq.Expressions;
using RMCoreLibrary.CreationWizard.ViewModels;
namespace RMCoreLibrary.CreationWizard
{
    /// <summary>
    /// Interaction logic for OsSelect.xaml
    /// </summary>
    public partial class OsSelect : UserControl
    {
        /// <summary>
        /// Null until the setter runs, so the control's DataContext is left untouched until then.
        /// </summary>
        OsSelectViewModel osViewModel = null;
        public OsSelectViewModel OSViewModel
        {
            get
            {
                return this.osViewModel;
            }
            set
            {
                this.osViewModel = value;
                // Bindings in the control resolve against DataContext, so assigning it here
                // switches them to the new view model.
                this.DataContext = osViewModel;
            }

        }

        public OsSelect()
        {
            // Builds the elements declared in the XAML; the view model is attached afterwards
            // through OSViewModel.
            InitializeComponent();
        }
    }
}
