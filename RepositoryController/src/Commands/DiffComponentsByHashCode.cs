using System;
using System.Collections.Generic;
using Interfaces.Applications;
using Interfaces.Applications.Objects;
using RepositoryController.Receivers;

namespace RepositoryController.Commands
{
    /// <summary>
    /// This is a command class that will take two Lists of Components and filter out the files with the same hash.
    /// The output holds the components of the compare list whose file name is in the first list but whose hash differs.
    /// </summary>
    internal sealed class DiffComponentsByHashCode : DiffComponentsBy
    {
        /// <summary>
        /// The list is created once and handed out through the constructor's ref parameter, so
        /// callers keep the same instance that execution fills.
        /// </summary>
        public List<IComponent> Output { get; private set; }

        public DiffComponentsByHashCode(List<IComponent> lstComponents, List<IComponent> lstCompareTo, ref List<IComponent> lstOutput)
            : base(lstComponents, lstCompareTo)
        {
            Output = new List<IComponent>();
            lstOutput = Output;
        }

        protected override IStatus DoExecute()
        {
            IStatus status = new global::RepositoryController.Objects.CommandStatus(Interfaces.Applications.Objects.eStatus.Success);
            // File names are looked up against the first list only; a compare component whose file
            // name is absent there is never reported.
            var filenameToCompLookup = CreateFileNameToComponentLookupTable(Components);

            // find all components in the compare list with a matching file name but a different hash
            foreach (var comp in CompareTo)
            {
                if (filenameToCompLookup.ContainsKey(comp.FileName))
                {
                    var lookupComp = filenameToCompLookup[comp.FileName];
                    string s1 = lookupComp.MD5Hash;
                    string s2 = comp.MD5Hash;
                    // Hashes are compared case-insensitively, so "AB12" and "ab12" count as equal
                    // and the component is not output.
                    if ( s1.ToLower().Equals(s2.ToLower()) == false)
                    {
                        Output.Add(comp);
                    }
                }
            }

            return status;
        }
    }
}
