/*
 * Locates the SQL Server Compact database file under the user's local application data folder and
 * builds the Entity Framework and provider connection strings once in the static constructor.
 * CreateContext hands out contexts built from those strings. Verify opens a connection to check
 * the engine build. When the open fails, Verify maps the SqlCeException native error to an action:
 * creating the folder and file, rebuilding a bad-format file after a backup, or raising an access
 * or format error. After verification, CheckVersion brings the schema up to date through
 * UpdateDatabase.
 */
using System;
using System.Data;
using System.Data.EntityClient;
using System.Data.SqlServerCe;
using System.Data.Common;
using System.Globalization;
using System.IO;
using RMDataServiceLibrary.DataServiceAPI;

namespace RMDataServiceLibrary.RMDatabase
{
    static class DatabaseSetup
    {
        private const string AppName = "RepositoryManager";
        private const string ModelPrefix = "RMDatabase.RM";

        /// <summary>
        /// This string is built once by the static constructor from the SQL Server Compact 3.5
        /// provider, the file path and three model metadata resources named with ModelPrefix.
        /// </summary>
        public static string EntityConnectionString { get; private set; }
        public static string ProviderConnectionString { get; private set; }
        public static string VersionMismatchErrorString { get { return "SQLServerCE SP2 (3.5.8080.0)"; } }

        /// <summary>
        /// The target path
        /// </summary>
        static readonly string TargetPath = String.Format(@"{0}\{1}\Database\{1}.sdf", Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), AppName);

        /// <summary>
        /// Creates the <see cref="DatabaseSetup"/>.
        /// </summary>
        static DatabaseSetup()
        {
            var entityBuilder = new EntityConnectionStringBuilder
            {
                Provider = "System.Data.SqlServerCe.3.5",
                ProviderConnectionString = String.Format("Data Source={0}", TargetPath),
                Metadata = String.Format(@"res://*/{0}Model.csdl|res://*/{0}Model.ssdl|res://*/{0}Model.msl", ModelPrefix)
            };

            ProviderConnectionString = entityBuilder.ProviderConnectionString;
            EntityConnectionString = entityBuilder.ToString();
        }

        // SSCE error constants
        private const Int32 SSCE_M_INVALIDPATH = 25009;
        private const Int32 SSCE_M_ILLEGALCOLLATINGSEQ = 25033;
        private const Int32 SSCE_M_FILELOCKVIOLATION = 25034;
        private const Int32 SSCE_M_FILESHAREVIOLATION = 25035;
        private const Int32 SSCE_M_FILEACCESSDENIED = 25039;
        private const Int32 SSCE_M_FILENOTFOUND = 25046;
        private const Int32 SSCE_M_INVALIDDBVERSION = 28609;

        /// <summary>
        /// Verifies the database without dropping it.
        /// </summary>
        public static void Verify()
        {
            Verify(false);
        }

        /// <summary>
        /// Verifies the database.
        /// </summary>
        /// <param name="drop">if set to <c>true</c> an invalid database is backed up and recreated.</param>
        public static void Verify(Boolean drop)
        {
            // Open failures that arrive as an EntityException are passed to HandleSqlException
            // along with their inner SqlCeException.
            using (var ctx = new RM15DatabaseEntities(EntityConnectionString))
            using (DbConnection connection = ctx.Connection)
            {
                try
                {
                    connection.Open();
                    if (String.IsNullOrEmpty(connection.ServerVersion))
                    {
                        throw new global::System.DllNotFoundException(VersionMismatchErrorString);
                    }

                    Version ServerVersion = new Version(connection.ServerVersion);
                    // Any engine other than build 3.5.8080 is rejected, using the same message as
                    // an empty ServerVersion.
                    if ((ServerVersion.Major != 3 || ServerVersion.Minor != 5 || ServerVersion.Build != 8080))
                    {
                        throw new global::System.DllNotFoundException(VersionMismatchErrorString);
                    }
                }
                catch (EntityException ex)
                {
                    // If the inner exception is not a SqlCeException, iex is null and
                    // HandleSqlException returns without acting, so the failure goes no further
                    // and CheckVersion still runs.
                    SqlCeException iex = ex.InnerException as SqlCeException;
                    HandleSqlException(iex, drop);
                }
            }
            // This runs after any repair, so a freshly created database is also checked and
            // upgraded by UpdateDatabase.
            CheckVersion();
        }

        private static void CheckVersion()
        {
            UpdateDatabase ud = new UpdateDatabase();
            if (!ud.IsVersionCurrent())
            {
                ud.UpdateVersion();
            }
        }
        /// <summary>
        /// Creates the database.
        /// </summary>
        private static void CreateDatabase()
        {
            try
            {
                // The engine only creates the empty file; the tables come from the script that
                // runs next.
                using (var engine = new SqlCeEngine(ProviderConnectionString))
                    engine.CreateDatabase();

                RunCreationScript();
            }
            catch (SqlCeException ex)
            {
                // A partly created file is removed, ignoring any error from the delete. The native
                // error is then handled with drop set, so a bad-format result is rebuilt rather
                // than thrown.
                try { File.Delete(TargetPath); }
                catch {}
                HandleSqlException(ex, true);
            }
        }

