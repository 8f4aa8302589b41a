using RMCoreLibrary.CreationWizard.ViewModels;
using System.Windows.Controls;

namespace RMCoreLibrary.CreationWizard.UserControls
{
    /// <summary>
    /// This class is used to provide selection of Line of Business content.
    /// </summary>
    public partial class LineofBusiness : UserControl
    {
        /// <summary>
        /// Backing field; assign through LbViewModel so DataContext stays in step.
        /// </summary>
        LineofBusinessViewModel lbViewModel;

        /// <summary>
        /// Gets the lineof business view model.
        /// </summary>
        /// <value>
        /// The lineof business view model.
        /// </value>
        public LineofBusinessViewModel LbViewModel
        {
            get { return lbViewModel; }
            set 
            {
                lbViewModel = value;
                // DataContext follows the view model so the heading and check boxes bind to it;
                // assigning null clears their bindings.
                this.DataContext = lbViewModel;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="LineofBusiness"/> class.
        /// </summary>
        public LineofBusiness()
        {
            InitializeComponent();
        }
    }
}
