/*
 * Base for commands that compare two component lists. Execute runs the subclass's DoExecute only
 * when both lists are non-null; otherwise it reports success without doing anything. Any exception
 * is logged and turned into an ERROR status carrying its message. Setting Components also records
 * the repository of the first component, which Repository exposes.
 */
using System;
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;
using RollingLog;

namespace RepositoryController.Commands
{
    #region Diff

    internal abstract class DiffComponentsBy : ICommand
    {
        private List<IComponent> lstComponents;

        protected DiffComponentsBy(List<IComponent> lstComponents, List<IComponent> lstCompareTo)
        {
            Components = lstComponents;
            CompareTo = lstCompareTo;
        }

        protected abstract IStatus DoExecute();

        public IRepository Repository
        {
            get
            {
                return repository;
            }
        }

        private IRepository repository;

        public List<IComponent> Components
        {
            get
            {
                if (lstComponents == null)
                {
                    return null;
                }
                return lstComponents;
            }
            // The repository is taken from the first component only, cast to the concrete
            // Component, and stays null for a null or empty list.
            private set { lstComponents = value;
                if (lstComponents != null && lstComponents.Count > 0)
                {
                    repository =  ((Component)lstComponents[0]).Repository;
                }
             }
        }
        public List<IComponent> CompareTo { get; private set; }

        public IStatus Execute()
        {
            IStatus cs = new CommandStatus(eStatus.SUCCESS);
            try
            {
                if (Components != null && CompareTo != null)
                {
                    cs = DoExecute();
                }
            }
            catch (Exception ex)
            {
                RollingTrace.TraceError("Exception executing command: " + ex.Message);
                cs = new CommandStatus(eStatus.ERROR, ex.Message);
            }
            return cs;
        }

        /// <summary>
        /// Keys components by FileName, and on repeated names the first component wins, e.g. [a.exe
        /// (first), b.exe, a.exe (second)] yields {a.exe → first, b.exe}.
        /// </summary>
        public static Dictionary<string, IComponent> CreateFileNameToComponentLookupTable(List<IComponent> lstComponents)
        {
            Dictionary<string, IComponent> dicNameToComponent = new Dictionary<string, IComponent>();
            foreach (IComponent component in lstComponents)
            {
                if (!dicNameToComponent.ContainsKey(component.FileName))
                {
                    dicNameToComponent.Add(component.FileName, component);
                }
            }
            return dicNameToComponent;
        }
    }

    #endregion
}
