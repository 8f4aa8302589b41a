/*
 * Finds which components were added and which were removed between two lists, matching them by
 * FileName. The constructor creates both output lists and hands them back through ref, so the
 * caller's variables fill in when Execute runs DoExecute. If either input list is null, the
 * outputs stay empty.
 */
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    internal sealed class DiffComponentsByAddedAndRemoved : DiffComponentsBy
    {
        private List<IComponent> m_Added;
        private List<IComponent> m_Removed;

        public DiffComponentsByAddedAndRemoved(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstAdded, ref List<IComponent> lstRemoved)
            : base(lstComponents, lstCompareTo)
        {
            m_Added = new List<IComponent>();
            lstAdded = m_Added;

            m_Removed = new List<IComponent>();
            lstRemoved = m_Removed;
        }

        protected override IStatus DoExecute()
        {
            // Added means present in CompareTo but not in Components, and removed is the reverse;
            // with Components {a, b} and CompareTo {b, c}, Added gets c and Removed gets a.
            FindComponentsInSecondListButNotInFirst(Components, CompareTo, ref m_Added);
            FindComponentsInSecondListButNotInFirst(CompareTo, Components, ref m_Removed);

            IStatus cs = new CommandStatus(eStatus.SUCCESS);
            return cs;
        }

        /// <summary>
        /// Only the first list is reduced to a lookup table, so repeated file names in the second
        /// list are each appended to the output.
        /// </summary>
        private void FindComponentsInSecondListButNotInFirst(List<IComponent> lstFirst, List<IComponent> lstSecond, ref List<IComponent> lstOutput)
        {
            Dictionary<string, IComponent> dicFileNameToComponentFirst = CreateFileNameToComponentLookupTable(lstFirst);

            // Foreach Component in CompareTo List
            foreach (IComponent component in lstSecond)
            {
                // Repository: Does that component exist in first list by FileName?

                if (!dicFileNameToComponentFirst.ContainsKey(component.FileName))
                {
                    // if not Add it.
                    lstOutput.Add(component);
                }
            }
        }
    }
}
