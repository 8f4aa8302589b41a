/*
 * Pairs a name with an observable collection of SysItem entries, which raises notifications when
 * items change.
 */
using System.Collections.ObjectModel;

namespace RMCoreLibrary.RMCore
{
    public class ModelItemGroup
    {
        public string Name { get; set; }

        public ObservableCollection<SysItem> Items { get; set; }
    }
}
