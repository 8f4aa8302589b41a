/*
 * Gathers the entity objects held in a RepositoryTables instance into one list and hands that list
 * to LoadEntity.Instance.WriteEntities in a single call. A caller builds it with the tables and a
 * database context, then calls BeginLoading. Each private Load method appends one table's entities
 * to the shared allEntities list, so the order of the list follows the order of the calls in
 * BeginLoading. Progress is reported by setting Message on the MessageString, and construction
 * also registers a text trace listener with AutoFlush turned on.
 */
using System.Collections.Generic;
using System.Data.Objects.DataClasses;
using System.Diagnostics;
using System.Threading;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.RMDatabase
{
    public class LoadContext
    {
        private const int RECORD_BUFFER_SETTING = 200;
        private readonly RM15DatabaseEntities rm15DatabaseEntities;
        private readonly RepositoryTables repositoryTables;
        public CancellationToken CancelToken = new CancellationToken();
        /// <summary>
        /// In the first constructor this object comes from the caller, so the Message updates made
        /// in BeginLoading are visible to whoever supplied it.
        /// </summary>
        private MessageString messageString;
        /// <summary>
        /// Replaced with a new list at the start of every BeginLoading call, so entities gathered
        /// in an earlier run are not handed to the writer again.
        /// </summary>
        private List<EntityObject> allEntities;

        public LoadContext(MessageString messageString, RepositoryTables repositoryTables,
                              RM15DatabaseEntities rm15DatabaseEntities)
        {
            this.messageString = messageString;
            this.repositoryTables = repositoryTables;
            this.rm15DatabaseEntities = rm15DatabaseEntities;
            // Trace.Listeners is process-wide, so this listener receives trace output from all
            // code in the process, and AutoFlush writes each line to the file as soon as it is
            // traced.
            Trace.Listeners.Add(new TextWriterTraceListener(@"C:\projects\RM15\log\entity.log"));
            Trace.AutoFlush = true;
        }

        public LoadContext(RM15DatabaseEntities rm15DatabaseEntities, RepositoryTables repositoryTables)
        {
            this.rm15DatabaseEntities = rm15DatabaseEntities;
            this.repositoryTables = repositoryTables;
            // A private MessageString is created here so that BeginLoading can set Message without
            // a null check; progress text set on it is not seen outside this object.
            this.messageString = new MessageString();
            Trace.Listeners.Add(new TextWriterTraceListener(@"C:\projects\RM15\log\entity.log"));
            Trace.AutoFlush = true;
        }

        /// <summary>
        /// When isMerge is true the Repositories table is left out, so a merge writes the data
        /// tables without repository rows; when it is false the repositories are appended as the
        /// last group.
        /// </summary>
        public void BeginLoading(bool isMerge)
        {
            allEntities = new List<EntityObject>();
            // The two progress messages split the run: the first covers devices, PCI info,
            // sub-components and both dependency tables, and the second covers everything after
            // them.
            messageString.Message = "Writing Devices to database ...";
            LoadDevices();
            LoadPciInfo();
            LoadSubComponents();
            LoadDependicies();
            LoadSysDependencies();
            messageString.Message = "Writing data to database ...";
            LoadUpdateFiles();
            LoadLanguages();
            LoadCategories();
            LoadComponentType();
            LoadComponentOperatingSystem();
            LoadLuCategories();
            LoadOperatingSystemLanguages();
            LoadOperatingSystems();
            LoadSystems();
            LoadLargeTextSet();
            LoadCorruptObjectSet();
            LoadComponents();
            LoadInvComponents();
            LoadComponentSystem();
            LoadBundle();
            LoadBundleBundleOs();
            LoadBundleComponent();
            LoadBundleOs();
            LoadBundleSystem();
            if (!isMerge)
                LoadRepositories();

            // Nothing is handed to the writer before this point, so an exception in any Load step
            // ends the call before WriteEntities sees any entities.
            LoadEntity.Instance.WriteEntities(allEntities);
        }

        /// <summary>
        /// Each Load helper appends one table with AddRange, which throws ArgumentNullException if
        /// that table property is null.
        /// </summary>
        private void LoadLargeTextSet()
        {
            allEntities.AddRange(repositoryTables.LargeTextSet);
        }

        private void LoadCorruptObjectSet()
        {
            allEntities.AddRange(repositoryTables.CorruptObjects);
        }

        private void LoadRepositories()
        {
            allEntities.AddRange(repositoryTables.Repositories);
        }

        private void LoadInvComponents()
        {
            allEntities.AddRange(repositoryTables.InvComponents);
        }

        private void LoadComponents()
        {
            allEntities.AddRange(repositoryTables.Components);
        }

        private void LoadLuCategories()
        {
            allEntities.AddRange(repositoryTables.LuCategories);
        }

        private void LoadCategories()
        {
            allEntities.AddRange(repositoryTables.Categories);
        }

        private void LoadComponentType()
        {
            allEntities.AddRange(repositoryTables.ComponentTypes);
        }

        private void LoadDevices()
        {
            allEntities.AddRange(repositoryTables.Devices);
        }

        private void LoadSystems()
        {
            allEntities.AddRange(repositoryTables.Systems);
        }

        private void LoadOperatingSystems()
        {
            allEntities.AddRange(repositoryTables.OperatingSystems);
        }

        private void LoadLanguages()
        {
            allEntities.AddRange(repositoryTables.Languages);
        }

        private void LoadBundle()
        {
            allEntities.AddRange(repositoryTables.Bundles);
        }

        private void LoadBundleComponent()
        {
            allEntities.AddRange(repositoryTables.BundleComponent);
        }

        private void LoadBundleOs()
        {
            allEntities.AddRange(repositoryTables.BundleOs);
        }

        private void LoadBundleSystem()
        {
            allEntities.AddRange(repositoryTables.BundleSystem);
        }

        private void LoadBundleBundleOs()
        {
            allEntities.AddRange(repositoryTables.BundleBundleOs);
        }

        private void LoadComponentOperatingSystem()
        {
            allEntities.AddRange(repositoryTables.ComponentOperatingSystem);
        }

        private void LoadComponentSystem()
        {
            allEntities.AddRange(repositoryTables.ComponentSystem);
        }

        private void LoadOperatingSystemLanguages()
        {
            allEntities.AddRange(repositoryTables.OperatingSystemLanguage);
        }


        private void LoadPciInfo()
        {
            allEntities.AddRange(repositoryTables.PciInfos);
        }

        private void LoadUpdateFiles()
        {
            allEntities.AddRange(repositoryTables.UpdateFiles);
        }


        private void LoadSubComponents()
        {
            allEntities.AddRange(repositoryTables.SubComponentSet);
        }

        private void LoadDependicies()
        {
            allEntities.AddRange(repositoryTables.Dependencies);
        }

        private void LoadSysDependencies()
        {
            allEntities.AddRange(repositoryTables.SysDependencies);
        }
    }
}
