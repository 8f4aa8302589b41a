using System.Collections.Generic;
using System.Data;
using System.Linq;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Objects;

namespace RepositoryController.Commands
{
    /// <summary>
    /// This is a command class that will take two Lists of Components and map each component of the compare list
    /// that is missing from the first list to the components of the first list it supersedes.
    /// </summary>
    internal sealed class DiffComponentsByVersion : DiffComponentsBy
    {
        /// <summary>
        /// Each key is a compare-list component; its value lists the first-list components it
        /// supersedes, one entry per match found.
        /// </summary>
        public Dictionary<IComponent, List<IComponent>> Output { get; private set; }

        public DiffComponentsByVersion(List<IComponent> lstComponents,
            List<IComponent> lstCompareTo, ref Dictionary<IComponent, List<IComponent>> dicOutput)
            : base(lstComponents, lstCompareTo)
        {
            Output = new Dictionary<IComponent, List<IComponent>>();
            dicOutput = Output;
        }

        /// <summary>
        /// Both lists are cast to Component, so any other IComponent implementation makes this
        /// throw instead of being skipped.
        /// </summary>
        protected override IStatus DoExecute()
        {
            var compList = Components.Cast<Component>().ToList();   // The Components are from the bundle
            // The supersede lookup is built over both lists together so that superseded IDs from
            // either side can be resolved.
            var concatCompList = new List<Component>(compList);               // concat both comp and compTo so we have a lookup for superseded
            var compToList = CompareTo.Cast<Component>().ToList();
            concatCompList.AddRange(compToList);

            var dicRowsToComponents = new Dictionary<string, DataRow>();
            var dicComponentToSuperseded =
                VersioningUtilities.CreateSupersedeDictionary(concatCompList, (global::RepositoryController.Objects.Repository)Repository, 
                dicRowsToComponents);

            // these are so we dont have to keep using Components list which could get slow if there are a lot of components
            // no repeated searches through lists
            var dicKeyIDToBundleComponent = Components.ToDictionary(comp => comp.ID.ToString(), comp => comp);
            // ToDictionary throws on a duplicate ID, so each list must hold unique IDs for this
            // command to run.
            var dicKeyIDToRCComponent = CompareTo.ToDictionary(comp => comp.ID.ToString(), comp => comp);

            // need to find all components in the compare list that are missing from the bundle
            foreach (Component compareToComp in compToList)
            {
                // Only compare components whose ID is absent from the first list are examined;
                // shared IDs never reach the output.
                if (dicKeyIDToBundleComponent.ContainsKey(compareToComp.ID.ToString()) == false)
                {
                    var bundleComp = dicKeyIDToRCComponent[compareToComp.ID.ToString()];
                    // The indexer throws if the supersede dictionary has no entry for this ID.
                    var superseceds = dicComponentToSuperseded[compareToComp.ID.ToString()];
                    // now loop through all superseded and find out if one of those is in the bundle
                    foreach (var scID in superseceds)
                    {
                        if (dicKeyIDToBundleComponent.ContainsKey(scID))
                        {
                            var scDialogComp = dicKeyIDToBundleComponent[scID];
                            // A component that matches a first-list entry by file name and version
                            // is not reported, even though its ID differs.
                            if (InComponents(bundleComp) == false)
                                AddToOutput(bundleComp, scDialogComp);
                        }
                    }
                }
            }

            return new Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.Success);
        }

        /// <summary>
        /// Creates the key's list on first use, so a key superseding two bundle components ends up
        /// with a two-item list.
        /// </summary>
        private void AddToOutput(IComponent key, IComponent value)
        {
            List<IComponent> lstKeyValue = null;

            if (Output.TryGetValue(key, out lstKeyValue) == false)
            {
                lstKeyValue = new List<IComponent>();
                Output.Add(key, lstKeyValue);
            }

            if (lstKeyValue != null)
                lstKeyValue.Add(value);
        }

        private List<DataRow> ExtractDataRowsFromComponentList(List<IComponent> lstComponents)
        {
            var lstRowsInQuestion = new List<DataRow>();

            foreach (var comp in lstComponents)
            {
                var ourComp = comp as Component;
                if (ourComp != null)
                    lstRowsInQuestion.Add(ourComp.GetDataRow());
            }
            return lstRowsInQuestion;
        }

        private bool InComponents(IComponent compareToEntry)
        {
            return Components.Any(comp => comp.FileName == compareToEntry.FileName && 
                                     comp.Version == compareToEntry.Version);
        }

        /// <summary>
        /// Keeps the first component for each ID; later duplicates are only printed to debug
        /// output, not added.
        /// </summary>
        private Dictionary<string, IComponent> CreateDataRowToComponentLookupTable(List<IComponent> lstComponents)
        {
            var dicLookup = new Dictionary<string, IComponent>();

            foreach (var comp in lstComponents)
            {
                var component = comp as Component;
                if (component != null)
                {
                    if (!dicLookup.ContainsKey(component.ID.ToString()))
                    {
                        dicLookup.Add(component.ID.ToString(), comp);
                    }
                    else
                    {
                        string s = component.ID.ToString();
                        System.Diagnostics.Debug.Print(s);
                    }
                }
            }

            return dicLookup;
        }
    }
}
