using System;
using System.Windows.Controls;
using System.Windows;
using RepositoryController.Objects;
using RepositoryManager.Utilities;

namespace Torritix.LORMETO.UI.Forms.Wizards.StepControls
{
    /// <summary>
    /// Interaction logic for ctrlSelectSources.xaml
    /// </summary>
    public partial class ctrlSelectSources : UserControl
    {
        #region VARIABLES

        /// <summary>
        /// Parent of this user control.
        /// </summary>
        private readonly IWizard m_parent = null;

        /// <summary>
        /// Structure we are using to store our selections.
        /// </summary>
        private readonly ImportData m_importData = null;

        #endregion

        #region CONSTRUCTORS

        /// <summary>
        /// Constructor (make-work)
        /// </summary>
        /// <param name="parent"></param>
        public ctrlSelectSources(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        /// <summary>
        /// Constructor for the sources list.
        /// </summary>
        /// <param name="repData">Structure we are using to store our selections</param>
        public ctrlSelectSources(ref ImportData repData, IWizard parent)
            : this( parent )
        {
            m_importData = repData;
        }

        #endregion

        #region EVENT-HANDLING METHODS

        /// <summary>
        /// Occurs when the control is first loaded into view. Initializes controls
        /// </summary>
        /// <param name="sender">The control calling this event.</param>
        /// <param name="e">The event.</param>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_parent.SetTitle( "Select Repository" );
            // InitControls runs only while the repository list is empty, so returning to this step
            // keeps the earlier list and radio state.
            InitControls();
            EnableBtnNext();
        }
        /// <summary>
        /// Occurs when one of the radio buttons is clicked.
        /// </summary>
        /// <param name="sender">The radio button calling this event.</param>
        /// <param name="e">The event.</param>
        void RbtClick(object sender, RoutedEventArgs e)
        {
            // Do not allow the user to select any repositories if they've
            // selected to import to a new repository
            if (rbtUser.IsChecked == true)
            {
                lstRepositories.IsEnabled = true;
                m_importData.LocalRepository = true;
                // The repository is cleared until the user picks one from the list. EnableBtnNext
                // keeps Next disabled until then.
                m_importData.Repository = null;
            }
            else
            {
                lstRepositories.IsEnabled = false;
                // Clearing the list selection raises SelectionChanged, which sets Repository to
                // null. The assignment below runs afterwards and puts the source repository back.
                lstRepositories.SelectedItem = null;
                m_importData.LocalRepository = false;
                // The source repository is built from the command-line source id. It can be
                // Guid.Empty when rbtSource is disabled, but in that case rbtUser is checked and
                // this branch is not taken.
                m_importData.Repository = new Repository(m_importData.RepositorySourceId);
            }

            EnableBtnNext();
        }
        /// <summary>
        /// Occurs when the selection is changed in the list of repositories.
        /// </summary>
        /// <param name="sender">The list of repositories</param>
        /// <param name="e">The event.</param>
        private void lstRepositories_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (lstRepositories.SelectedItem != null)
            {
                // This cast assumes the list holds only RepositoryIdName items, which
                // AddRepositoryToList guarantees.
                RepositoryIdName repositoryIdName = (RepositoryIdName)lstRepositories.SelectedItem;
                m_importData.Repository = new Repository(repositoryIdName.Id);
            }
            else
                m_importData.Repository = null;

            EnableBtnNext();
        }
        #endregion

        #region PRIVATE METHODS

        /// <summary>
        /// Initialized this form's controls.
        /// </summary>
        private void InitControls()
        {
            // PRECONDITION: The repository list is empty
            if (lstRepositories.Items.Count.Equals( 0 ))
            {
                // Add each Repository found in the database to the combobox
                foreach (RepositoryIdName repositoryIdName in m_importData.RepositoriesInDatabase)
                    AddRepositoryToList( repositoryIdName );

                // Enable the repository radio button only if a valid repository source id was specified
                // through the command-line
                rbtSource.IsEnabled = m_importData.RepositorySourceId != Guid.Empty;

                // If the source repository was not enabled, select the new repository radio button
                if (!rbtSource.IsEnabled)
                    rbtUser.IsChecked = true;

                // Finished initializing control state
                RbtClick(null, null);
            }
        }
        /// <summary>
        /// Enables the Next button at the bottom of the form if a selection has been made
        /// </summary>
        void EnableBtnNext()
        {
            if (rbtUser.IsChecked ?? false)
                m_parent.EnableNextButton((lstRepositories.SelectedItems.Count > 0));
            else
                m_parent.EnableNextButton(true);

        }
        /// <summary>
        /// Adds a repository to the list of available repositories.
        /// </summary>
        /// <param name="repositoryIdName">The repository to add to the list.</param>
        private void AddRepositoryToList(RepositoryIdName repositoryIdName)
        {
            // Since we cannot import to the repository we exported the bundles from
            if (m_importData.Repository.ID != repositoryIdName.Id.ToString())
                lstRepositories.Items.Add(repositoryIdName);
        }
        #endregion
    }
}
