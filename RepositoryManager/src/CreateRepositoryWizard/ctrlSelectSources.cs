/*
 * Wizard page that lets the user choose the repository the wizard starts from: an empty one, the
 * remote server, a local XML or CAB file, or an entry from the recent list. The radio and list
 * handlers write the choice into the shared ImportData flags and RepositorySource. OnPaint
 * restores the controls from ImportData through InitControls whenever its DirtyFlag is set, and
 * starts a connection ping whose result enables or disables the remote option. When the wizard's
 * Next button is pressed, the chosen source is taken from a cache or loaded on a BackgroundWorker
 * behind a modal wait dialog, and a failed load cancels the page change. OnPaint and the handlers
 * dereference m_importData, which only the two-argument constructor sets.
 */
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace RepositoryManager.CreateRepositoryWizard
{
    /// <summary>
    /// The four radio buttons are mutually exclusive, and each CheckedChanged handler clears the
    /// other ImportData flags so that at most one of LocalRepository, FtpTorritixCom,
    /// RecentRepository and CreateEmpty stays true.
    /// </summary>
    public class ctrlSelectSources : UserControl
    {
        /// <summary>
        /// Error text that Utility.LoadRepository fills on the worker thread;
        /// parent_NextButtonPressed shows it when a load fails, or a generic message while it is
        /// still empty.
        /// </summary>
        string m_strError = "";
        /// <summary>
        /// Modal dialog shown while waitWorker loads; the worker receives it and closes it through
        /// Utility.CloseWaitWindow.
        /// </summary>
        PleaseWait waitWindow;
        IWizard m_parent;
        IController m_controller;
        /// <summary>
        /// Repository already loaded for the current choice; handlers set it to null to force a
        /// reload on the next Next press.
        /// </summary>
        IRepository m_Repository;
        /// <summary>
        /// Per-page cache of loaded repositories, filled by the constructor from ImportData and
        /// LoadedRepositories and extended after each successful load.
        /// </summary>
        Dictionary<string, IRepository> lstLoadedRepos;
        ImportData m_importData;
        /// <summary>
        /// Raises PingCompleted with the connection result after InitControls calls StartPinging.
        /// </summary>
        ConnectionPing pingConnection;

        private IContainer components;
        private Label lblIndicate_Sources;
        private Panel groupBox1;
        private Button btnBrowseRepository;
        private RadioButton rbtLocalRepository;
        private RadioButton rbtFtpTorritixCom;
        private ListBox lstRecentRepositories;
        private RadioButton rbtRecentRepository;
        private OpenFileDialog dlgOpenFile;
        private TextBox txtRepositoryPath;
        private BackgroundWorker waitWorker;
        private RadioButton rbtEmptyRepository;
        private Button btnRefresh;

        /// <summary>
        /// Lets the ping callback run SetControls through Control.Invoke.
        /// </summary>
        private delegate void SetControlsDelegate(bool bFtpTorritixCom);

        public ctrlSelectSources(IWizard parent)
        {
            InitializeComponent();
            // The remote option's label is prefixed with Utility.RMMode in parentheses.
            rbtFtpTorritixCom.Text = String.Format("({0}) ftp.vendor.example", Utility.RMMode);
            m_parent = parent;
            m_controller = Utility.CreateController();
            lstLoadedRepos =
               new Dictionary<string, IRepository>();

            pingConnection = new ConnectionPing();
            // The handler updates controls, so it goes through Invoke rather than touching them
            // directly.
            pingConnection.PingCompleted +=
                new PingCompletedDelegate(pingConnection_PingCompleted);
            lstRecentRepositories.HorizontalScrollbar = true;
        }

        /// <summary>
        /// Invoke runs SetControls on the control's UI thread and blocks until it returns; any
        /// exception from Invoke is discarded, so SetControls then does not run.
        /// </summary>
        private void pingConnection_PingCompleted(bool bResult, string strError)
        {
            SetControlsDelegate set_controls_deleg =
                new SetControlsDelegate(SetControls);
            try
            {
                Invoke(set_controls_deleg, new object[] { bResult });
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Seeds the cache with the repository already in ImportData and with every globally loaded
        /// repository, then subscribes to the wizard's Next button so that loading happens before
        /// the page is left.
        /// </summary>
        public ctrlSelectSources(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_importData = repData;
            m_Repository = null;
            // Path entry and Browse stay disabled until the Local option is checked.
            btnBrowseRepository.Enabled = false;
            txtRepositoryPath.Enabled = false;

            if (m_importData != null && m_importData.Repository != null)
            {
                // The entry is keyed by repository name; Dictionary.Add throws if a key from
                // LoadedRepositories below matches a name already added.
                lstLoadedRepos.Add(Utility.GetRepositoryName(m_importData.Repository), m_importData.Repository);
                m_Repository = m_importData.Repository;
            }

            foreach (KeyValuePair<string, IRepository> repo in LoadedRepositories.Repositories)
            {
                lstLoadedRepos.Add(repo.Key, repo.Value);
            }
            parent.NextButtonPressed +=
                new ButtonPressedDelegate(parent_NextButtonPressed);
        }

        /// <summary>
        /// Does nothing unless ImportData.DirtyFlag is set; clearing the flag first means later
        /// paints skip the restore, and the radio handlers fired by the Checked assignments below
        /// then see DirtyFlag as false.
        /// </summary>
        private void InitControls()
        {
            // Remote is only enabled after a successful ping or Refresh, so the Refresh button is
            // not needed.
            if (rbtFtpTorritixCom.Enabled)
            {
                btnRefresh.Visible = false;
            }
            if (m_importData.DirtyFlag)
            {
                m_importData.DirtyFlag = false;
                // The recent list is filled once, and entries whose file no longer exists are
                // skipped.
                if (lstRecentRepositories.Items.Count == 0)
                {
                    foreach (KeyValuePair<string, string> repo in RecentRepositories.Repositories)
                    {
                        if (File.Exists(repo.Value))
                        {
                            ListItem recentItem = new ListItem(repo.Key, repo.Value);

                            lstRecentRepositories.Items.Add(recentItem);
                        }
                    }
                }
                // Restore order: Empty when allowed, otherwise Local in its place, then remote,
                // local, and finally recent.
                if (rbtEmptyRepository.Enabled && m_importData.CreateEmpty)
                {
                    rbtEmptyRepository.Checked =
                        m_importData.CreateEmpty;
                }
                else if (!rbtEmptyRepository.Enabled && m_importData.CreateEmpty)
                {
                    rbtLocalRepository.Checked =
                        true;
                    m_importData.LocalRepository =
                        true;
                }
                else if (m_importData.FtpTorritixCom)
                {
                    rbtFtpTorritixCom.Checked =
                        m_importData.FtpTorritixCom;
                }
                else if (m_importData.LocalRepository)
                {
                    rbtLocalRepository.Checked =
                        m_importData.LocalRepository;

                }
                else
                {
                    rbtRecentRepository.Checked =
                        m_importData.RecentRepository;
                }

                ListItem item;
                if (m_Repository != null)
                {
                    // The new ListItem instance is selected only if the list's IndexOf finds an
                    // equal item already in the list.
                    item = new ListItem(Utility.GetRepositoryName(m_Repository), m_Repository.Location);
                    lstRecentRepositories.SelectedItem = item;

                }

                // Outside recent mode any selection made above is cleared again.
                if (!m_importData.RecentRepository)
                {
                    lstRecentRepositories.SelectedItem = null;
                }

                // Each restore starts a fresh ping; its result reaches SetControls.
                pingConnection.StartPinging();

            }
        }

        /// <summary>
        /// On failure, a checked remote option falls back to Empty when that option is allowed and
        /// to Local otherwise, and Refresh is shown so that the user can retry.
        /// </summary>
        private void SetControls(bool bFtpTorritixCom)
        {
            if (bFtpTorritixCom)
            {
                rbtFtpTorritixCom.Enabled =
                    true;
            }
            else
            {
                rbtFtpTorritixCom.Enabled = false;
                btnRefresh.Visible = true;
                if (rbtFtpTorritixCom.Checked)
                {
                    rbtFtpTorritixCom.Checked = false;
                    if (rbtEmptyRepository.Enabled)
                    {
                        rbtEmptyRepository.Checked = true;
                    }
                    else
                    {
                        rbtLocalRepository.Checked =
                            true;
                    }
                }
            }
        }

        private void m_parent_TabKeyPressed()
        {
            rbtFtpTorritixCom.Select();
            rbtFtpTorritixCom.Focus();
        }

        /// <summary>
        /// Runs only after InitControls has consumed DirtyFlag. Loading happens when no repository
        /// has been loaded for the chosen source yet or m_Repository no longer matches
        /// ImportData.Repository; the radio and list handlers null m_Repository to force this.
        /// </summary>
        private void parent_NextButtonPressed(CancelEventArgs e)
        {
            if (!m_importData.DirtyFlag)
            {
                IRepository repository = null;
                // The cache is consulted first: LoadedRepositories, then lstLoadedRepos by
                // RepositorySource; either hit accepts the page without loading.
                if ((m_Repository == null) || (m_Repository != m_importData.Repository))
                {
                    if (LoadedRepositories.IsLoaded("", m_importData.RepositorySource, out repository))
                    {
                        e.Cancel = false;
                        m_Repository = repository;
                        m_importData.Repository = repository;
                        return;
                    }
                    // Successful loads below add entries under the repository name, so this lookup
                    // only finds them when the name equals RepositorySource.
                    if (lstLoadedRepos.ContainsKey(m_importData.RepositorySource))
                    {
                        e.Cancel = false;
                        m_Repository = lstLoadedRepos[m_importData.RepositorySource];
                        m_importData.Repository = m_Repository;
                        return;
                    }
                    // The worker starts before ShowDialog, which blocks here until
                    // waitWorker_DoWork closes the dialog through Invoke on the UI thread.
                    waitWindow = new PleaseWait((Form)m_parent);
                    waitWorker.RunWorkerAsync(waitWindow);
                    if (waitWindow.ShowDialog() == DialogResult.OK)
                    {
                        e.Cancel =
                           false;
                        m_Repository =
                            m_importData.Repository;
                        // A new repository is cached under its name and added to the recent list
                        // and the global recent repositories unless already present.
                        string strRepoName = "";
                        strRepoName =
                            Utility.GetRepositoryName(m_Repository);
                        if (!lstLoadedRepos.ContainsKey(strRepoName))
                        {
                            lstLoadedRepos.Add(strRepoName, m_Repository);
                        }
                        if (!RecentRepositories.Repositories.ContainsKey(strRepoName))
                        {
                            RecentRepositories.AddRepository(m_Repository);
                            lstRecentRepositories.Items.Add(new ListItem(strRepoName, m_Repository.Location));
                        }
                    }
                    else
                    {
                        if (m_strError != "")
                        {
                            MessageBox.Show(m_strError);
                        }
                        else
                        {
                            MessageBox.Show("Error Loading Repository");
                        }
                        // A failed load clears the path and the selection and keeps the wizard on
                        // this page.
                        txtRepositoryPath.Text = "";
                        lstRecentRepositories.SelectedItem = null;
                        e.Cancel =
                           true;
                    }
                }

            }
        }

        /// <summary>
        /// Empty is only offered by the create-repository wizards when ImportData.LoadExisting is
        /// false. InitControls and EnableBtnNext run on every paint, and InitControls only does
        /// work while DirtyFlag is set.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Source Repository");
            if (m_parent is frmImportBundles)
            {
                lblIndicate_Sources.Text = "Indicate the sources that you would like to use as a basis to select bundle(s).";
            }
            if (m_parent is frmCreateRepository || m_parent is frmClientCreateRepository)
            {
                if (!m_importData.LoadExisting)
                {
                    rbtEmptyRepository.Enabled = true;
                }
                else
                {
                    rbtEmptyRepository.Enabled = false;
                }
            }
            else
            {
                rbtEmptyRepository.Enabled = false;
            }
            InitControls();
            EnableBtnNext();
        }

        private void lstCustomRepository_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only a selection made in recent mode changes the source; clearing m_Repository makes
            // Next reload it.
            if (rbtRecentRepository.Checked && lstRecentRepositories.SelectedItem != null)
            {
                ListItem item = (ListItem)lstRecentRepositories.SelectedItem;
                m_importData.RepositorySource =
                   item.Value.ToString();
                m_Repository = null;
            }
            EnableBtnNext();
        }

        private void btnBrowseRepository_Click(object sender, EventArgs e)
        {
            if (dlgOpenFile.ShowDialog() == DialogResult.OK)
            {
                // Choosing the path already shown returns early, without calling EnableBtnNext.
                if (dlgOpenFile.FileName == txtRepositoryPath.Text)
                {
                    MessageBox.Show("Repository is already loaded", "Duplicate Repository", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    return;
                }
                txtRepositoryPath.Text =
                    dlgOpenFile.FileName;
                m_importData.RepositorySource =
                    dlgOpenFile.FileName;
            }
            EnableBtnNext();
        }

        /// <summary>
        /// Next is allowed for Local only with a non-empty path, for Recent only with a selected
        /// entry, and always for the remote and Empty options; with no option checked it is
        /// disabled.
        /// </summary>
        private void EnableBtnNext()
        {
            if (rbtLocalRepository.Checked)
            {
                if (!String.IsNullOrEmpty(txtRepositoryPath.Text) &&
                    !String.IsNullOrEmpty(txtRepositoryPath.Text))
                {
                    m_parent.EnableNextButton(true);
                }
                else
                {
                    m_parent.EnableNextButton(false);
                }
            }
            else if (rbtRecentRepository.Checked)
            {
                if (lstRecentRepositories.SelectedItems.Count > 0)
                {
                    m_parent.EnableNextButton(true);
                }
                else
                {
                    m_parent.EnableNextButton(false);
                }
            }
            else if (rbtFtpTorritixCom.Checked)
            {
                m_parent.EnableNextButton(true);
            }
            else if (rbtEmptyRepository.Checked)
            {
                m_parent.EnableNextButton(true);
            }
            else
            {
                m_parent.EnableNextButton(false);
            }
        }

        private void txtRepositoryPath_Leave(object sender, EventArgs e)
        {
            // The path is checked on leaving the field; a missing file clears the text, returns
            // focus and leaves RepositorySource unchanged.
            if (rbtLocalRepository.Checked && !String.IsNullOrEmpty(txtRepositoryPath.Text))
            {
                if (File.Exists(txtRepositoryPath.Text))
                {
                    m_importData.RepositorySource = txtRepositoryPath.Text;
                }
                else
                {
                    txtRepositoryPath.Text = "";
                    txtRepositoryPath.Focus();
                    MessageBox.Show("File Not Found - Please provide a valid address.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            EnableBtnNext();
        }

        private void rbtFtpTorritixCom_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtFtpTorritixCom.Checked)
            {
                // While DirtyFlag is still set, the repository restored from ImportData is kept;
                // otherwise m_Repository is cleared so that Next loads the remote source.
                if (!m_importData.DirtyFlag)
                {
                    m_Repository =
                        null;
                }
                // Remote mode uses Utility.RemoteRepositoryPath as the source and turns off the
                // other flags and inputs.
                m_importData.RepositorySource =
                    Utility.RemoteRepositoryPath;
                m_importData.FtpTorritixCom =
                    true;
                m_importData.RecentRepository =
                    false;
                m_importData.CreateEmpty =
                    false;
                m_importData.LocalRepository = false;
                txtRepositoryPath.Text = "";
                lstRecentRepositories.SelectedItem =
                    null;
                lstRecentRepositories.Enabled =
                    false;
                btnBrowseRepository.Enabled =
                    false;
                txtRepositoryPath.Enabled =
                    false;
                // Next is enabled here directly, without calling EnableBtnNext.
                m_parent.EnableNextButton(true);
            }
            else
            {
                m_importData.FtpTorritixCom =
                    false;
            }
        }

        private void rbtLocalRepository_CheckedChanged(object sender, EventArgs e)
        {
            if (rbtLocalRepository.Checked)
            {
                txtRepositoryPath.Enabled =
                    true;
                txtRepositoryPath.Focus();
                btnBrowseRepository.Enabled =
                    true;
                lstRecentRepositories.SelectedItem =
                    null;
                lstRecentRepositories.Enabled =
                    false;
                m_importData.LocalRepository =
                    true;
                m_importData.FtpTorritixCom = false;
                m_importData.CreateEmpty = false;
                m_importData.RecentRepository = false;
                // Same rule as the remote handler: m_Repository is kept only while ImportData is
                // still being restored.
                if (!m_importData.DirtyFlag)
                {
                    m_Repository =
                        null;
                }
            }
            else
            {
                txtRepositoryPath.Enabled =
                    false;
                m_importData.LocalRepository =
                    false;
            }
            EnableBtnNext();
        }

        private void rbtEmptyRepository_CheckedChanged(object sender, EventArgs e)
        {
            // CreateEmpty follows the checked state in both directions, and Empty mode never loads
            // a repository.
            m_importData.CreateEmpty =
                rbtEmptyRepository.Checked;
            if (rbtEmptyRepository.Checked)
            {
                lstRecentRepositories.SelectedItem =
                    null;
                lstRecentRepositories.Enabled =
                    false;
                txtRepositoryPath.Text = "";
                m_importData.LocalRepository =
                    false;
                m_importData.FtpTorritixCom = false;
                m_importData.RecentRepository = false;
                m_importData.CreateEmpty = true;
            }
            EnableBtnNext();
        }

        private void rbtCustomRepository_CheckedChanged(object sender, EventArgs e)
        {
            // Recent mode enables the list but keeps m_Repository;
            // lstCustomRepository_SelectedIndexChanged clears it once an entry is picked.
            if (rbtRecentRepository.Checked)
            {
                txtRepositoryPath.Text = "";
                txtRepositoryPath.Enabled =
                    false;
                btnBrowseRepository.Enabled =
                    false;
                lstRecentRepositories.Enabled =
                    true;
                m_importData.RecentRepository =
                    true;
                m_importData.LocalRepository = false;
                m_importData.FtpTorritixCom = false;
                m_importData.CreateEmpty = false;
            }
            else
            {
                m_importData.RecentRepository =
                    false;
            }
            EnableBtnNext();
        }

        private void txtRepositoryPath_TextChanged(object sender, EventArgs e)
        {
            // Next follows whether the text is empty, whatever option is checked.
            if (!String.IsNullOrEmpty(txtRepositoryPath.Text))
            {
                m_parent.EnableNextButton(true);
            }
            else
            {
                m_parent.EnableNextButton(false);
            }
        }

        /// <summary>
        /// Runs on the worker thread. An empty RepositorySource counts as a failure, and on success
        /// LoadRepository writes the loaded repository into m_importData.Repository through its ref
        /// argument. The result is sent to the UI thread so that the wait dialog closes and
        /// ShowDialog in parent_NextButtonPressed returns.
        /// </summary>
        private void waitWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            bool bSuccess = false;
            if (!String.IsNullOrEmpty(m_importData.RepositorySource))
            {
                if (!Utility.LoadRepository(m_importData.RepositorySource, m_importData.FtpTorritixCom, ref m_importData.Repository, ref m_strError))
                {
                    bSuccess = false;
                }
                else
                {
                    bSuccess = true;
                }
            }
            WaitWindowCloseDelegate deleg =
                new WaitWindowCloseDelegate(Utility.CloseWaitWindow);
            Invoke(deleg, new object[] { waitWindow, bSuccess });

        }

        private void btnRefresh_Click(object sender, EventArgs e)
        {
            // When the check fails nothing changes: remote stays disabled and Refresh stays
            // visible.
            bool bRet = frmRepositoryManager.IsConnectionAvailable((Form)m_parent, true);
            if (bRet)
            {
                rbtFtpTorritixCom.Enabled = true;
                btnRefresh.Visible = false;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Initial layout: remote is checked but disabled, and the path box, Browse and recent list
        /// are disabled until a ping result or a radio handler enables them. The remote option's
        /// Checked is set before its handler is attached, so no CheckedChanged fires here.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblIndicate_Sources = new Label();
            this.groupBox1 = new Panel();
            this.btnRefresh = new Button();
            this.rbtEmptyRepository = new RadioButton();
            this.txtRepositoryPath = new TextBox();
            this.lstRecentRepositories = new ListBox();
            this.rbtRecentRepository = new RadioButton();
            this.btnBrowseRepository = new Button();
            this.rbtLocalRepository = new RadioButton();
            this.rbtFtpTorritixCom = new RadioButton();
            this.dlgOpenFile = new OpenFileDialog();
            this.waitWorker = new BackgroundWorker();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblIndicate_Sources
            // 
            this.lblIndicate_Sources.Location = new Point(7, 11);
            this.lblIndicate_Sources.Name = "lblIndicate_Sources";
            this.lblIndicate_Sources.Size = new Size(340, 35);
            this.lblIndicate_Sources.TabIndex = 4;
            this.lblIndicate_Sources.Text = "Indicate the sources that you would like to use as a basis for your new repository.";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnRefresh);
            this.groupBox1.Controls.Add(this.rbtEmptyRepository);
            this.groupBox1.Controls.Add(this.txtRepositoryPath);
            this.groupBox1.Controls.Add(this.lstRecentRepositories);
            this.groupBox1.Controls.Add(this.rbtRecentRepository);
            this.groupBox1.Controls.Add(this.btnBrowseRepository);
            this.groupBox1.Controls.Add(this.rbtLocalRepository);
            this.groupBox1.Controls.Add(this.rbtFtpTorritixCom);
            this.groupBox1.Location = new Point(3, 44);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new Size(344, 295);
            this.groupBox1.TabIndex = 5;
            // 
            // btnRefresh
            // 
            this.btnRefresh.Location = new Point(254, 33);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Size = new Size(79, 23);
            this.btnRefresh.TabIndex = 8;
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.UseVisualStyleBackColor = true;
            this.btnRefresh.Visible = false;
            this.btnRefresh.Click += new EventHandler(this.btnRefresh_Click);
            // 
            // rbtEmptyRepository
            // 
            this.rbtEmptyRepository.AutoSize = true;
            this.rbtEmptyRepository.Location = new Point(8, 10);
            this.rbtEmptyRepository.Name = "rbtEmptyRepository";
            this.rbtEmptyRepository.Size = new Size(107, 17);
            this.rbtEmptyRepository.TabIndex = 7;
            this.rbtEmptyRepository.Text = "&Empty Repository";
            this.rbtEmptyRepository.UseVisualStyleBackColor = true;
            this.rbtEmptyRepository.CheckedChanged += new EventHandler(this.rbtEmptyRepository_CheckedChanged);
            // 
            // txtRepositoryPath
            // 
            this.txtRepositoryPath.Enabled = false;
            this.txtRepositoryPath.Location = new Point(8, 88);
            this.txtRepositoryPath.Name = "txtRepositoryPath";
            this.txtRepositoryPath.Size = new Size(246, 20);
            this.txtRepositoryPath.TabIndex = 2;
            this.txtRepositoryPath.TextChanged += new EventHandler(this.txtRepositoryPath_TextChanged);
            this.txtRepositoryPath.Leave += new EventHandler(this.txtRepositoryPath_Leave);
            // 
            // lstRecentRepositories
            // 
            this.lstRecentRepositories.Enabled = false;
            this.lstRecentRepositories.FormattingEnabled = true;
            this.lstRecentRepositories.Location = new Point(8, 143);
            this.lstRecentRepositories.Name = "lstRecentRepositories";
            this.lstRecentRepositories.Size = new Size(325, 134);
            this.lstRecentRepositories.TabIndex = 5;
            this.lstRecentRepositories.SelectedIndexChanged += new EventHandler(this.lstCustomRepository_SelectedIndexChanged);
            // 
            // rbtRecentRepository
            // 
            this.rbtRecentRepository.AutoSize = true;
            this.rbtRecentRepository.Location = new Point(8, 117);
            this.rbtRecentRepository.Name = "rbtRecentRepository";
            this.rbtRecentRepository.Size = new Size(113, 17);
            this.rbtRecentRepository.TabIndex = 4;
            this.rbtRecentRepository.Text = "&Recent Repository";
            this.rbtRecentRepository.UseVisualStyleBackColor = true;
            this.rbtRecentRepository.CheckedChanged += new EventHandler(this.rbtCustomRepository_CheckedChanged);
            // 
            // btnBrowseRepository
            // 
            this.btnBrowseRepository.Enabled = false;
            this.btnBrowseRepository.Location = new Point(261, 87);
            this.btnBrowseRepository.Name = "btnBrowseRepository";
            this.btnBrowseRepository.Size = new Size(75, 23);
            this.btnBrowseRepository.TabIndex = 3;
            this.btnBrowseRepository.Text = "Browse";
            this.btnBrowseRepository.UseVisualStyleBackColor = true;
            this.btnBrowseRepository.Click += new EventHandler(this.btnBrowseRepository_Click);
            // 
            // rbtLocalRepository
            // 
            this.rbtLocalRepository.AutoSize = true;
            this.rbtLocalRepository.Location = new Point(8, 62);
            this.rbtLocalRepository.Name = "rbtLocalRepository";
            this.rbtLocalRepository.Size = new Size(104, 17);
            this.rbtLocalRepository.TabIndex = 1;
            this.rbtLocalRepository.Text = "&Local Repository";
            this.rbtLocalRepository.UseVisualStyleBackColor = true;
            this.rbtLocalRepository.CheckedChanged += new EventHandler(this.rbtLocalRepository_CheckedChanged);
            // 
            // rbtFtpTorritixCom
            // 
            this.rbtFtpTorritixCom.AutoSize = true;
            this.rbtFtpTorritixCom.Checked = true;
            this.rbtFtpTorritixCom.Enabled = false;
            this.rbtFtpTorritixCom.Location = new Point(8, 36);
            this.rbtFtpTorritixCom.Name = "rbtFtpTorritixCom";
            this.rbtFtpTorritixCom.Size = new Size(79, 17);
            this.rbtFtpTorritixCom.TabIndex = 0;
            this.rbtFtpTorritixCom.TabStop = true;
            this.rbtFtpTorritixCom.Text = "ftp.vendor.example";
            this.rbtFtpTorritixCom.UseVisualStyleBackColor = true;
            this.rbtFtpTorritixCom.CheckedChanged += new EventHandler(this.rbtFtpTorritixCom_CheckedChanged);
            // 
            // dlgOpenFile
            // 
            this.dlgOpenFile.FileName = "Catalog.xml";
            this.dlgOpenFile.Filter = "Xml Files (*.xml)|*.xml|Cab Files (*.cab)|*.cab";
            // 
            // waitWorker
            // 
            this.waitWorker.DoWork += new DoWorkEventHandler(this.waitWorker_DoWork);
            // 
            // ctrlSelectSources
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblIndicate_Sources);
            this.Name = "ctrlSelectSources";
            this.Size = new Size(350, 350);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
