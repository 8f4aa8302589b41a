// Stand-in for SQL Server Compact 3.5's ADO.NET provider (System.Data.SqlServerCe.dll). The engine
// has no build for this host, so opening a connection or creating a database fails with a
// SqlCeException; the types carry only the members RMDataServiceLibrary calls.
using System.Data.Common;

namespace System.Data.SqlServerCe
{
    /// <summary>
    /// Error reported by the SQL Server Compact engine; NativeError is the engine's error number.
    /// </summary>
    [Serializable]
    public class SqlCeException : DbException
    {
        public SqlCeException(string message, int nativeError)
            : base(message)
        {
            NativeError = nativeError;
        }

        public int NativeError { get; private set; }

        internal static SqlCeException Unavailable()
        {
            return new SqlCeException("SQL Server Compact 3.5 is not available on this host.", 0);
        }
    }

    /// <summary>
    /// How ExecuteResultSet opens its result set.
    /// </summary>
    [Flags]
    public enum ResultSetOptions
    {
        None = 0,
        Updatable = 1
    }

    /// <summary>
    /// Creates database files.
    /// </summary>
    public sealed class SqlCeEngine : IDisposable
    {
        public SqlCeEngine(string connectionString)
        {
        }

        public void CreateDatabase()
        {
            throw SqlCeException.Unavailable();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Connection to a database file; Open fails, as there is no engine here.
    /// </summary>
    public sealed class SqlCeConnection : IDisposable
    {
        public SqlCeConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public string ConnectionString { get; set; }

        public void Open()
        {
            throw SqlCeException.Unavailable();
        }

        public void Close()
        {
        }

        public void Dispose()
        {
            Close();
        }
    }

    /// <summary>
    /// A command on a connection; it runs only on an open connection.
    /// </summary>
    public sealed class SqlCeCommand : IDisposable
    {
        public SqlCeCommand()
        {
            CommandType = CommandType.Text;
        }

        public SqlCeCommand(string commandText, SqlCeConnection connection)
            : this()
        {
            CommandText = commandText;
            Connection = connection;
        }

        public string CommandText { get; set; }

        public CommandType CommandType { get; set; }

        public SqlCeConnection Connection { get; set; }

        public int ExecuteNonQuery()
        {
            throw NotOpen();
        }

        public SqlCeDataReader ExecuteReader()
        {
            throw NotOpen();
        }

        public SqlCeResultSet ExecuteResultSet(ResultSetOptions options)
        {
            throw NotOpen();
        }

        public void Dispose()
        {
        }

        private static InvalidOperationException NotOpen()
        {
            return new InvalidOperationException("The command needs an open SqlCeConnection.");
        }
    }

    /// <summary>
    /// Forward-only reader of a query's rows; only a command on an open connection makes one.
    /// </summary>
    public class SqlCeDataReader : IDisposable
    {
        internal SqlCeDataReader()
        {
        }

        public object this[int ordinal]
        {
            get { throw new InvalidOperationException("No current row."); }
        }

        public bool Read()
        {
            return false;
        }

        public bool IsDBNull(int ordinal)
        {
            return this[ordinal] is DBNull;
        }

        public string GetString(int ordinal)
        {
            return (string)this[ordinal];
        }

        public int GetInt32(int ordinal)
        {
            return (int)this[ordinal];
        }

        public Guid GetGuid(int ordinal)
        {
            return (Guid)this[ordinal];
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// Updatable result set over one table; only a command on an open connection makes one.
    /// </summary>
    public sealed class SqlCeResultSet : SqlCeDataReader
    {
        internal SqlCeResultSet()
        {
        }

        public SqlCeUpdatableRecord CreateRecord()
        {
            return new SqlCeUpdatableRecord();
        }

        public void Insert(SqlCeUpdatableRecord record)
        {
            throw new InvalidOperationException("The result set is closed.");
        }

        public void Close()
        {
        }
    }

    /// <summary>
    /// A row to insert, its values set by column ordinal.
    /// </summary>
    public sealed class SqlCeUpdatableRecord
    {
        private readonly Collections.Generic.Dictionary<int, object> values = new Collections.Generic.Dictionary<int, object>();

        internal SqlCeUpdatableRecord()
        {
        }

        public void SetString(int ordinal, string value) { values[ordinal] = value; }

        public void SetGuid(int ordinal, Guid value) { values[ordinal] = value; }

        public void SetDateTime(int ordinal, DateTime value) { values[ordinal] = value; }

        public void SetInt64(int ordinal, long value) { values[ordinal] = value; }

        public void SetInt32(int ordinal, int value) { values[ordinal] = value; }

        public void SetBoolean(int ordinal, bool value) { values[ordinal] = value; }
    }
}
