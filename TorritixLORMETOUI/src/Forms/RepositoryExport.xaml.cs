/*
 * Runs the save dialog for the selected repository, which either saves the full repository or
 * marks a catalog-only export. The dialog also collects a base location and a report choice. On
 * Loaded, the path box, the file dialog's start name and the base-location option are filled from
 * the repository. A repository that Utility treats as read-only gets a desktop catalog path
 * instead. Browse and the path box keep savefileCatalogFilename in step with the typed path. Save
 * checks the path, then writes its choices to the public fields OutputPath, CatalogOnly,
 * FullReposave, GenerateReport and BaseLocation, and sets the host window's DialogResult to true
 * when the save goes ahead.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using ControlLibrary.Controls.Dialog;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using UserControl = System.Windows.Controls.UserControl;
using RollingLog;

namespace Torritix.LORMETO.UI.Forms
{
    public partial class RepositoryExport : UserControl
    {
        /// <summary>
        /// Compared case-insensitively, both against the repository's BaseLocation and as a prefix
        /// of its Location.
        /// </summary>
        const string TORRITIX_BASELOC = "ftp.vendor.example";
        /// <summary>
        /// A single dialog instance is shared by Loaded, Browse and the path box handler, so the
        /// last path entered becomes the dialog's starting file name.
        /// </summary>
        private SaveFileDialog savefileCatalogFilename = new SaveFileDialog();

        public string OutputPath = string.Empty;
        /// <summary>
        /// Resolved in the Loaded handler; btnSave_Click closes the dialog by setting this window's
        /// DialogResult.
        /// </summary>
        private Window _window = null;
        private IRepository m_selectedRepository;
        public bool CatalogOnly;
        public bool FullReposave;
        public bool GenerateReport;
        public string BaseLocation = string.Empty;

        public RepositoryExport(IRepository selectedRepository)
        {
            InitializeComponent();
            m_selectedRepository = selectedRepository;
            // Handled on Loaded rather than in the constructor, because Window.GetWindow finds the
            // host only once the control is in a window.
            this.Loaded += new RoutedEventHandler(RepositoryExport_Loaded);
        }

        void RepositoryExport_Loaded(object sender, RoutedEventArgs e)
        {
            _window = Window.GetWindow(this);
            savefileCatalogFilename.Filter = "Xml Files|*.xml|Cab Files|*.cab";
            tbBaseLocTextBox.Text = m_selectedRepository.BaseLocation.Trim();
            // A base location equal to the constant selects the FTP option; any other value,
            // including a blank one, selects the custom option with the text already filled in.
            if ((m_selectedRepository.BaseLocation.Trim().ToLower() == TORRITIX_BASELOC.ToLower()))
            {
                rbBaseLocTorritixFTP.IsChecked = true;
            }
            else
            {
                rbBaseLocCustom.IsChecked = true;
            }
            // A Location that starts with the constant is never copied into the path box, so the
            // box stays empty unless the read-only branch below fills it.
            if ((!(m_selectedRepository.Location.Trim().ToLower().StartsWith(TORRITIX_BASELOC.ToLower()))))
            {
                // The dialog's start name is taken from Location only for a repository that has a
                // location and is not treated as read-only.
                if ((m_selectedRepository.Location.Trim() != string.Empty) && (!Utility.CheckRepoTreatedAsReadOnly(m_selectedRepository)))
                {
                    savefileCatalogFilename.FileName = m_selectedRepository.Location.Trim();
                }
                tbSaveRepoPath.Text = m_selectedRepository.Location.Trim();
            }
            // A read-only repository is never offered its own location: the path points to the
            // desktop, with CatalogPC.xml when RMMode is "CLIENT" in any letter case and
            // Catalog.xml otherwise.
            if (Utility.CheckRepoTreatedAsReadOnly(m_selectedRepository))
            {
                switch (Utility.RMMode.ToUpper())
                {
                    case "CLIENT":
                        tbSaveRepoPath.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "CatalogPC.xml");
                        break;
                    default:
                        tbSaveRepoPath.Text = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Catalog.xml");
                        break;
                }
            }
            else if ((string.Empty == m_selectedRepository.Location.Trim()))
            {
                tbSaveRepoPath.IsEnabled = true;
                btnBrowseRepoFolder.IsEnabled = true;
            }
            else
            {
                tbSaveRepoPath.IsEnabled = true;
            }
            tbSaveRepoPath.Focus();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            // An empty start name falls back to Catalog.xml.
            if ((savefileCatalogFilename.FileName.Trim() == string.Empty))
            {
                savefileCatalogFilename.FileName = "Catalog.xml";
            }
            // A name with no file part gets Catalog.xml added; for example, "C:\out\" becomes
            // "C:\out\Catalog.xml". When GetDirectoryName returns null, as for a root path, the
            // trimmed name itself is used as the folder.
            if ((Path.GetFileNameWithoutExtension(savefileCatalogFilename.FileName.Trim()) == string.Empty))
            {
                savefileCatalogFilename.FileName = Path.Combine((Path.GetDirectoryName(savefileCatalogFilename.FileName) ?? savefileCatalogFilename.FileName.Trim()), "Catalog.xml");
            }
            // FilterIndex counts from 1: ".cab" selects the second filter (Cab Files), any other
            // extension forces the XML filter, and ".xml" leaves the index as it is.
            switch (Path.GetExtension(savefileCatalogFilename.FileName).ToLower().Trim())
            {
                case ".xml":
                    break;
                case ".cab":
                    savefileCatalogFilename.FilterIndex = 2;
                    break;
                default:
                    savefileCatalogFilename.FilterIndex = 1;
                    break;
            }
            if ((savefileCatalogFilename.ShowDialog() == DialogResult.OK))
            {
                tbSaveRepoPath.Text = savefileCatalogFilename.FileName;
            }
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            bool proceedWithSave = true;
            bool pathVerified = false;
            string msg;
            MessageBoxResult result;
            string catalogFilename;
            MessageBoxResult res;

            // && short-circuits, so Path.GetDirectoryName only sees text that is not empty and has
            // no invalid path characters. Directory.Exists then requires the parent folder to
            // exist; for "C:\" the folder is null and the check fails.
            if ((tbSaveRepoPath.Text.Trim() != string.Empty) && (tbSaveRepoPath.Text.Trim().IndexOfAny(Path.GetInvalidPathChars()) < 0) && (Directory.Exists(Path.GetDirectoryName(tbSaveRepoPath.Text.Trim()))))
            {
                pathVerified = true;
                // OutputPath is set as soon as the path passes, even if a later prompt stops the
                // save.
                OutputPath = tbSaveRepoPath.Text.Trim();
            }
            if (!pathVerified)
            {
                Torritix_MessageBox.Show("Repository path is empty or invalid", "Error", MessageBoxButton.OK,
                                     MessageBoxImage.Hand);
                tbSaveRepoPath.Focus();
                return;
            }

            if (rbSaveFullRepo.IsChecked == true)
            {
                CatalogOnly = false;
                msg = tbSaveRepoPath.Text.Trim();
                // The overwrite prompt appears only for a repository with no location yet; a
                // repository that already has a location is saved over an existing file without
                // asking.
                if ((string.Empty == m_selectedRepository.Location.Trim()) && (File.Exists(msg)))
                {
                    result = Torritix_MessageBox.Show("A repository is already contained in the specified directory.\nWould you like to overwrite it?", "Existing Repository Found",MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                    if ((result == MessageBoxResult.No))
                    {
                        proceedWithSave = false;
                        RollingTrace.TraceInformation(string.Format("Save repository: customer chose not to overwrite the repository ({0}).", msg));
                    }
                    else
                    {
                        RollingTrace.TraceInformation(string.Format("Save repository: customer chose to overwrite the repository ({0}).", msg));
                    }
                }
                if (proceedWithSave)
                {
                    //save full repository.
                    m_selectedRepository.Location = tbSaveRepoPath.Text.Trim();
                    LoadedRepositories.SaveSelected();

                    FullReposave = true;
                    // Setting DialogResult closes the window, but the handler keeps running, so
                    // BaseLocation and GenerateReport below are still assigned.
                    _window.DialogResult = true;
                }
            }
            // If neither base-location option is checked, BaseLocation keeps its earlier value.
            if ((rbBaseLocTorritixFTP.IsChecked == true))
            {
                BaseLocation = TORRITIX_BASELOC;
            }
            if ((rbBaseLocCustom.IsChecked == true))
            {
                BaseLocation = tbBaseLocTextBox.Text.Trim();
            }
            if ((rbGenReport.IsChecked == true))
            {
                GenerateReport = true;
            }
            else
            {
                GenerateReport = false;
            }
            // Catalog-only mode checks File.Exists on the untrimmed text, while OutputPath above
            // holds the trimmed path.
            if ((rbSaveCatalogOnly.IsChecked == true))
            {
                CatalogOnly = true;
                if (m_selectedRepository != null)
                {
                    catalogFilename = tbSaveRepoPath.Text;
                    if ((File.Exists(catalogFilename)))
                    {
                        res = Torritix_MessageBox.Show(string.Format("A catalog file ({0}) is already contained in the specified directory.\nWould you like to overwrite it?", catalogFilename), "Existing Catalog File Found", MessageBoxButton.YesNo, MessageBoxImage.Exclamation);
                        if ((res == MessageBoxResult.No))
                        {
                            proceedWithSave = false;
                        }
                    }
                    if ((proceedWithSave))
                    {
                        // Answering No to the overwrite prompt skips this, so the dialog stays
                        // open for another path.
                        _window.DialogResult = true;
                        return;
                    }
                }
                else
                {
                    Torritix_MessageBox.Show("Please load a repository before proceeding", "Incomplete Save Catalog File Options", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }

        /// <summary>
        /// Runs when the box's Focusable property changes. Any run of * ? &lt; &gt; | is stripped,
        /// so "a*b?.xml" becomes "ab.xml", and focus goes back to the box without updating the file
        /// dialog's name. A valid path becomes the file dialog's start name instead.
        /// </summary>
        private void tbSaveRepoPath_FocusableChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (tbSaveRepoPath.Text.Trim() != string.Empty)
            {
                if (System.Text.RegularExpressions.Regex.IsMatch(tbSaveRepoPath.Text, @"[*?<>|]+"))
                {
                    Torritix_MessageBox.Show("A file name cannot contain any of the following characters: \n: * ? < > |", "Path Error", MessageBoxButton.OK, MessageBoxImage.Hand);
                    tbSaveRepoPath.Text = System.Text.RegularExpressions.Regex.Replace(tbSaveRepoPath.Text, @"[*?<>|]+", "");
                    tbSaveRepoPath.Focus();
                    return;
                }
                savefileCatalogFilename.FileName = tbSaveRepoPath.Text;
            }
        }
    }
}
