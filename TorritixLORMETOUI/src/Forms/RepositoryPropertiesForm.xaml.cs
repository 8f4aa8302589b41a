using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using RMDataServiceLibrary.RMDatabase.Modify;
using RepositoryManager.Utilities;
using RMDataServiceLibrary.DataServiceAPI;
using MessageBox = ControlLibrary.Controls.Dialog.Torritix_MessageBox;


namespace Torritix.LORMETO.UI.Forms
{
    /// <summary>
    /// Repository Properties dialog.
    /// </summary>
    public partial class RepositoryPropertiesForm
    {
        internal RepositoryPropertiesForm()
        {
            InitializeComponent();
        }
        #region Private Data Members

        /// <summary>
        /// The repository info.
        /// </summary>
        private RepositoryInformation _mRepositoryInfo;

        private readonly string _dateFormat = ApplicationLoader.DateFormat;
        private readonly string _mStrOldName = "";
        private Window _window;
        private bool _mBReadOnly;

        private string _mInitRepoName = string.Empty;
        private string _mInitRepoDesc = string.Empty;
        private bool _mBIsChanged;

        // Stores the validation report from the DB if the repo was generated through import and had errors during validation.
        private string errorReport;
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="RepositoryPropertiesForm"/> class.
        /// </summary>
        /// <param name="repositoryInfo">
        /// The repository info.
        /// </param>
        public RepositoryPropertiesForm(ref RepositoryInformation repositoryInfo)
        {
            InitializeComponent();

            _mRepositoryInfo = repositoryInfo;
            _mStrOldName = Utility.GetRepositoryName(repositoryInfo.Repository);

            Loaded += RepositoryPropertiesFormLoad;

            btnApplyChanges.Click += BtnApplyChangesClick;
            btnClose.Click += BtnCancelClick;

            txtName.TextChanged += TxtNameTextChanged;
            txtDescription.TextChanged += TxtDescriptionTextChanged;
        }

        /// <summary>
        /// The Repository Properties form load event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void RepositoryPropertiesFormLoad(object sender, EventArgs e)
        {
            if (!(bool)DesignerProperties.IsInDesignModeProperty.GetMetadata(typeof(DependencyObject)).DefaultValue)
            {
                // The hosting window is looked up only at run time. The Cancel and Apply handlers
                // rely on it to set DialogResult.
                _window = Window.GetWindow(this);
            }

            // The change flag is reset on every load so the values filled in below start from an
            // unchanged state.
            _mBIsChanged = false;

            // check whether Repository is accessible for RW.
            _mBReadOnly = Utility.CheckRepoTreatedAsReadOnly(_mRepositoryInfo.Repository);

            SetRepositoryProperties(ref _mRepositoryInfo);
        }

        /// <summary>
        /// The Cancel button click event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BtnCancelClick(object sender, RoutedEventArgs e)
        {
            _window.DialogResult = false;
        }

