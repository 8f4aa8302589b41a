/*
 * Builds the code-behind of a user control where the user picks import actions, and keeps the view
 * model's Save enablement in step with those choices. The constructor points the control at the
 * shared actions model, creates the XAML controls, then fills the repository combo box from the
 * data service. Each check, uncheck, click and text-change handler ends in setSaveButtonState,
 * which recomputes from the current control states whether Save may be enabled. The repository
 * handlers write the chosen repository id back into the model, and Guid.Empty is written when a
 * new repository is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using ListItem = RepositoryManager.Utilities.ListItem;
using LORMETOSchedulerUI.ViewModel;
using System.Windows.Forms;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using RepositoryManager.Utilities;

namespace LORMETOSchedulerUI.View
{
    /// <summary>
    /// Interaction logic for ActionsView.xaml
    /// </summary>
    public partial class ActionsView : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Shared view model whose ActionsModel is both the DataContext and the store that the
        /// handlers write the repository id and the chosen paths into.
        /// </summary>
        ActionsViewModel _actionsVM = null;

        public ActionsView(ActionsViewModel model)
        {
            _actionsVM = model;

            // Set before InitializeComponent so the XAML bindings find the actions model as soon
            // as the controls exist.
            DataContext = _actionsVM.ActionsModel;
            InitializeComponent();

            // Reads and sets named controls, so it must run after InitializeComponent.
            SetRepositoryList();
        }

        private void SetRepositoryList()
        {
            DataServiceApi oDataSrvAPIInstance = DataServiceApi.Instance;
            // Client mode lists the client repositories; otherwise the server ones are listed.
            RepoCode eRepoCode = (Utility.IsClientMode ? RepoCode.Client : RepoCode.Server);
            
            List<RepositoryApiData> lstRepositories = oDataSrvAPIInstance.GetRepositories(eRepoCode);
            // A null list leaves the radio buttons and combo as the XAML and bindings set them;
            // only the prefix default below still applies.
            if(lstRepositories != null)
            {
                // With no repositories the existing-repository option is unusable, so it and the
                // combo are disabled and a new repository is forced.
                if (lstRepositories.Count == 0)
                {
                    rdExistingRepo.IsEnabled = false;
                    ImportRepository.IsEnabled = false;
                    rdNewRepo.IsChecked = true;
                }
                else
                {
                    bool bExists = false;
                    int index;
                    foreach(RepositoryApiData oRepoApiData in lstRepositories)
                    {
                        // Each item shows the name and carries the id as its value; Add returns
                        // the item's position, which is used to select it.
                        index = ImportRepository.Items.Add(new ListItem(oRepoApiData.Name, oRepoApiData.Id));
                        //Set the selected repository while building the combo from client or a server
                        if (oRepoApiData.Id == _actionsVM.ActionsModel.importExistingRepoID)
                        {
                            ImportRepository.SelectedIndex = index;
                            rdExistingRepo.IsChecked = true;
                            bExists = true;

                        }
                    }
                    // The stored id matched none of the listed repositories.
                    if(!bExists )
                    {
                        // If the existing option was already checked it is disabled and the new
                        // option is taken instead; the stored id is left unchanged on this path.
                        if (rdExistingRepo.IsChecked == true && rdExistingRepo.IsChecked != null)
                        {
                            rdExistingRepo.IsEnabled = false;
                            rdNewRepo.IsChecked = true;
                        }
                        else
                        {
                            // The first repository is preselected and new is chosen. The id is
                            // reset only after the selection, so any id written while selecting
                            // does not remain. Example: a stored id absent from three listed
                            // repositories, with existing unchecked, ends with index 0, new
                            // checked and id Empty.
                            ImportRepository.SelectedIndex = 0;
                            rdNewRepo.IsChecked = true;
                            _actionsVM.ActionsModel.importExistingRepoID = Guid.Empty;
                        }
                    }
                }
            }
             // A default prefix is filled into an empty box, so the new-repository choice
             // validates without typing.
             if (string.IsNullOrEmpty(DBprefix.Text))
            {
                DBprefix.Text = "Found-New-Updates-Repository";
            }
        }
        /// <summary>
        /// Save needs three checks to pass together: database import, local repository and LWDP. A
        /// null control counts as passing, which covers calls made while the XAML is still being
        /// built. When all three options exist and none is checked, Save is disabled.
        /// </summary>
        private void setSaveButtonState()
        {
            if (_actionsVM != null &&  _actionsVM.ActionsModel != null)
            {

                if (importDB == null || importDB.IsChecked == true || LWDP == null || LWDP.IsChecked == true || importLocalRepo == null || importLocalRepo.IsChecked == true)
                {
                    bool bdbok = false;
                    if (importDB != null && importDB.IsChecked != false)
                    {
                        // Database import passes with the existing repository chosen, or with new
                        // chosen and a nonempty prefix. Example: importDB and rdNewRepo checked
                        // with an empty prefix gives false, so Save goes off.
                        if (importDB.IsChecked == true && (rdExistingRepo == null || rdExistingRepo.IsChecked == true || ((rdNewRepo == null || rdNewRepo.IsChecked == true) && (DBprefix == null || !string.IsNullOrEmpty(DBprefix.Text)))))
                            bdbok = true;
                    }
                    else
                        bdbok = true;

                    bool blocalok = false;
                    // The local repository check reads the path held in the model, not a text box;
                    // it passes when the option is unchecked or that path is nonempty.
                    if (importLocalRepo == null || importLocalRepo.IsChecked == false || (importLocalRepo.IsChecked == true && !string.IsNullOrEmpty(_actionsVM.ActionsModel.CreateLocalRepoPath)))
                        blocalok = true;

                    bool bLWDPok = false;

                    // LWDP passes when unchecked or when its browse text box holds text.
                    if (LWDP == null || browseLWDP == null || LWDP.IsChecked == false || (LWDP.IsChecked == true && !string.IsNullOrEmpty(browseLWDP.Text)))
                        bLWDPok = true;

                    if (bdbok == true && blocalok == true && bLWDPok == true)
                        _actionsVM.EnableSave(true);
                    else
                        _actionsVM.EnableSave(false);
                }
                else
                {
                    _actionsVM.EnableSave(false);
                }
            }
        }

        private void importLocalRepo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
        }

        private void LWDP_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
        }

        private void importDB_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
        }
        private void importDB_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
        }

        private void importLocalRepo_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();

        }

        private void LWDP_Unchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
        }

        /// <summary>
        /// A chosen folder is stored in the model, change notifications are raised for the path and
        /// the option, the option is ticked and Save is re-evaluated; Cancel leaves everything
        /// unchanged.
        /// </summary>
        private void BrowseFullRepoButtonClick(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                string strPath = fbd.SelectedPath;
                _actionsVM.ActionsModel.CreateLocalRepoPath = strPath;

                _actionsVM.ActionsModel.OnPropertyChanged("CreateLocalRepoPath");
                importLocalRepo.IsChecked = true;
                _actionsVM.ActionsModel.OnPropertyChanged("CreateLocalRepo");

                setSaveButtonState();
            }
        }
        /// <summary>
        /// Same sequence for the LWDP folder, but setSaveButtonState checks the browseLWDP text box
        /// rather than the model path.
        /// </summary>
        private void browseLWDPButton_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            FolderBrowserDialog fbd = new FolderBrowserDialog();
            DialogResult result = fbd.ShowDialog();
            if (result == DialogResult.OK)
            {
                string strPath = fbd.SelectedPath;
                _actionsVM.ActionsModel.CreateLWDPPath = strPath;

                _actionsVM.ActionsModel.OnPropertyChanged("CreateLWDPPath");
                LWDP.IsChecked = true;
                _actionsVM.ActionsModel.OnPropertyChanged("CreateLWDP");

                setSaveButtonState();

            }
        }
        private void DBprefix_TextChanged(object sender, TextChangedEventArgs e)
        {
            setSaveButtonState();

        }

        /// <summary>
        /// Choosing a new repository clears the stored id. Save is re-evaluated first, and that
        /// check does not read the id.
        /// </summary>
        private void rdNewRepo_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            setSaveButtonState();
            if (_actionsVM != null)
            {
                _actionsVM.ActionsModel.importExistingRepoID = System.Guid.Empty;
            }
        }

        /// <summary>
        /// With no selected item in ImportRepository the stored id is kept. SetRepositoryList sets the selection
        /// before checking this button.
        /// </summary>
        private void rdExistingRepo_Checked(object sender, System.Windows.RoutedEventArgs e)
        {
            if (_actionsVM != null && ImportRepository.SelectedItem != null)
            {
                _actionsVM.ActionsModel.importExistingRepoID = (System.Guid)((ListItem)ImportRepository.SelectedItem).Value;
            }
            setSaveButtonState();
        }

        /// <summary>
        /// Keeps the model id in step with the combo. A null selection keeps the stored id, and
        /// Save is not re-evaluated here.
        /// </summary>
        private void ImportRepositoryChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_actionsVM != null && ImportRepository.SelectedItem != null)
            {
                _actionsVM.ActionsModel.importExistingRepoID = (System.Guid)((ListItem)ImportRepository.SelectedItem).Value;
            } 
        }
    }
}
