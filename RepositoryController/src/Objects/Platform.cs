/*
 * Wraps one platform record that comes either from an existing DataRow or from PlatformApiData
 * fetched through the DataServiceApi singleton. Each property reads the API object when one is
 * held and otherwise falls back to the base wrapper's row lookup, so both sources look alike to
 * IPlatform callers. When built from API data, CreateDataRow makes a private row so GetDataRow and
 * the implicit DataRow conversion still work. Equality, ==, != and the hash all key on BiosID
 * only.
 */
using System;
using System.Linq;
using System.Data;


using Interfaces.Applications.Objects;
using Utilities;
using RollingLog;
using RMDataServiceLibrary;
using RMDataServiceLibrary.DataServiceAPI;
using RMDataServiceLibrary.DataServiceAPIDataObjects;
using Utilities.BRIVOVO;

namespace RepositoryController.Objects
{
    public class Platform : DataRowWrapper, IPlatform
    {
        #region Members
        /// <summary>
        /// Shared by every instance and read straight from the relations table rather than from any
        /// row.
        /// </summary>
        public static readonly string[] PrimaryKeys = BRIVOVOTableRelations.strArrReleaseSystemsPrimaryKeyColumnNames;

        /// <summary>
        /// Non-null only for the API-based constructors, and then it takes priority over any row
        /// data in every property getter.
        /// </summary>
        private PlatformApiData platformApiData = null;
        /// <summary>
        /// Set only by the API-based constructors and used only to fill the ReleaseID column of the
        /// built row.
        /// </summary>
        private string releaseId;

        /// <summary>
        /// Holds the row passed to the DataRow constructor or the row built by CreateDataRow; it
        /// stays null when the API lookup returns nothing.
        /// </summary>
        private System.Data.DataRow dataRow;

        #endregion
        #region Implicit Operators

        /// <summary>
        /// Lets a Platform be passed wherever a DataRow is expected, through GetDataRow.
        /// </summary>
        public static implicit operator System.Data.DataRow(Platform platform)
        {
            return platform.GetDataRow();
        }

        #endregion
        #region Public overrides



        /// <summary>
        /// Two platforms with the same BIOS ID count as equal even when their other fields differ;
        /// non-Platform objects fall back to the base comparison.
        /// </summary>
        public override bool Equals(object obj)
        {
            //if the object is a platform, compare them as a platform
            if (null != obj as Platform)
            {
                Platform p = obj as Platform;
                return Platform.CompareBIOSIDs(this, p);
            }

            return base.Equals(obj);
        }
        #endregion


        #region Private Static
        private static bool CompareBIOSIDs(Platform platformOne, Platform platformTwo)
        {
            return platformOne.BiosID.Equals(platformTwo.BiosID);
        }
        // should only be using this method to check the new updates column,
        // since we will never know if a key value is going to changed between repository versions
        private static bool CompareBIOSIDs(System.Data.DataRow drOne, System.Data.DataRow drTwo)
        {
            // Values go through ToString, so cells of any column type compare by their text.
            string val1 = drOne["BIOSID"].ToString();
            string val2 = drTwo["BIOSID"].ToString();
            if (val1.Equals(val2))
            {
                return true;
            }
            return false;
        }

        #endregion
        #region operator override
        public static bool operator == (Platform a, Platform b)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)a == null) || ((object)b == null))
            {
                return false;
            }

            // Return true if the fields match:
            return a.Equals(b);
        }
        public static bool operator !=(Platform a, Platform b)
        {
            return !(a==b);
        }

        #endregion
        /// <summary>
        /// Null BiosID hashes as the empty string.
        /// </summary>
        public override int GetHashCode()
        {
            // Hashing uses BiosID, matching Equals, so equal platforms share a hash.
            return (BiosID ?? string.Empty).GetHashCode();
        }

        #region IPlatform Members

        public System.Data.DataRow GetDataRow()
        {
            // The locally held row wins; the base wrapper's row is used only when no row was
            // stored or built.
            return dataRow ?? base.GetDataRow();
        }
        #endregion

        #region IPlatform Members

        public Guid Id
        {
            get 
            {
                if (platformApiData != null)
                {
                    return platformApiData.Id;
                }
                // Row-based platforms carry no id, so callers get Guid.Empty.
                return Guid.Empty;
            }
        }
        public string BrandName
        {
            get
            {
                if (platformApiData != null)
                {
                    return platformApiData.BrandName;
                }
                return GetDataRowProperty("BrandName");
            }
        }
        public string BrandAbbrev
        {
            get 
            {
                if (platformApiData != null)
                {
                    return platformApiData.BrandPrefix;
                }
                // Without API data this is always empty, even for row-based platforms.
                return string.Empty;
            }
        }
        public string ModelName
        {
            get 
            {
                if (platformApiData != null)
                {
                    return platformApiData.ModelName;
                }
                return GetDataRowProperty("ModelName");
            }
        }
        public string FormFactor
        {
            get
            {
                // Draws on the same model name source as ModelName, so the two stay consistent.
                string modelName = platformApiData != null ? platformApiData.ModelName : GetDataRowProperty("ModelName");
                // FormFactor is the system type derived from the model name
                return TorritixPlatform.GetSystemTypeFromSystemName(modelName).ToString(); 
            }
        }
        public string BiosID
        {
            get 
            {
                if (platformApiData != null)
                {
                    return platformApiData.BiosId;
                }
                return GetDataRowProperty("BIOSID");
            }
        }
        #endregion

        #region Constructors

        public Platform() { }
        public Platform(DataRow drSystemRow)
            : base (drSystemRow)
        {
            dataRow = drSystemRow;
        }
        protected override void DoInvalidate()
        {
        }

        /// <summary>
        /// Fetches the platform from the data service by repository and platform id; when the
        /// service returns null, no row is built and the properties use the row fallback.
        /// </summary>
        public Platform(Guid platformId, string parentReleaseId, Guid repositoryId)
        {
            DataServiceApi api = DataServiceApi.Instance;

            releaseId = parentReleaseId;
            platformApiData = api.GetPlatform(repositoryId, platformId);
            if (platformApiData != null)
            {
                CreateDataRow();
            }
        }
        /// <summary>
        /// Expects non-null API data, since CreateDataRow dereferences it at once.
        /// </summary>
        public Platform(PlatformApiData platformApiData, string parentReleaseId)
        {
            releaseId = parentReleaseId;
            this.platformApiData = platformApiData;
            CreateDataRow();
        }

        /// <summary>
        /// Builds a one-off table with six text columns so the API data can be exposed as a DataRow
        /// with the same column names the row-based path reads.
        /// </summary>
        private void CreateDataRow()
        {
            System.Data.DataTable table = new DataTable();
            string[] colNames = new string[] { "ReleaseID", "BIOSID", "BrandAbbrev", 
                   "BrandID", "BrandName", "ModelName" };
            foreach (string name in colNames)
            {
                table.Columns.Add(name);
            }
            // NewRow gives a row with the table's schema that is never added to table.Rows, so it
            // stays detached.
            dataRow = table.NewRow();
            dataRow["ReleaseID"] = releaseId;
            dataRow["BIOSID"] = platformApiData.BiosId;
            dataRow["BrandAbbrev"] = platformApiData.BrandPrefix;
            // BrandID is filled from BrandKey.
            dataRow["BrandID"] = platformApiData.BrandKey;
            dataRow["BrandName"] = platformApiData.BrandName;
            dataRow["ModelName"] = platformApiData.ModelName;
        }

        #endregion
    }
}
