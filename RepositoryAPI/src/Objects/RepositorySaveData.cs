/*
 * Holds the values used when saving a repository: its name, its current and original paths, and
 * bundle and component sizes as DataTables. Each property stores and returns its value with no
 * checks.
 */
using System.Data;

namespace RepositoryAPI.Objects
{
    public class RepositorySaveData
    {
        private string name;
        public string Name
        {
            get { return name; }
            set { name = value; }
        }

        private string repositoryPath;
        public string RepositoryPath
        {
            get { return repositoryPath; }
            set { repositoryPath = value; }
        }

        private string originalPath;
        public string OriginalPath
        {
            get { return originalPath; }
            set { originalPath = value; }
        }


        /// <summary>
        /// Neither table is created here, so both stay null until they are assigned.
        /// </summary>
        private DataTable bundleSize;
        public DataTable BundleSize
        {
            get { return bundleSize; }
            set { bundleSize = value; }
        }

        private DataTable componentSize;
        public DataTable ComponentSize
        {
            get { return componentSize; }
            set { componentSize = value; }
        }
    }
}
