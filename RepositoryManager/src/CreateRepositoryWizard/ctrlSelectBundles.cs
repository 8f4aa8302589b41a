/*
 * Lets the user pick which bundles go into the repository. The choice is kept in the shared
 * ImportData's SelectedBundles list and shown as checkboxes in a two-level tree: one parent node
 * per platform, plus one for user-created bundles, each tagged with the string "Platform", and
 * child nodes tagged with their IBundle. OnPaint rebuilds the tree only when the shared DirtyFlag
 * is set, then restores either the most-recent set or the previous manual selection. The radio
 * buttons switch between those modes, tree check events edit the list, and changes re-evaluate the
 * wizard's Next button.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Interfaces.Applications.Objects;
using RepositoryManager.Utilities;
using RepositoryManager.Utilities.Filters;

namespace RepositoryManager.CreateRepositoryWizard
{
    public partial class ctrlSelectBundles : UserControl
    {
        /// <summary>
        /// Wizard host, used to set the page title and to enable or disable Next.
        /// </summary>
        private IWizard m_parent;
        /// <summary>
        /// Shared wizard state read and written by this page; OnPaint and every handler dereference
        /// it.
        /// </summary>
        private ImportData m_RepData;

        public ctrlSelectBundles(IWizard parent)
        {
            InitializeComponent();
            m_parent = parent;
        }

        public ctrlSelectBundles(ref ImportData repData, IWizard parent)
            : this(parent)
        {
            m_RepData = repData;
            // A new page starts in most-recent mode with an empty selection.
            m_RepData.MostRecentBundles = true;
            m_RepData.SelectedBundles = new List<IBundle>();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            m_parent.SetTitle("Select Bundle(s)");
            // Rebuilding clears every check, so it happens only when the shared DirtyFlag is set;
            // the flag is cleared first so later repaints keep the user's edits.
            if (m_RepData.DirtyFlag)
            {
                m_RepData.DirtyFlag = false;
                PopulateBundlesTree();

				// In export mode the most-recent option is disabled and the manual tree is forced
				// on, restoring whatever was selected before.
				if (m_RepData.ExportComponents)
				{
					bundlesTree.Enabled = true;
					rbtSelectBundles.Checked = true;
					rbtIncludeRecent.Enabled = false;
					IncludeSelectedBundles();
				}
				else
				{
					rbtIncludeRecent.Enabled = true;

					if (m_RepData.MostRecentBundles)
					{
						SetMostRecentBundles();
						bundlesTree.Enabled = false;
					}
					else
					{
						IncludeSelectedBundles();
					}	
				}
            }
            // Runs on every paint, so Next reflects the current selection even when the tree was
            // not rebuilt.
            EnableDisableNextButton();
        }

        private void PopulateBundlesTree()
        {
            bundlesTree.Nodes.Clear();
            // Without selected models the tree stays empty, so the selection can only end up
            // empty.
            if (m_RepData.SelectedSystemModels != null)
            {
                string error = "";
                Dictionary<string, List<IBundle>> platformBundles = new Dictionary<string, List<IBundle>>();
                List<IBundle> custom = null;

                if (BundleOperations.GroupBundlesForSystems(m_RepData.SelectedSystemModels, m_RepData.Bundles, ref platformBundles, ref custom, ref error))
                {
                    foreach (KeyValuePair<string, List<IBundle>> entry in platformBundles)
                    {
                        TreeNode pnode = new TreeNode(entry.Key);
                        // Parent nodes get a string tag and children an IBundle tag;
                        // bundlesTree_AfterCheck tells the two apart by this.
                        pnode.Tag = "Platform";
                        foreach (IBundle bun in entry.Value)
                        {
                            TreeNode child = new TreeNode(bun.Name);
                            child.Tag = bun;
                            pnode.Nodes.Add(child);
                        }
                        bundlesTree.Nodes.Add(pnode);
                    }
                }
                // The user-created group is added whenever the custom list is non-empty, whatever
                // GroupBundlesForSystems returned.
                if (custom != null && custom.Count > 0)
                {
                    TreeNode pnode = new TreeNode("User Created Bundles");
                    pnode.Tag = "Platform";
                    foreach (IBundle bun in custom)
                    {
                        TreeNode child = new TreeNode(bun.Name);
                        child.Tag = bun;
                        pnode.Nodes.Add(child);
                    }
                    bundlesTree.Nodes.Add(pnode);
                }
            }

        }

        private void SetMostRecentBundles()
        {
            SearchFilters filters = new SearchFilters();
            ComponentVersion latest = new ComponentVersion(false, true, false, "");
            filters.AddFilter(latest);

            List<IBundle> vBundles = new List<IBundle>();
            string error = "";

            // If the lookup fails, the selection and checks are left as they were.
            if (BundleOperations.GetBundlesForBundles(filters, m_RepData.Bundles, ref vBundles, ref error))
            {
                m_RepData.SelectedBundles = new List<IBundle>();
                foreach (TreeNode pnode in bundlesTree.Nodes)
                {
                    foreach (TreeNode node in pnode.Nodes)
                    {
                        // Each child is unchecked first, so only bundles in vBundles stay checked;
                        // a parent is checked and expanded once any child matches.
                        node.Checked = false;
                        if (vBundles.Contains((IBundle)node.Tag))
                        {
                            node.Checked = true;
                            pnode.Checked = true;
                            pnode.Expand();

                            if (!m_RepData.SelectedBundles.Contains((IBundle)node.Tag))
                            {
                                AddSelectedBundle((IBundle)node.Tag);
                            }
                        }
                    }
                }
            }
        }

        private void IncludeMostRecent()
        {
            if (rbtIncludeRecent.Checked)
            {
                // Clearing first means a failed most-recent lookup leaves the selection empty,
                // which disables Next.
                m_RepData.SelectedBundles.Clear();
                SetMostRecentBundles();
            }
        }

        /// <summary>
        /// Re-checks nodes whose bundle is already selected, then shrinks SelectedBundles to
        /// bundles still shown in the tree, dropping any that the current models no longer offer.
        /// </summary>
        private void IncludeSelectedBundles()
        {
            int ctr = 0;
            List<IBundle> tempBundles = new List<IBundle>();
            foreach (TreeNode pnode in bundlesTree.Nodes)
            {
                ctr = 0;
                foreach (TreeNode node in pnode.Nodes)
                {
                    IBundle bun = (IBundle)node.Tag;
                    if (m_RepData.SelectedBundles.Contains(bun))
                    {
                        ctr++;
                        node.Checked = true;
                        if (!tempBundles.Contains(bun))
                        {
                            tempBundles.Add(bun);
                        }
                    }
                }
                // A parent is checked only when all its children are selected; with 3 children and
                // 2 selected, ctr is 2, so it stays unchecked. A parent with no children gives 0
                // == 0 and is checked.
                if (ctr == pnode.Nodes.Count)
                {
                    pnode.Checked = true;
                }
                pnode.Expand();
            }
            m_RepData.SelectedBundles.Clear();
            m_RepData.SelectedBundles.AddRange(tempBundles);
        }

        private void rbtIncludeRecent_CheckedChanged(object sender, EventArgs e)
        {
            // This handler fires both when the button is checked and when it is unchecked, so the
            // flag always mirrors its state.
            m_RepData.MostRecentBundles = rbtIncludeRecent.Checked;
            bundlesTree.Enabled = false;
            if (rbtIncludeRecent.Checked)
            {
                IncludeMostRecent();
            }

            EnableDisableNextButton();
        }

        private void rbtSelectBundles_CheckedChanged(object sender, EventArgs e)
        {
            // Switching to manual mode keeps the current selection, so the most-recent set becomes
            // the starting point for edits.
            m_RepData.MostRecentBundles = rbtIncludeRecent.Checked;
            if (rbtSelectBundles.Checked)
            {
                bundlesTree.Enabled = true;
            }
        }

        private void bundlesTree_AfterCheck(object sender, TreeViewEventArgs e)
        {
            IBundle bundle = null;
            int treeCheckedCount = 0;

            // Checks set in code, including the ones this handler sets on parents and children,
            // arrive with TreeViewAction.Unknown and are ignored here, which prevents recursion.
            if (e.Action == TreeViewAction.ByMouse || e.Action == TreeViewAction.ByKeyboard)
            {
                if (e.Node.Tag is Interfaces.Applications.Objects.IBundle)
                {
                    bundle = (IBundle)e.Node.Tag;

                    if (e.Node.Checked)
                    {
                        AddSelectedBundle(bundle);
                    }
                    else
                    {
                        RemoveSelectedBundle(bundle);
                    }

                    // A parent stays checked while any child is checked; unchecking A while its
                    // sibling B is checked gives a count of 1, so the parent stays checked.
                    foreach (TreeNode tn in e.Node.Parent.Nodes)
                    {
                        if (tn.Checked)
                        {
                            treeCheckedCount++;
                        }
                    }

                    if (treeCheckedCount > 0)
                    {
                        e.Node.Parent.Checked = true;
                    }
                    else
                    {
                        e.Node.Parent.Checked = false;
                    }
                }
                else
                {
                    // A parent check cascades to every child, adding or removing each child's
                    // bundle.
                    foreach (TreeNode tn in e.Node.Nodes)
                    {
                        bundle = (IBundle)tn.Tag;

                        if (e.Node.Checked)
                        {
                            tn.Checked = true;
                            AddSelectedBundle((IBundle)tn.Tag);
                        }
                        else
                        {   
                            // The child is unchecked before RemoveSelectedBundle runs, so that
                            // node is not counted as still holding the bundle.
                            tn.Checked = false;
                            RemoveSelectedBundle(bundle);
                        }
                    }

                }

				EnableDisableNextButton();
            }
        }

        private void EnableDisableNextButton()
        {
			if (m_RepData.ExportComponents)
			{
				// Export mode needs exactly one bundle, so two selected disables Next; otherwise
				// any non-empty selection enables it.
				m_parent.EnableNextButton(m_RepData.SelectedBundles.Count == 1);
			}
			else
			{
				m_parent.EnableNextButton(m_RepData.SelectedBundles.Count > 0);
			}
        }

        private void AddSelectedBundle(IBundle bundle)
        {
            // Keeps the list free of duplicates, using the bundle's equality.
            if (!m_RepData.SelectedBundles.Contains(bundle))
            {
                m_RepData.SelectedBundles.Add(bundle);
            }
        }

        /// <summary>
        /// One bundle can appear under more than one parent, so it is removed only when no checked
        /// node still holds it; if it is checked under two platforms and one is unchecked, ctr is 1
        /// and it stays selected.
        /// </summary>
        private void RemoveSelectedBundle(IBundle bundle)
        {
            int ctr = 0;
            foreach (TreeNode pnode in bundlesTree.Nodes)
            {
                foreach (TreeNode node in pnode.Nodes)
                {
                    if (bundle.Equals((IBundle)node.Tag) && node.Checked)
                    {
                        ctr++;
                    }
                }
            }
            if (ctr == 0)
            {
                m_RepData.SelectedBundles.Remove(bundle);
            }
        }
    }
}
