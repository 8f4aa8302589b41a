/*
 * Shows an operating-system filter. Three mutually exclusive radio buttons pick All, Windows or
 * Linux, and a multi-select list shows the matching operating systems found in the repository. The
 * OperatingSystems object, which is also the base class's m_searchFilterBase, is read to set up
 * the controls and written by the event handlers; FilterChanged then passes it to listeners.
 * SetSearch must be called to supply the repository, and until then the list stays empty. Code
 * that changes the controls turns m_bDoEvent off first, so the events it raises neither rewrite
 * the filter nor notify listeners.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.Controls.SearchFilterControls
{
    public class ctrlOperatingSystems : ctrlSeachFilterbase
    {
        /// <summary>
        /// The same object as m_searchFilterBase, kept under its concrete type so OSFilter and
        /// SelectedOSes can be reached without casting.
        /// </summary>
        private OperatingSystems m_Oses;
        /// <summary>
        /// Gates every event handler and is false while code, not the user, changes the controls.
        /// It stays false until the constructor ends, so events raised while the designer code runs
        /// are ignored while m_Oses is still null.
        /// </summary>
        private bool m_bDoEvent;
        /// <summary>
        /// Null until SetSearch is called; SetOses lists nothing while it is null.
        /// </summary>
        private IRepository m_repository;

        private System.ComponentModel.IContainer components = null;
        private RadioButton rbtWindows;
        private RadioButton rbtLinux;
        private ListBox lbOperatingSystems;
        private RadioButton rbtAll;

        public ctrlOperatingSystems(SearchFilterBase filter)
        {
            InitializeComponent();

            if (filter != null)
            {
                m_searchFilterBase = filter;
                // The cast throws InvalidCastException if the filter passed in is some other
                // SearchFilterBase type.
                m_Oses = (OperatingSystems)m_searchFilterBase;
            }
            else
            {
                // All must be checked by default
                m_Oses = new OperatingSystems();
                m_searchFilterBase = m_Oses;
            }
            
            m_bDoEvent = true;
        }

        private void rbtWindows_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // CheckedChanged fires for the button being unchecked as well as for the one being
                // checked. The Checked tests let only the newly checked button update OSFilter,
                // rebuild the list and raise a single FilterChanged.
                if (rbtWindows.Checked) m_Oses.OSFilter = OperatingSystemFilter.Windows;

                if (rbtWindows.Checked)
                {
                    // SetOses clears and refills the list for the new OS type and drops saved
                    // selections that are no longer shown.
                    SetOses();
                    FilterChanged();
                }
            }
        }

        private void rbtLinux_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                if (rbtLinux.Checked) m_Oses.OSFilter = OperatingSystemFilter.Linux;
                
                if (rbtLinux.Checked)
                {
                    lbOperatingSystems.Items.Clear();
                    SetOses();
                    FilterChanged();
                }
            }
        }

        /// <summary>
        /// Replaces the repository and the filter, with a new OperatingSystems when OsesFilters is
        /// null. It then pushes the filter into the radio buttons and the list; both steps hold
        /// m_bDoEvent false, so loading raises no FilterChanged.
        /// </summary>
        public void SetSearch(IRepository repository, SearchFilterBase OsesFilters)
        {
            m_repository = repository;

            if (OsesFilters != null)
            {
                m_searchFilterBase = OsesFilters;
                m_Oses = (OperatingSystems)OsesFilters;
            }
            else
            {
                // All must be checked by default
                m_Oses = new OperatingSystems();
                m_searchFilterBase = m_Oses;
            }

            this.SetOptions();
            this.SetOses();
        }

        private void SetOptions()
        {
            // Setting Checked from code raises CheckedChanged. With the flag off, the handlers
            // neither touch OSFilter nor call SetOses or FilterChanged.
            m_bDoEvent = false;
            rbtAll.Checked = m_Oses.OSFilter == OperatingSystemFilter.All;
            rbtLinux.Checked = m_Oses.OSFilter == OperatingSystemFilter.Linux;
            rbtWindows.Checked = m_Oses.OSFilter == OperatingSystemFilter.Windows;
            m_bDoEvent = true;
        }

        /// <summary>
        /// Rebuilds lbOperatingSystems from the OSes of the repository's bundles and of its
        /// components, filtered by OSFilter and sorted by description. It then reselects the saved
        /// SelectedOSes.
        /// </summary>
        private void SetOses()
        {
            // Adding to SelectedItems below raises SelectedIndexChanged. With the flag on, that
            // handler would clear SelectedOSes in the middle of the loop that walks it.
            m_bDoEvent = false;

            lbOperatingSystems.Items.Clear();

            // Without a repository the list is only cleared, and SelectedOSes is left as it was.
            if (m_repository != null)
            {
                List<IOperatingSystem> repoComponentOses = new List<IOperatingSystem>();
                List<IOperatingSystem> osCodeLists = new List<IOperatingSystem>();
                List<IOperatingSystem> listAllOses = new List<IOperatingSystem>();
                String error = "";
                String strOsType = "";

                // Maps OSFilter to a lower-case keyword. An OSFilter value outside these three
                // leaves the keyword empty, so every OS is shown, as with All.
                if (m_Oses.OSFilter == OperatingSystemFilter.Windows)
                {
                    strOsType = "windows";
                }
                else if (m_Oses.OSFilter == OperatingSystemFilter.Linux)
                {
                    strOsType = "linux";
                }
                else if (m_Oses.OSFilter == OperatingSystemFilter.All)
                {
                    strOsType = "";
                }

                bool bInclude = false;

                List<IBundle> listBundles = new List<IBundle>();
                // If fetching the bundles or their OSes fails, those OSes are skipped, but the
                // component OSes below are still gathered. The error text is not shown here.
                if (BundleOperations.GetBundlesForRepository("", m_repository, ref listBundles, ref error))
                {
                    if (BundleOperations.GetOSesForBundles(listBundles, ref osCodeLists, ref error))
                    {
                        foreach (IOperatingSystem bundleOs in osCodeLists)
                        {
                            bInclude = false;
                            if (strOsType == "windows")
                            {
                                if (bundleOs.Description.ToLower().Contains("windows"))
                                {
                                    bInclude = true;
                                }
                            }
                            else if (strOsType == "linux")
                            {
                                // Linux means any OS whose lower-cased description lacks
                                // "windows". For example, "Red Hat Enterprise Linux 5" and
                                // "Solaris 10" both pass, while "Windows Server 2008" does not.
                                if (!bundleOs.Description.ToLower().Contains("windows"))
                                {
                                    bInclude = true;
                                }
                            }
                            else if (strOsType == "")
                            {
                                bInclude = true;
                            }
                            // An OS already gathered is not added again, as judged by
                            // List.Contains on IOperatingSystem.
                            if (bInclude && !listAllOses.Contains(bundleOs))
                            {
                                listAllOses.Add(bundleOs);
                            }
                        }
                    }
                }

                // Applies the same include rules as the bundle loop to the OSes of the
                // repository's components and merges them into the same list.
                if (RepositoryOperations.GetOSesForComponents(m_repository, ref repoComponentOses, ref error))
                {
                    foreach (IOperatingSystem os in repoComponentOses)
                    {
                        bInclude = false;
                        if (strOsType == "windows")
                        {
                            if (os.Description.ToLower().Contains("windows"))
                            {
                                bInclude = true;
                            }
                        }
                        else if (strOsType == "linux")
                        {
                            if (!os.Description.ToLower().Contains("windows"))
                            {
                                bInclude = true;
                            }
                        }
                        else if (strOsType == "")
                        {
                            bInclude = true;
                        }
                        if (bInclude && !listAllOses.Contains(os))
                        {
                            listAllOses.Add(os);
                        }
                    }
                }

                SortList(ref listAllOses);

                ListItem li;
                foreach (IOperatingSystem os in listAllOses)
                {
                    // Text is the description shown to the user. Value is the OS code, which the
                    // selection handler stores in SelectedOSes.
                    li = new ListItem(os.Description, os.OSCode);
                    if (!lbOperatingSystems.Items.Contains(li))
                    {
                        lbOperatingSystems.Items.Add(li);
                    }
                }

                // Remove any selected os that is not in the repo
                for (int i = m_Oses.SelectedOSes.Count - 1; i >= 0; i--)
                {
                    // SelectedOSes is walked from the end so that RemoveAt(i) never shifts entries
                    // not yet visited. With three entries, removing index 2 leaves indices 1 and 0
                    // pointing at the right strings.
                    ListItem selectedItem = null;
                    selectedItem = FindItem(m_Oses.SelectedOSes[i]);
                    if (selectedItem != null)
                    {
                        // Selects the item without running the selection handler, because
                        // m_bDoEvent is false here.
                        lbOperatingSystems.SelectedItems.Add(selectedItem);
                    }
                    else
                    {
                        m_Oses.SelectedOSes.RemoveAt(i);
                    }
                }
            }

            m_bDoEvent = true;
        }

        /// <summary>
        /// Returns the first list item whose OS code or description equals the given string, or
        /// null if none does. Matching on either lets saved selections be held as codes or as
        /// descriptions.
        /// </summary>
        private ListItem FindItem(string strOSDesc)
        {
            foreach (object listItemObj in lbOperatingSystems.Items)
            {
                ListItem listItem = listItemObj as ListItem;
                if (listItem.Value.ToString() == strOSDesc || listItem.Text.ToString() == strOSDesc)
                {
                    return listItem;
                }
            }
            return null;
        }

        /// <summary>
        /// Exchange sort by Description, ascending, using culture-sensitive CompareTo. For each
        /// position i, any later entry that compares smaller is swapped in. Example: [Windows 7,
        /// Linux, Solaris] becomes [Linux, Windows 7, Solaris] after i=0 and [Linux, Solaris,
        /// Windows 7] after i=1.
        /// </summary>
        private void SortList(ref List<IOperatingSystem> lstOses)
        {
            for (int i = 0; i < lstOses.Count; i++)
            {
                for (int j = i; j < lstOses.Count; j++)
                {
                    if (lstOses[i].Description.CompareTo(lstOses[j].Description) > 0)
                    {
                        IOperatingSystem temp = lstOses[i];
                        lstOses[i] = lstOses[j];
                        lstOses[j] = temp;
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds SelectedOSes from scratch out of the current list selection, storing each
        /// item's OS code, so after a user change it matches the list.
        /// </summary>
        private void lbOperatingSystems_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                m_Oses.SelectedOSes.Clear();
                for (int i = 0; i < lbOperatingSystems.SelectedIndices.Count; i++)
                {
                    ListItem li = (ListItem)lbOperatingSystems.Items[lbOperatingSystems.SelectedIndices[i]];
                    m_Oses.SelectedOSes.Add(((String)(li.Value)));
                }
                FilterChanged();
            }
        }

        private void rbtAll_CheckedChanged(object sender, EventArgs e)
        {
            if (m_bDoEvent)
            {
                // Same pattern as the Windows and Linux handlers: only the newly checked button
                // sets OSFilter, rebuilds the list and raises FilterChanged.
                if (rbtAll.Checked) m_Oses.OSFilter = OperatingSystemFilter.All;
                if (rbtAll.Checked)
                {
                    lbOperatingSystems.Items.Clear();
                    this.SetOses();
                    FilterChanged();
                }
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
        /// rbtAll starts checked, and its handler is attached only after that, so no CheckedChanged
        /// is raised for it here. MultiExtended lets the user select several list items with Shift
        /// and Ctrl.
        /// </summary>
        private void InitializeComponent()
        {
            this.rbtWindows = new RadioButton();
            this.rbtLinux = new RadioButton();
            this.lbOperatingSystems = new ListBox();
            this.rbtAll = new RadioButton();
            this.SuspendLayout();
            // 
            // rbtWindows
            // 
            this.rbtWindows.AutoSize = true;
            this.rbtWindows.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtWindows.Location = new System.Drawing.Point(58, 3);
            this.rbtWindows.Name = "rbtWindows";
            this.rbtWindows.Size = new System.Drawing.Size(82, 20);
            this.rbtWindows.TabIndex = 0;
            this.rbtWindows.Text = "Windows";
            this.rbtWindows.UseVisualStyleBackColor = true;
            this.rbtWindows.CheckedChanged += new EventHandler(this.rbtWindows_CheckedChanged);
            // 
            // rbtLinux
            // 
            this.rbtLinux.AutoSize = true;
            this.rbtLinux.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtLinux.Location = new System.Drawing.Point(149, 3);
            this.rbtLinux.Name = "rbtLinux";
            this.rbtLinux.Size = new System.Drawing.Size(59, 20);
            this.rbtLinux.TabIndex = 1;
            this.rbtLinux.Text = "Linux";
            this.rbtLinux.UseVisualStyleBackColor = true;
            this.rbtLinux.CheckedChanged += new EventHandler(this.rbtLinux_CheckedChanged);
            // 
            // lbOperatingSystems
            // 
            this.lbOperatingSystems.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.lbOperatingSystems.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbOperatingSystems.FormattingEnabled = true;
            this.lbOperatingSystems.ItemHeight = 16;
            this.lbOperatingSystems.Location = new System.Drawing.Point(3, 30);
            this.lbOperatingSystems.Name = "lbOperatingSystems";
            this.lbOperatingSystems.SelectionMode = SelectionMode.MultiExtended;
            this.lbOperatingSystems.Size = new System.Drawing.Size(218, 84);
            this.lbOperatingSystems.TabIndex = 4;
            this.lbOperatingSystems.SelectedIndexChanged += new EventHandler(this.lbOperatingSystems_SelectedIndexChanged);
            // 
            // rbtAll
            // 
            this.rbtAll.AutoSize = true;
            this.rbtAll.Checked = true;
            this.rbtAll.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.rbtAll.Location = new System.Drawing.Point(5, 3);
            this.rbtAll.Name = "rbtAll";
            this.rbtAll.Size = new System.Drawing.Size(41, 20);
            this.rbtAll.TabIndex = 5;
            this.rbtAll.TabStop = true;
            this.rbtAll.Text = "All";
            this.rbtAll.UseVisualStyleBackColor = true;
            this.rbtAll.CheckedChanged += new EventHandler(this.rbtAll_CheckedChanged);
            // 
            // ctrlOperatingSystems
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.rbtAll);
            this.Controls.Add(this.lbOperatingSystems);
            this.Controls.Add(this.rbtLinux);
            this.Controls.Add(this.rbtWindows);
            this.Name = "ctrlOperatingSystems";
            this.Size = new System.Drawing.Size(224, 120);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
