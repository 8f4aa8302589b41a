namespace RMDataServiceLibrary.RMDatabase
{
    using global::System;
    using global::System.Collections.Generic;
    using global::System.Data.SqlServerCe;
    using global::System.Linq;
    using global::System.Text;

    using RollingLog;
    using RMDataServiceLibrary.Properties;

    /// <summary>
    /// Updates the database to its current version.
    /// </summary>
    public class UpdateDatabase
    {
        // Constants
        /// <summary>
        /// The database version.
        /// </summary>
        private const int CURRENT_DB_VERSION_INT = 7;
        
        /// <summary>
        /// The initial database version.
        /// </summary>
        private const int INITIAL_DB_VERSION_INT = 1;

        /// <summary>
        /// The version table name.
        /// </summary>
        private const string VERSION_TABLE_NAME = "RmDbVersion_Table";

        /// <summary>
        /// The version table query.
        /// </summary>
        private const string VERSION_TABLE_QUERY = "SELECT Id, UpdateScript, Prev_Id, DbVersionInt " +
                                                    "FROM RmDbVersion_Table";

        /// <summary>
        /// The query columns.
        /// </summary>
        private const string queryColumns = "SELECT TABLE_NAME FROM INFORMATION_SCHEMA.Tables";

        /// <summary>
        /// The current version int query.
        /// </summary>
        private const string currentVersionIntQuery = "SELECT MAX(DbVersionInt) AS Expr1 " +
                                                        "FROM RmDbVersion_Table";

        /// <summary>
        /// List of database tables.
        /// </summary>
        List<string> tableList = new List<string>();
        
        /// <summary>
        /// Version table.
        /// </summary>
        List<VersionRecord> versionTable = new List<VersionRecord>();

        /// <summary>
        /// The table to skip.
        /// </summary>
        List<string> table2Skip = new List<string>();

        // Variables
        /// <summary>
        /// The current version int.
        /// </summary>
        private int currentVersionInt = 0;
        
        /// <summary>
        /// whether the version table exists
        /// </summary>
        private bool doesVersionTableExist = false;

        /// <summary>
        /// Whether the version is current.
        /// </summary>
        private bool isVersionCurrent = false;

        // Methods

        /// <summary>
        /// Checks for database version.
        /// </summary>
        /// <returns>
        /// The is database version current.
        /// </returns>
        public bool IsVersionCurrent()
        {
            // Reads the table list and the highest recorded schema version. Any failure, including
            // a missing or unreadable database, is logged and rethrown as one
            // ApplicationException.
            try
            {
                SqlCeConnection conn = new SqlCeConnection(DatabaseSetup.ProviderConnectionString);
                SqlCeCommand queryTable = new SqlCeCommand(queryColumns, conn);

                conn.Open();

                SqlCeDataReader dbReader = queryTable.ExecuteReader();

                while (dbReader.Read())
                {
                    string table = dbReader.GetString(0);
                    // The comparison ignores case, so the version table is found however the
                    // schema script cased its name. Every table name is also kept in tableList,
                    // which ShouldSkip later uses to decide which CREATE and DROP statements to
                    // run.
                    this.doesVersionTableExist = this.doesVersionTableExist
                                                 || table.ToUpper().Equals(VERSION_TABLE_NAME.ToUpper());
                    this.tableList.Add(table);
                }

                if (this.doesVersionTableExist)
                {
                    // If the version table exists but holds no rows, MAX returns DBNull and the
                    // database is treated as version 1.
                    this.currentVersionInt = INITIAL_DB_VERSION_INT;

                    // query latest db version
                    queryTable = new SqlCeCommand(currentVersionIntQuery, conn);

                    SqlCeDataReader versionReader = queryTable.ExecuteReader();
                    while (versionReader.Read())
                    {
                        if (!versionReader.IsDBNull(0))
                        {
                            this.currentVersionInt = versionReader.GetInt32(0);
                        }
                    }

                    // Only an exact match counts as current. A database newer than
                    // CURRENT_DB_VERSION_INT (7) also reports not current.
                    this.isVersionCurrent = (this.currentVersionInt == CURRENT_DB_VERSION_INT);
                }

                conn.Close();
            }
            catch (Exception error)
            {
                RollingTrace.TraceError("DB Error: database corrupted: \r\n" + error);
                throw new ApplicationException("DB Error: The database version is corrupted.\nPlease drop or rename your database and restart Torritix Repository Manager.");
            }

            // A database without a version table is never current. UpdateVersion then treats it as
            // version 1.
            return this.doesVersionTableExist && this.isVersionCurrent;
        }

        /// <summary>
        /// Update database to current version.
        /// </summary>
        public void UpdateVersion()
        {
            // The base script runs first so the version table and its rows exist before
            // ReadVersionTable queries them. CREATE TABLE statements for tables already present
            // are skipped.
            string sqlScript = Resources.VersionUpdateScript;

            this.RunDatabaseScript(sqlScript);

            if (!this.doesVersionTableExist)
            {
                this.currentVersionInt = INITIAL_DB_VERSION_INT;
            }

            // This step depends on the state left by IsVersionCurrent: currentVersionInt and
            // tableList are reused, so IsVersionCurrent is expected to run first on the same
            // instance.
            this.ReadVersionTable();

            this.RunUpdateScripts();
        }

        /// <summary>
        /// Parse SQL script.
        /// </summary>
        /// <param name="sqlScript">
        /// The sql script.
        /// </param>
        private void RunDatabaseScript(string sqlScript)
        {
            using (SqlCeConnection conn = new SqlCeConnection(DatabaseSetup.ProviderConnectionString))
            {
                try
                {
                    // tables skipped in an earlier script do not affect this one
                    this.table2Skip.Clear();

                    // cut the file into lines
                    string[] sqlStatements = sqlScript.Split(new[] { "\r\nGO\r\n", "\r\nGO" }, StringSplitOptions.RemoveEmptyEntries);

                    SqlCeCommand cmd = new SqlCeCommand();
                    cmd.Connection = conn;
                    conn.Open();
                    foreach (string sqlStatement in sqlStatements)
                    {
                        // conditions to skip this lines
                        if (ShouldSkip(sqlStatement))
                        {
                            continue;
                        }

                        // run sql command
                        cmd.CommandText = sqlStatement;
                        // Every statement runs on one open connection with no transaction. A
                        // failure partway through leaves the earlier statements applied.
                        cmd.ExecuteNonQuery();
                    }
                }
                catch (Exception error)
                {
                    RollingTrace.TraceError("DB Error: database corrupted: \r\n" + error);
                    throw new ApplicationException("DB Error: The database version is corrupted.\nPlease drop or rename your database and restart Torritix Repository Manager.");
                }
            }
        }

        /// <summary>
        /// Check whether a script should be skipped.
        /// </summary>
        /// <param name="sqlQuery">
        /// The sql query.
        /// </param>
        /// <returns>
        /// whether the statement should be skipped.
        /// </returns>
        private bool ShouldSkip(string sqlQuery)
        {
            // Once a CREATE TABLE has been skipped because the table exists, every later statement
            // in the same script that mentions that table as a token is skipped too. For example,
            // an ALTER or INSERT on the same table is not run again.
            if (this.table2Skip.Count > 0)
            {
                var tokens = sqlQuery.Split(new[] { ' ', ';', '[', ']', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Any(tok => this.table2Skip.Contains(tok)))
                {
                    return true;
                }
            }

            // A DROP TABLE runs only for a table known to exist. The table name is taken as the
            // last token, so anything written after the name would defeat the match.
            if (sqlQuery.ToUpper().IndexOf("DROP TABLE") > -1)
            {
                string[] tokens = sqlQuery.Split(new[] { ' ', ';', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                int droppedTableIndex = 1;
                // Removing the name keeps tableList matching the database, so a later CREATE TABLE
                // of the same name in the same run is allowed.
                if (this.tableList.Contains(tokens[tokens.Length - droppedTableIndex]))
                {
                    this.tableList.Remove(tokens[tokens.Length - droppedTableIndex]);
                    return false;
                }

                return true;
            }
            
            if (sqlQuery.ToUpper().IndexOf("CREATE TABLE") > -1)
            {
                // The name is taken as the third token, as in "CREATE TABLE [Name]". The check is
                // case-sensitive against the names read from INFORMATION_SCHEMA.
                string[] tokens = sqlQuery.Split(new[] { ' ', ';', '[', ']' }, StringSplitOptions.RemoveEmptyEntries);
                if (tokens.Length > 2)
                {
                    if (!this.tableList.Contains(tokens[2]))
                    {
                        this.tableList.Add(tokens[2]);
                        return false;
                    }

                    this.table2Skip.Add(tokens[2]);
                    return true;
                }

                // A CREATE TABLE statement with fewer than three tokens is skipped and never run.
                return true;
            }

            // return every empty lines
            if (sqlQuery.Trim() == string.Empty)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Read the existing version table.
        /// </summary>
        private void ReadVersionTable()
        {
            try
            {
                using (SqlCeConnection conn = new SqlCeConnection(DatabaseSetup.ProviderConnectionString))
                {
                    SqlCeCommand queryTable = new SqlCeCommand();
                    queryTable.Connection = conn;

                    queryTable.CommandText = VERSION_TABLE_QUERY;
                    conn.Open();

                    SqlCeDataReader dbReader = queryTable.ExecuteReader();

                    while (dbReader.Read())
                    {
                        // Null columns are given defaults. A missing Prev_Id becomes Guid.Empty
                        // and a missing version becomes 1, so the first record is found as the
                        // starting version.
                        this.versionTable.Add(
                            new VersionRecord()
                                {
                                    Id = dbReader.GetGuid(0), 
                                    UpdateScript = dbReader.IsDBNull(1) ? null : dbReader.GetString(1), 
                                    Prev_Id = dbReader.IsDBNull(2) ? Guid.Empty : dbReader.GetGuid(2), 
                                    DbVersionInt = dbReader.IsDBNull(3) ? INITIAL_DB_VERSION_INT : dbReader.GetInt32(3)
                                });
                    }
                }
            }
            catch (Exception error)
            {
                RollingTrace.TraceError(error.ToString());
                throw;
            }
        }

        /// <summary>
        /// Run database update scripts.
        /// </summary>
        private void RunUpdateScripts()
        {
            var resourceManager = Resources.ResourceManager;
            // If currentVersionInt matches no row, no upgrade runs and only a warning is logged.
            var currentVersion = this.versionTable.FirstOrDefault(ver => ver.DbVersionInt == this.currentVersionInt);
            
            if (currentVersion == null)
            {
                RollingTrace.TraceWarning("Current version missing from version table");
                return;
            }

            Guid currentId = currentVersion.Id;
            // Records form a linked list through Prev_Id. Each step runs the script of the record
            // whose Prev_Id is the record just applied, until no successor exists. A cycle in the
            // table would loop forever.
            var updateRecord = this.versionTable.FirstOrDefault(ver => ver.Prev_Id == currentId);

            while (updateRecord != null)
            {
                string scriptName = updateRecord.UpdateScript;
                // UpdateScript holds the name of a string resource, not SQL. A name with no
                // matching resource gives null, and Split on that script throws.
                string script = resourceManager.GetString(scriptName);

                this.RunDatabaseScript(script);

                updateRecord = this.versionTable.FirstOrDefault(ver => ver.Prev_Id == updateRecord.Id);
            }
        }

        /// <summary>
        /// Version Record
        /// </summary>
        private class VersionRecord
        {
            public Guid Id { get; set; }
            public string DbVersion { get; set; }
            public string UpdateScript { get; set; }
            public Guid Prev_Id { get; set; }
            public int DbVersionInt { get; set; }
        }
    }
}
