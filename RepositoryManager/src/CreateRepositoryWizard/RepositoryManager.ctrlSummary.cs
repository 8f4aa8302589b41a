/*
 * Final wizard page that shows the settings gathered in the shared ImportData. OnPaint rewrites
 * the heading and every value on each repaint. For a load of an existing repository it hides the
 * panel and stops early. For an empty repository it hides the panel but still fills the values.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Interfaces.Applications.Objects;

namespace RepositoryManager.CreateRepositoryWizard
{
  public partial class ctrlSummary : UserControl
  {
    private IWizard m_parent;
    private ImportData m_RepData;
    public ctrlSummary(IWizard parent)
    {
      InitializeComponent();
      m_parent = parent;
    }

    /// <summary>
    /// Stores the shared data; OnPaint dereferences it.
    /// </summary>
    public ctrlSummary(ImportData repData, IWizard parent)
      : this(parent)
    {
      m_RepData = repData;
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      m_parent.SetTitle("Summary");

      // CreateEmpty is tested before LoadExisting, so when both are set the empty-repository
      // message wins.
      if (m_RepData.CreateEmpty)
      {
        lblSummary.Text = "Click finish to select destination for the empty repository.";
        panelSummary.Visible = false;
      }
      else if (m_RepData.LoadExisting)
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
    
      lblNameValue.Text = m_RepData.Name;
      lblDescriptionValue.Text = m_RepData.Description;

      lblBaseRepositoriesValue.Text = m_RepData.RepositorySource;
      // Any filter other than Windows or Linux is shown as both systems.
      if (m_RepData.OsFilter == OperatingSystemFilter.Windows)
      {
        lblOperatingSystemsValue.Text = "Windows";
      }
      else if (m_RepData.OsFilter == OperatingSystemFilter.Linux)
      {
        lblOperatingSystemsValue.Text = "Linux";
      }
      else
      {
        lblOperatingSystemsValue.Text = "Both (Windows, Linux)";
      }
      // Each chosen factor adds "Name, ". Trim drops the trailing space and Remove drops the final
      // comma. For example, "Rack, Blade Chassis, " becomes "Rack, Blade Chassis".
      string strFormFactors = "";
      if (m_RepData.RackFormFactor)
      {
        strFormFactors += "Rack, ";
      }
      if (m_RepData.TowerFormFactor)
      {
        strFormFactors += "Tower, ";
      }
      if (m_RepData.BladeChassisFormFactor)
      {
        strFormFactors += "Blade Chassis, ";
      }

      strFormFactors = strFormFactors.Trim();
      if (String.IsNullOrEmpty(strFormFactors))
      {
        lblFormFactorValue.Text = "No Form Factor Selected.";
      }
      else
      {
        lblFormFactorValue.Text = strFormFactors.Remove(strFormFactors.Length - 1, 1);
      }

      // Joins "Brand-Model" pairs with commas and no spaces; nIndex only marks the first entry. An
      // empty list yields empty text.
      String strModel = "";
      int nIndex = 0;
      foreach (IPlatform model in m_RepData.SelectedSystemModels)
      {
        if (nIndex == 0)
        {
          nIndex++;
          strModel = model.BrandName + "-" + model.ModelName;
        }
        else
        {

          strModel = strModel + "," + model.BrandName + "-" + model.ModelName;
        }
      }
      lblSystemModelsValue.Text = strModel;

      String strBundle = "";
      nIndex = 0;
      // Bundles are joined the same way. SelectedBundles must not be null.
      foreach (IBundle b in m_RepData.SelectedBundles)
      {
        if (nIndex == 0)
        {
          nIndex++;
          strBundle = b.Name;
        }
        else
        {

          strBundle = strBundle + "," + b.Name;
        }
      }
      lblSystemBundlesValue.Text = strBundle;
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
