/*
 * Wraps a SQL Server database: Query returns rows as a DataTable, and Insert takes a DataTable to
 * store.
 */
using System.Data.SqlClient;
using System.Data;

namespace Interfaces.Database
{
    public interface ISqlDatabase
    {
        SqlConnection Connection();
        string GetDatabaseName();
        string GetConnectionString();
        DataTable Query(string strQuery);
        void Insert(DataTable dtDataTable);
    }
}
