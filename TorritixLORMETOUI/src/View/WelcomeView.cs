using System.Windows.Controls;

namespace Torritix.LORMETO.UI.View {
    /// <summary>
    /// Interaction logic for WelcomeView.xaml
    /// </summary>
    public partial class WelcomeView : UserControl {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public WelcomeView() {
            // Loads the controls declared in the paired XAML layout; any later setup that touches
            // named elements must come after this call.
            InitializeComponent();
        }

        #endregion
    }
}
