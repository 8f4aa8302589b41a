/*
 * Fills the last wizard page with a read-only summary of the choices held in an ImportData object.
 * On each paint it sets the wizard title through the IWizard parent and picks one of three header
 * messages from the CreateEmpty and LoadExisting flags. It then writes the name, description, base
 * repositories, operating system, line of business, system models, bundles and component choice
 * into the value controls. The data object has to come through the two-argument constructor,
 * because OnPaint reads it without a null check.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Interfaces.Applications.Objects;

namespace RepositoryManager.CreateRepositoryWizard
{
    public partial class ctrlClientSummary : UserControl
    {
        /// <summary>
        /// Wizard host; the shown code uses it only to set the page title.
        /// </summary>
        private IWizard m_parent = null;
        /// <summary>
        /// Choices to summarise; stays null when the one-argument constructor is used.
        /// </summary>
        private ImportData m_RepData = null;

        public ctrlClientSummary(IWizard parent)
        {
            InitializeComponent();

            //Store reference to main form
            m_parent = parent;
        }

        /// <summary>
        /// Chains to the parent-only constructor, so InitializeComponent runs before the data is
        /// stored.
        /// </summary>
        public ctrlClientSummary(ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
        }

        /// <summary>
        /// Rebuilds all text on every paint, so the summary shows whatever m_RepData holds when the
        /// control is redrawn.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            //Set Wizard Title
            m_parent.SetTitle("Summary");
            // An empty repository hides the panel but does not return, unlike the load case, so
            // the value labels below are still filled while hidden.
            if(m_RepData.CreateEmpty)
            {
                lblSummary.Text = "Click finish to select destination for the empty repository.";
                panelSummary.Visible = false;
            }
            else
            {
                // A loaded repository has nothing to summarise, so the method returns before any
                // value label is touched.
                if (m_RepData.LoadExisting)
                {
                    lblSummary.Text = "Repository loaded successfully .... Click Finish to return to Repository Manager";
                    panelSummary.Visible = false;
                    return;
                }
                else
                {
                    lblSummary.Text = "Summary of settings for your new Repository.";
                    panelSummary.Visible = true;
                }
            }

            lblNameValue.Text = m_RepData.Name;
            lblDescriptionValue.Text = m_RepData.Description;
            lblBaseRepositoriesValue.Text = m_RepData.RepositorySource;
            // Any filter value other than Windows or Linux is reported as both.
            if (m_RepData.OsFilter == OperatingSystemFilter.Windows)
                lblOperatingSystemsValue.Text = "Windows";
            else if (m_RepData.OsFilter == OperatingSystemFilter.Linux)
                lblOperatingSystemsValue.Text = "Linux";
            else
                lblOperatingSystemsValue.Text = "Both (Windows, Linux)";
            
            // Each chosen line appends "Name, ". For example, Optiplex and Precision give
            // "Optiplex, Precision, "; Trim drops the trailing space and the Remove below cuts the
            // final comma, leaving "Optiplex, Precision".
            string strLOB = "";
            if(m_RepData.Optiplex)
            {
                strLOB += "Optiplex, ";
            }

            if(m_RepData.Latitude)
            {
                strLOB += "Latitude, ";
            }

            if(m_RepData.Precision)
            {
                strLOB += "Precision, ";
            }

            strLOB = strLOB.Trim();
            // With nothing chosen the string is still empty after Trim, and Remove would get index
            // -1 and throw, so a fixed message is shown instead.
            if (!string.IsNullOrEmpty(strLOB))
            {
                lblLineOfBusinessValue.Text = strLOB.Remove(strLOB.Length - 1, 1);
            }
            else
            {
                lblLineOfBusinessValue.Text = "No Line of Business Selected.";
            }

            string strSystemModels = "";
            // count only marks that the first item has been written, so commas fall between
            // entries; two platforms give "Brand1-Model1,Brand2-Model2" with no spaces.
            int count = 0;
            foreach (IPlatform platform in m_RepData.SelectedSystemModels)
            {
                if (count == 0)
                {
                    count = count + 1;
                    strSystemModels = (platform.BrandName + "-" + platform.ModelName);
                }
                else 
                {
                    strSystemModels = (strSystemModels + "," + platform.BrandName + "-" + platform.ModelName);
                }
            }

            lblSystemModelsValue.Text = strSystemModels;

            string strSystemBundles = "";
            // Reset so the same first-item check serves the bundle list; an empty selection leaves
            // the box blank.
            count = 0;
            foreach (IBundle bundle in m_RepData.SelectedBundles)
            {
                if (count == 0)
                {
                    count = count + 1;
                    strSystemBundles = (bundle.Name);
                }
                else
                {
                    strSystemBundles = (strSystemBundles + "," + bundle.Name);
                }
            }

            lblSystemBundlesValue.Text = strSystemBundles;

            if (m_RepData.AdditionalComponents)
            {
                lblAdditionalComponentsValue.Text = "Yes";
            }
            else
            {
                lblAdditionalComponentsValue.Text = "No";
            }
        }
    }
}
