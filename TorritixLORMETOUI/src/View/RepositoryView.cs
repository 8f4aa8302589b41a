using System.Windows.Controls;

namespace Torritix.LORMETO.UI.View {
    /// <summary>
    /// Interaction logic for RepositoryView.xaml
    /// </summary>
    public partial class RepositoryView : UserControl {
        #region Constructors

        /// <summary>
        /// Default constructor
        /// </summary>
        public RepositoryView() {
            // Builds the controls declared in the paired XAML layout; named elements stay null
            // until this call returns, so it must run first.
            InitializeComponent();
        }

        #endregion
    }
}