        private static void RunCreationScript()
        {
            using (var conn = new SqlCeConnection(ProviderConnectionString))
            {
                String script = Properties.Resources.DatabaseCreationScript;
                // The script is split on lines that hold only GO, including a final GO with no
                // trailing line break. Example: "A\r\nGO\r\nB\r\nGO" gives commands A and B, which
                // run in order through one command object on one open connection. The split
                // matches only \r\n line endings.
                String[] commands = script.Split(new[] { "\r\nGO\r\n", "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);

                var comm = new SqlCeCommand { Connection = conn };

                conn.Open();
                foreach (var command in commands)
                {
                    comm.CommandText = command;
                    comm.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Handles the SQL exception.
        /// </summary>
        /// <param name="sqlEx">The SQL ex.</param>
        /// <param name="drop">if set to <c>true</c> [drop].</param>
        private static void HandleSqlException(SqlCeException sqlEx, Boolean drop)
        {
            if (sqlEx == null)
                return;

            switch (sqlEx.NativeError)
            {
                case SSCE_M_INVALIDPATH:
                    {
                        // Keeps the folder part up to and including the last backslash, ending in
                        // \RepositoryManager\Database\, and creates that folder before making the
                        // file.
                        var path = TargetPath.Substring(0, TargetPath.LastIndexOf('\\') + 1);
                        Directory.CreateDirectory(path);
                        CreateDatabase();
                        break;
                    }

                case SSCE_M_FILENOTFOUND:
                    {
                        CreateDatabase();
                        break;
                    }

                case SSCE_M_ILLEGALCOLLATINGSEQ:
                case SSCE_M_INVALIDDBVERSION:
                    {
                        // With drop, the old file is first copied to a .bak file beside it, named
                        // with the sortable local time with its colons turned into dashes, and is
                        // then deleted and rebuilt. Without drop, the file is left untouched and
                        // reported as corrupt.
                        if (drop)
                        {
                            // Backup old database
                            var backupExtention = String.Format(".{0}.bak", DateTime.Now.ToString("s").Replace(':', '-'));
                            File.Copy(TargetPath, TargetPath + backupExtention, true);

                            //Delete old database, and Create a new one
                            File.Delete(TargetPath);
                            CreateDatabase();
                        }
                        else
                        {
                            throw new InvalidDataException(String.Format("The database '{0}' is in invalid format or corrupt.", TargetPath), sqlEx);
                        }
                        break;
                    }

                // Lock, share and access errors are not repaired; each becomes an
                // UnauthorizedAccessException that names the file.
                case SSCE_M_FILELOCKVIOLATION:
                case SSCE_M_FILESHAREVIOLATION:
                case SSCE_M_FILEACCESSDENIED:
                    {
                        throw new UnauthorizedAccessException(String.Format("Access to path '{0}' is denied.", TargetPath), sqlEx);
                    }

                default:
                    throw sqlEx;
            }
        }

        /// <summary>
        /// Creates the context.
        /// </summary>
        /// <returns></returns>
        public static RM15DatabaseEntities CreateContext()
        {
            // Each call returns a new context that the caller must dispose; every CreateDbJob
            // method wraps it in using.
            return new RM15DatabaseEntities(EntityConnectionString);
        }

        /// <summary>
        /// Gives a display name only for repo codes that have both the Source and Readonly flags,
        /// and an empty string otherwise. The Client flag adds a "Client " prefix, and a date adds
        /// a space plus its invariant-culture text. Example: Source|Readonly|Client with archive
        /// true and no date gives "Client Archived Source:", and without archive gives "Client
        /// Source".
        /// </summary>
        public static string SourceCatalogName(RepoCode repoCode, DateTime? dateTime = null, bool archive = false)
        {
            var timestampString = dateTime == null ? "" : " " + dateTime.Value.ToString(CultureInfo.InvariantCulture);
            if (((repoCode & RepoCode.Source) == RepoCode.Source) && ((repoCode & RepoCode.Readonly) == RepoCode.Readonly))
            {
                if (archive)
                {
                    return String.Format("{0}Archived Source:{1}",
                                         (repoCode & RepoCode.Client) == RepoCode.Client ? "Client " : "",
                                         timestampString);
                }
                return String.Format("{0}Source{1}",
                                     (repoCode & RepoCode.Client) == RepoCode.Client ? "Client " : "",
                                     timestampString);
            }
            return "";
        }
    }
}