        /// <summary>
        /// The set repository properties.
        /// </summary>
        /// <param name="repositoryInfo">
        /// The repository info.
        /// </param>
        private void SetRepositoryProperties(ref RepositoryInformation repositoryInfo)
        {
            // These flags must be set before any Text is assigned below. For a read-only
            // repository the location written into txtDescription differs from the empty
            // _mInitRepoDesc, which sets _mBIsChanged, and only txtName.IsReadOnly keeps Apply
            // disabled.
            txtName.IsReadOnly = _mBReadOnly;
            txtDescription.IsReadOnly = _mBReadOnly;

            // Apply starts disabled. Only the TextChanged handlers enable it, after a real edit.
            btnApplyChanges.IsEnabled = false;

            // A non-empty report means the import validation produced errors. Only then is the
            // View Report button shown.
            errorReport = DataServiceApi.Instance.ReadRepositoryErrorReport(new Guid(repositoryInfo.Repository.ID));

            if (!String.IsNullOrEmpty(errorReport))
            {
                btnReport.Visibility = Visibility.Visible;

            }

            if (repositoryInfo != null)
            {
                // An unnamed repository shows its location as the name. That location then becomes
                // the baseline for change detection.
                var strName = repositoryInfo.Name == "" ? repositoryInfo.Location : repositoryInfo.Name;
                // _mInitRepoName must be set before txtName.Text, because assigning Text raises
                // TxtNameTextChanged and the handler compares against this value. In the other
                // order the initial load would count as a user edit.
                _mInitRepoName = strName;
                txtName.Text = strName;

                if (_mBReadOnly)
                {
                    // Read-only repositories show their location in the description box instead of
                    // the description.
                    txtDescription.Text = repositoryInfo.Repository.Location;
                    lbNameWarning.Text = "Read-only repository.";
                    WarningTip.Visibility = Visibility.Visible;
                }
                else if (!String.IsNullOrEmpty(repositoryInfo.Repository.Description))
                {
                    _mInitRepoDesc = repositoryInfo.Repository.Description;
                    txtDescription.Text = repositoryInfo.Repository.Description;
                }

                if (!_mBReadOnly)
                {
                    // The publish date row is shown only for read-only repositories.
                    rowpublish.Height = new GridLength(0);
                }

                lblNumComponentsValue.Text = repositoryInfo.NumComponents.ToString();
                lblNumBundlesValue.Text = repositoryInfo.NumBundles.ToString();
                txtSystemModels.Text = repositoryInfo.SystemModels;
                txtFormFactor.Text = repositoryInfo.FormFactor;
                txtOSes.Text = repositoryInfo.OperatingSystems;
                txtlineOfBusiness.Text = repositoryInfo.LineOfBusiness;
                lblUnassignedComponentValue.Text = repositoryInfo.UnAssignedComponents ? "Yes" : "No";
                lblCreation.Text = repositoryInfo.CreationDate.ToString(_dateFormat);
                lblModification.Text = repositoryInfo.ModifiedDate.ToString(_dateFormat);
                // A missing import or publish date is shown as an empty field.
                lblImport.Text = repositoryInfo.ImportDate != null ? repositoryInfo.ImportDate.Value.ToString(_dateFormat) : "";
                lblPublish.Text = repositoryInfo.PublishDate != null ? repositoryInfo.PublishDate.Value.ToString(_dateFormat) : "";

                // The modified date row is not displayed.
                rowmodified.Height = new GridLength(0);
                if (Utility.IsClientMode)
                {
                    // number of bundles and form factor are meaningless in client mode
                    rowformfactor.Height = new GridLength(0);
                    rownumofbun.Height = new GridLength(0);

                    // number of unassigned components has been accessed in WSUS side,
                    //all we know is whether there is any unassigned component
                    rowunassigned.Height = new GridLength(0);
                }
                else
                {
                    // Line of business is shown only in client mode.
                    rowlineofbiz.Height = new GridLength(0);
                }

                // Focus goes to a read-only field so the editable name is not selected when the
                // dialog opens.
                txtSystemModels.Focus();
            }
        }

        /// <summary>
        /// The Apply changes button click event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void BtnApplyChangesClick(object sender, RoutedEventArgs e)
        {
            var modifyRepo = new ModifyDbRepository();

            // The mode string is compared without regard to case, so "Client" and "CLIENT" also
            // select client mode.
            if (Utility.RMMode.ToLower() == "client")
            {
                modifyRepo.ClientMode = true;
            }

            var repositoryId = new Guid(_mRepositoryInfo.Repository.ID);
            // Apply is disabled before the database calls so a second click cannot start another
            // update while this one runs.
            btnApplyChanges.IsEnabled = false;

            //Update Name & Description
            if (_mRepositoryInfo.Repository.Name.ToUpper().Trim() != txtName.Text.ToUpper().Trim())
            {
                // The name comparison above ignores case and surrounding spaces. For example,
                // "Repo1" renamed to " repo1 " skips the rename call, and the stored name keeps
                // its old casing.
                Error_Code_ModifyDbRepo errorCode = modifyRepo.UpdateRepositoryName(repositoryId, txtName.Text.Trim());

                switch (errorCode)
                {
                    case Error_Code_ModifyDbRepo.DUPLICATE_NAME:
                        MessageBox.Show("The name has been used by another repository.\nPlease choose an unique name and try again.", "Duplicate Name", MessageBoxButton.OK, MessageBoxImage.Stop);
                        // Only a duplicate name re-enables Apply so the user can pick another
                        // name. A general failure leaves it disabled and asks the user to reopen
                        // the dialog.
                        btnApplyChanges.IsEnabled = true;
                        return;

                    case Error_Code_ModifyDbRepo.REPOSITORY_NOT_FOUND:
                        MessageBox.Show("System encountered an internal failure, please close this window and try again.", "Invalid repository", MessageBoxButton.OK, MessageBoxImage.Stop);
                        return;

                    case Error_Code_ModifyDbRepo.SUCCESS:
                        break;
                }

                // The cached description is updated only after a successful rename. The database
                // description update below compares against the description shown at load.
                _mRepositoryInfo.Repository.Description = txtDescription.Text.Trim();

                if (_mStrOldName != txtName.Text.Trim())
                {
                    // _mRepositoryInfo is the caller's object, so this change is visible to the
                    // caller after the dialog closes.
                    _mRepositoryInfo.Repository.Name = txtName.Text.Trim();
                }
            }

            if (_mRepositoryInfo.Repository.Description == null || _mInitRepoDesc != txtDescription.Text)
            {
                modifyRepo.UpdateRepositoryDescription(repositoryId, txtDescription.Text.Trim());
            }

            // Setting DialogResult closes the hosting window. It runs only after both updates have
            // been attempted.
            _window.DialogResult = true;
        }

