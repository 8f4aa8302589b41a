/*
 * Wizard page where the user picks either every system model or a subset, taken from the bundles
 * that match the operating system and form factor filters held in the shared ImportData. OnPaint
 * rebuilds the list only while ImportData.DirtyFlag is set and clears the flag first. The radio
 * buttons and list selection write the choice back into ImportData.AllSystemModels and
 * SelectedSystemModels. EnableBtnNext then tells the parent wizard whether Next may be pressed.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;
using Interfaces.Applications.Objects;

namespace RepositoryManager.CreateRepositoryWizard
{
  public partial class ctrlSelectSystemModels : UserControl
  {
    /// <summary>
    /// Wizard host that receives the page title and the Next button state.
    /// </summary>
    private IWizard m_parent;
    private string m_strFormFactor;

    private Interfaces.Applications.Objects.IRepository m_Repository;
    /// <summary>
    /// Shared wizard state. It is read for the filters and previous choices, and written with
    /// bundles and selected models.
    /// </summary>
    private ImportData m_importData;

    public ctrlSelectSystemModels(IWizard parent)
    {
      InitializeComponent();
      m_parent = parent;
      m_strFormFactor = "";
    }
    /// <summary>
    /// Chains to the other constructor, then stores the shared data. OnPaint and the handlers
    /// dereference m_importData, so this is the constructor they rely on.
    /// </summary>
    public ctrlSelectSystemModels(ref ImportData repData, IWizard parent) :this(parent)
    {
      m_importData = repData;
      m_Repository = m_importData.Repository;
      m_strFormFactor = GetFormFactorString();
    }

    /// <summary>
    /// Builds the filter set, refills ImportData.Bundles, and fills the list with one entry per
    /// platform. When a subset was chosen earlier, it reselects those platforms by Equals.
    /// </summary>
    private void InitControls()
    {
      string strErrorMsg = "";

      m_Repository = m_importData.Repository;
      m_strFormFactor = "";

      SearchFilters filters = new SearchFilters();
      OperatingSystems OSFilter = new OperatingSystems();
      FormFactor FormFactorFilter = new FormFactor();

      // An OS filter is added only for Windows or Linux. Any other value adds none, so both
      // systems pass.
      if (m_importData.OsFilter == OperatingSystemFilter.Windows)
      {
        OSFilter.OSFilter = OperatingSystemFilter.Windows;
        filters.AddFilter(OSFilter);
      }
      else if (m_importData.OsFilter == OperatingSystemFilter.Linux)
      {
        OSFilter.OSFilter = OperatingSystemFilter.Linux;
        filters.AddFilter(OSFilter);
      }

      // The form factor filter is always added and carries all three flags as they stand.
      FormFactorFilter.Blade = m_importData.BladeChassisFormFactor;
      FormFactorFilter.Rack = m_importData.RackFormFactor;
      FormFactorFilter.Tower = m_importData.TowerFormFactor;
      filters.AddFilter(FormFactorFilter);

      // Bundles
      m_importData.Bundles = new List<IBundle>();
      BundleOperations.GetBundlesForRepository(filters, m_importData.Repository, ref m_importData.Bundles, ref strErrorMsg);
      // get the list of systems
      List<IPlatform> unfilteredSystemList = new List<IPlatform>();      
      lstSelectModels.Items.Clear();
      BundleOperations.GetSystemsForBundles(m_importData.Bundles, ref unfilteredSystemList, ref strErrorMsg);
      Utility.SortList(ref unfilteredSystemList);
      
      foreach (IPlatform p in unfilteredSystemList)
      {
        ListItem item = new ListItem(p.BrandName + " " + p.ModelName, p);
        // make sure it doesn't exist
        if (FindItem(p) < 0)
        {
          lstSelectModels.Items.Add(item);
        }
      }

      int nIndex;
      if (m_importData.SelectedSystemModels != null && !m_importData.AllSystemModels)
      {
        foreach (IPlatform p in m_importData.SelectedSystemModels)
        {
          nIndex = FindItem(p);
          if (nIndex >= 0)
          {
            lstSelectModels.SelectedIndices.Add(nIndex);
          }
        }
      }
    }

    /// <summary>
    /// Linear search by IPlatform.Equals. It returns the item index, or -1 when the platform is
    /// absent. Every item must be a ListItem wrapping an IPlatform.
    /// </summary>
    private int FindItem (IPlatform platform)
    {
      for (int i = 0; i < lstSelectModels.Items.Count; i++)
      {
        ListItem lstItem = (ListItem) lstSelectModels.Items[i];
        IPlatform p = (IPlatform) lstItem.Value;
        if (platform.Equals(p))
        {
          return i;
        }
      }
      return -1;
    }
    /// <summary>
    /// Joins the chosen form factors with commas. For example, Rack and Blade give "Rack,Blade",
    /// and Tower alone gives ",Tower".
    /// </summary>
    private string GetFormFactorString ()
    {
      string strFormFactor = "";
      if (m_importData.RackFormFactor)
      {
        strFormFactor = "Rack";
      }
      if (m_importData.TowerFormFactor)
      {
        strFormFactor += ",Tower";
      }
      if (m_importData.BladeChassisFormFactor)
      {
        strFormFactor += ",Blade";
      }

      return strFormFactor;
    }

    /// <summary>
    /// Runs on every repaint. The title and Next state are set each time, but the costly rebuild
    /// happens only once per DirtyFlag change.
    /// </summary>
    protected override void OnPaint(PaintEventArgs e)
    {
      base.OnPaint(e);
      m_parent.SetTitle("Select System Model(s)");
      if (m_importData.DirtyFlag)
      {
        m_importData.DirtyFlag = false;
        InitControls();
        // After the list is filled, Include All replaces SelectedSystemModels with every listed
        // platform; otherwise the earlier subset is reselected.
        IncludeAll();
        if (!m_importData.AllSystemModels)
        {
          SetSelectedIndices();
        }

        // With no models listed, Select Models is disabled, so an empty subset can't be chosen.
        if (lstSelectModels.Items.Count == 0)
        {
          rbtSelectModels.Enabled = false;
        }
        else
        {
          rbtSelectModels.Enabled = true;
        }
        
      }
      EnableBtnNext();
    }


    /// <summary>
    /// Only when Include All is checked, this rebuilds SelectedSystemModels in list order from
    /// every item; otherwise the selection is left untouched.
    /// </summary>
    private void IncludeAll()
    {
      if (rbtIncludeAll.Checked)
      {
        m_importData.SelectedSystemModels = new List<IPlatform>();
        for (int i = 0; i < lstSelectModels.Items.Count; i++)
        {
          ListItem item = (ListItem)lstSelectModels.Items[i];
          IPlatform p = (IPlatform)item.Value;
          m_importData.SelectedSystemModels.Add(p);
        }
      }
    }

    /// <summary>
    /// Runs both when Include All gains the check and when it loses it. IncludeAll must come after
    /// the clear: clearing a non-empty selection raises SelectedIndexChanged, whose handler leaves
    /// SelectedSystemModels empty when Select Models is not checked.
    /// </summary>
    private void rbtIncludeAll_CheckedChanged(object sender, EventArgs e)
    {
      m_importData.AllSystemModels = rbtIncludeAll.Checked;
      lstSelectModels.Enabled = false;
      lstSelectModels.SelectedItems.Clear();
      IncludeAll();
      EnableBtnNext();
    }

    /// <summary>
    /// Reselects by the "Brand Model" text the items were built from. ListBox.FindString returns
    /// the first item whose text starts with that string.
    /// </summary>
    private void SetSelectedIndices()
    {
      // here we reset the selections, need to temporarily disable the event abit
      lstSelectModels.SelectedIndexChanged -= new EventHandler(lstSelectModels_SelectedIndexChanged);

      foreach (IPlatform p in m_importData.SelectedSystemModels)
      {
        int nIndex = lstSelectModels.FindString(p.BrandName + " " + p.ModelName);
        if (nIndex >= 0)
        {
          lstSelectModels.SelectedIndices.Add(nIndex);
        }
      }

      // reset the event
      lstSelectModels.SelectedIndexChanged += new EventHandler(lstSelectModels_SelectedIndexChanged);
    }

    /// <summary>
    /// Switching to Select Models starts with nothing chosen, which keeps Next disabled until an
    /// item is picked. SelectedSystemModels must not be null here.
    /// </summary>
    private void rbtSelectModels_CheckedChanged(object sender, EventArgs e)
    {
      m_importData.AllSystemModels = false;
      lstSelectModels.Enabled = rbtSelectModels.Checked;
      m_importData.SelectedSystemModels.Clear();
      EnableBtnNext();
    }

    /// <summary>
    /// Rebuilds the selection from the highlighted items only while Select Models is checked;
    /// otherwise it leaves an empty list.
    /// </summary>
    private void lstSelectModels_SelectedIndexChanged(object sender, EventArgs e)
    {
      m_importData.SelectedSystemModels = new List<IPlatform>();
      if (rbtSelectModels.Checked)
      {
        for (int i = 0; i < lstSelectModels.SelectedIndices.Count; i++)
        {
          ListItem item = (ListItem)lstSelectModels.Items[lstSelectModels.SelectedIndices[i]];
          IPlatform p = (IPlatform)item.Value;
          m_importData.SelectedSystemModels.Add(p);
        }
      }
      EnableBtnNext();
    }

    /// <summary>
    /// Next is always allowed under Include All. Under Select Models it needs at least one
    /// highlighted item, so 0 items disables Next and 1 or more enables it.
    /// </summary>
    private void EnableBtnNext()
    {
      if (rbtSelectModels.Checked)
      {
        if (lstSelectModels.SelectedItems.Count > 0)
        {
          m_parent.EnableNextButton(true);
        }
        else
        {
          m_parent.EnableNextButton(false);
        }
      }
      else
      {
        m_parent.EnableNextButton(true);
      }
    }

    /// <summary>
    /// A Tab key-up on Include All moves focus to Select Models. Shift+Tab does not match, because
    /// KeyData must equal Keys.Tab exactly.
    /// </summary>
    private void rbtIncludeAll_KeyUp(object sender, KeyEventArgs e)
    {
      if(e.KeyData == Keys.Tab)
      {
        rbtSelectModels.Select();
        rbtSelectModels.Focus();
      }
    }
  }
}
