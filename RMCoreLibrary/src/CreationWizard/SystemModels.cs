using System.Windows.Controls;
using RMCoreLibrary.CreationWizard.ViewModels;

namespace RMCoreLibrary.CreationWizard
{
	/// <summary>
	/// Used to set the System Model of the Base Repository.
	/// </summary>
    public partial class SystemModel : UserControl
    {
		/// <summary>
		/// Backing field; assign through the property so DataContext stays in step.
		/// </summary>
		SystemModelViewModel systemModelViewModel;

		/// <summary>
		/// Gets or sets the system model view model.
		/// </summary>
		/// <value>
		/// The system model view model.
		/// </value>
		public SystemModelViewModel SystemModelViewModel
        {
            get
            {
                return systemModelViewModel;
            }
            set
            {
                systemModelViewModel = value;
                // Setting DataContext here lets XAML bindings follow the view model; replacing it
                // rebinds the whole control.
                this.DataContext = systemModelViewModel;
            }
        }

		/// <summary>
		/// Initializes a new instance of the <see cref="SystemModel"/> class.
		/// </summary>
        public SystemModel()
        {
            InitializeComponent();
        }

		/// <summary>
		/// Handles the Loaded event of the UserControl control.
		/// </summary>
		/// <param name="sender">The source of the event.</param>
		/// <param name="e">The <see cref="System.Windows.RoutedEventArgs"/> instance containing the event data.</param>
        private void UserControl_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            // Load runs each time the control raises Loaded, which can happen more than once if
            // the step is removed from and re-added to the visual tree. A null view model skips
            // loading, so it must be assigned before the step is shown.
            if (SystemModelViewModel != null)
            {
                SystemModelViewModel.Load();
            }
        }		
   }
}