        /// <summary>
        /// The Name textbox TextChanged event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void TxtNameTextChanged(object sender, EventArgs e)
        {
            // _mBIsChanged latches. Once any edit differs from the initial text it stays true
            // until the next load, so typing the original text back does not disable Apply again.
            if (!_mBIsChanged && txtName.Text.Trim() != _mInitRepoName.Trim())
            {
                _mBIsChanged = true;
            }

            // A name that is empty or only whitespace always disables Apply and shows the shared
            // WarningTip. For read-only repositories that tip already carries the read-only
            // message.
            if (string.IsNullOrEmpty(txtName.Text.Trim()))
            {
                btnApplyChanges.IsEnabled = false;
                pbNameWarning.Visibility = Visibility.Visible;
                WarningTip.Visibility = Visibility.Visible;
            }
            else if (!txtName.IsReadOnly && _mBIsChanged)
            {
                btnApplyChanges.IsEnabled = true;
                pbNameWarning.Visibility = Visibility.Hidden;
                WarningTip.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// The Description textbox TextChanged event handler.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void TxtDescriptionTextChanged(object sender, EventArgs e)
        {
            if (!_mBIsChanged && txtDescription.Text.Trim() != _mInitRepoDesc.Trim())
            {
                _mBIsChanged = true;
            }

            // A description edit enables Apply only when the name is editable and not blank. This
            // keeps a blank name from being re-enabled through the description box.
            if (!txtName.IsReadOnly && _mBIsChanged && txtName.Text.Trim() != string.Empty)
            {
                btnApplyChanges.IsEnabled = true;
            }
        }

        /// <summary>
        /// method to display Error Report on external window.
        /// </summary>
        /// <param name="report">
        ///  Report to be displayed.
        /// </param>
        private void DisplayErrorReport(string report)
        {
            string reportContent = report;

            DialogBox dialog = new DialogBox();

            dialog.Title = "Import Errors";
            dialog.EnableDoNotShowThisAgain = false;
            dialog.IconType = IconType.Information;
            dialog.ResizeMode = ResizeMode.NoResize;
            dialog.HorizontalContentAlignment = HorizontalAlignment.Stretch;
            dialog.VerticalContentAlignment = VerticalAlignment.Stretch;

            dialog.WindowStartupLocation = WindowStartupLocation.CenterScreen;

            WrapPanel wp = new WrapPanel();
            // A fixed width makes the report text wrap inside the dialog instead of widening it.
            wp.Width = 400;
            wp.HorizontalAlignment = HorizontalAlignment.Left;
            wp.VerticalAlignment = VerticalAlignment.Center;

            TextBox tb = new TextBox();

            tb.Text = reportContent;
            tb.TextWrapping = TextWrapping.Wrap;
            tb.VerticalScrollBarVisibility = ScrollBarVisibility.Auto;

            wp.Children.Add(tb);

            dialog.MainContent = wp;

            dialog.Buttons.Add("Close");

            // The report window is modal, so it blocks this dialog until it is closed.
            dialog.ShowDialog();
           
        }

        /// <summary>
        /// action for clicking on "View Report" button.
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void btnReport_Click(object sender, RoutedEventArgs e)
        {
            DisplayErrorReport(errorReport);
        }
    }
}
