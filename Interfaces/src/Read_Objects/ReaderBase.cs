using System.Data;
using Interfaces.Database;

/// <summary>
/// Namespace containing all of the read object interface classes.
/// </summary>
namespace Interfaces.Read_Objects
{
    /// <summary>
    /// Base class for interface objects used by all read objects.
    /// </summary>
    public abstract class ReaderBase    
    {
        /// <summary>
        /// Reference to an sql database connection.
        /// </summary>
        protected ISqlDatabase m_sqlDatabaseConnection;


        /// <summary>
        /// This method will be used by all child classes to create a single data table containing all of the data in
        /// some target of data store.
        /// </summary>
        /// <returns></returns>
        public abstract DataTable CreateDataTable();

        /// <summary>
        /// Default constructor shared between all child read objects.
        /// </summary>
        /// <param name="sqlDatabaseConnection"></param>
        protected ReaderBase(ISqlDatabase sqlDatabaseConnection)
        {
            // The connection is only stored here, not opened, so each child reader decides when to
            // query it.
            this.m_sqlDatabaseConnection = sqlDatabaseConnection;
        }
    }
}
