using System;
using System.Collections.Generic;
using System.Data.Metadata.Edm;
using System.Data.Objects;
using System.Data.Objects.DataClasses;
using System.Data.SqlServerCe;
using System.Linq;
using System.Reflection;
using RollingLog;

namespace RMDataServiceLibrary.RMDatabase
{
	/// <summary>
	/// Loads entities.
	/// </summary>
	public class LoadEntity
	{
		#region CONSTANTS

		/// <summary>
		/// Maps an entity type name to the table name used for direct table access.
		/// </summary>
		private readonly Dictionary<string, string> dicEntityNames;

		#endregion

		#region DATAMEMBERS

		/// <summary>
		/// Column metadata grouped by table name, loaded once when the singleton is built.
		/// </summary>
		private ILookup<string, EntityColumn> columnLookup;

		#endregion

		#region SINGLETON OBJECT CREATION

		/// <summary>
		/// Built eagerly, so the first use opens the database and reads the whole schema; a failure
		/// there makes the type unusable.
		/// </summary>
		public static LoadEntity Instance = new LoadEntity();

		private LoadEntity()
		{
			dicEntityNames = new Dictionary<string, string>();

			//Get the names of entity types. In the next statement, the dictionary will be populated
			//with matching entity typenames and entityset names, necessary when building commands.
			LoadEntityNames(typeof(RM15DatabaseEntities));

			//To make writing data as fast as possible, we cache all column info
			//for the tables that will be updated.
			ReadDbTableFields();
		}

		#endregion

		#region ENTITY PROCESSING

		/// <summary>
		/// Populates a dictionary with entity type name/
		/// corresponding entityset name pairs
		/// </summary>
		/// <param name="contextType">Type of the context.</param>
		private void LoadEntityNames(Type contextType)
		{
			ObjectContext workSpace = DatabaseSetup.CreateContext();
			workSpace.MetadataWorkspace.GetItems(DataSpace.OSpace);

			PropertyInfo[] properties = contextType.GetProperties();
			foreach (PropertyInfo property in properties)
			{
				//If an instance of EntitySet, extract Entity name and save with pair
				// that includes EntitySet name
				Type oType = property.PropertyType;

				if (oType.IsGenericType)
				{
					Type[] typeArguments = oType.GetGenericArguments();

					if (typeArguments.Count() > 0)
					{
						string entityTypeName = typeArguments[0].Name;
						// The first property found for a type wins; later properties with the same
						// element type are ignored.
						if (!dicEntityNames.ContainsKey(entityTypeName))
						{
							//Get the entityset name, don't use the name property because it throws
							//exceptions, grabbing at this point in the deferred stage. 
							string entitySetName = property.Name;
							// Any property name containing "Set" is renamed to the entity type
							// name plus "_Table". Other names stay as the property name, and those
							// must equal the table name for the column lookup to match.
							if (entitySetName.LastIndexOf("Set") > -1)
							{
								entitySetName = entityTypeName + "_Table";
							}

							dicEntityNames.Add(entityTypeName, entitySetName);
						}
					}
				}
			}
		}

		/// <summary>
		/// Read the fields of rmrepository database
		/// </summary>
		private void ReadDbTableFields()
		{
			string sqlCmdText =
				"SELECT TABLE_NAME, COLUMN_NAME, ORDINAL_POSITION, COLUMN_FLAGS, IS_NULLABLE, DATA_TYPE, "
				+ "CHARACTER_MAXIMUM_LENGTH FROM INFORMATION_SCHEMA.Columns";

			List<EntityColumn> entityColumns = new List<EntityColumn>();

			try
			{
				SqlCeConnection connection = new SqlCeConnection(DatabaseSetup.ProviderConnectionString);
				SqlCeCommand command = new SqlCeCommand(sqlCmdText, connection);

				connection.Open();
				SqlCeDataReader reader = command.ExecuteReader();
				while (reader.Read())
				{
					EntityColumn oEntColumn = new EntityColumn();
					oEntColumn.TableName = reader[0].ToString();
					oEntColumn.ColumnName = reader[1].ToString();
					oEntColumn.OrdinalPosition = Convert.ToInt32(reader[2]);
					oEntColumn.ColumnFlags = Convert.ToInt32(reader[3]);
					oEntColumn.IsNullable = reader[4].ToString().Equals("YES");
					oEntColumn.DataType = reader[5].ToString();
					object oMax = reader[6];
					// CHARACTER_MAXIMUM_LENGTH is null for non-character columns, recorded as 0.
					oEntColumn.Maximum = (oMax is DBNull) ? 0 : Convert.ToInt32(oMax);
					entityColumns.Add(oEntColumn);
				}
				connection.Close();

				//Now build a lookup so that we have a simple structure that tells which rows to iterate depending
				//on the entity name (with the underlying table name).
				columnLookup = entityColumns.ToLookup(col => col.TableName, col => col);
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		/// <summary>
		/// Write entities.
		/// </summary>
		/// <param name="entityObjects">Entity objects.</param>
		public void WriteEntities(List<EntityObject> entityObjects)
		{
			//Read the corresponding database table rows as updatable records. Records
			// retrieved this way support overwriting the existing column values or inserting
			// new records. Use this here by taking advantage of being able to write String values
			// to any database field (not just strings), which is not allowed when reading
			// field values as typed results from SqlCeDataReader or its derivatives--which is 
			// why SqlCecommand has ExecuteResultSet() and SqlCeResultSet is the object that's used.

			SqlCeConnection connection = new SqlCeConnection(DatabaseSetup.ProviderConnectionString);
			connection.Open();
			SqlCeCommand command = new SqlCeCommand();

			// All entities share one open connection and command; the first failure stops the loop
			// and leaves the rest unwritten.
			foreach (EntityObject entity in entityObjects)
			{
				command.Connection = connection;

				try
				{
					WriteEntity(command, entity);
				}
				catch (Exception ex)
				{
					RollingTrace.TraceError(ex.ToString());
					throw;
				}
			}

			command.Dispose();
			connection.Close();
		}

		/// <summary>
		/// Write entity.
		/// </summary>
		/// <param name="command">Command.</param>
		/// <param name="entityObject">Entity object.</param>
		private void WriteEntity(SqlCeCommand command, EntityObject entityObject)
		{
			try
			{
				Type t = entityObject.GetType();
				// Throws KeyNotFoundException for an entity type with no mapped name.
				string entityName = dicEntityNames[t.Name];
				IEnumerable<EntityColumn> entityColumns = columnLookup[entityName];

				command.CommandText = entityName;
				// TableDirect opens the table named in CommandText without SQL, so the name must
				// match the table exactly.
				command.CommandType = global::System.Data.CommandType.TableDirect;

				// A new updatable result set is opened and closed for every entity, one row per
				// entity.
				SqlCeResultSet table = command.ExecuteResultSet(ResultSetOptions.Updatable);
				SqlCeUpdatableRecord dbRecord = table.CreateRecord();

				//Records need to be updated now.
				foreach (EntityColumn entityColumn in entityColumns)
				{
					// Every table column must have a property of the same name, otherwise prop is
					// null and GetValue throws.
					PropertyInfo prop = t.GetProperty(entityColumn.ColumnName);
					object value = prop.GetValue(entityObject, null); //entityObject contains the data

					// ORDINAL_POSITION starts at 1 and the record index at 0, for example the
					// third column goes to index 2.
					int index = entityColumn.OrdinalPosition - 1; //Convert the 1-based schema count to a zero-based insert column count

					// A null value leaves the column unset, so it gets the table default or null;
					// a non-nullable column without a default makes the insert fail.
					if (value == null)
					{
						//For now, skip columns whose data is unknown, but should not be if not
						//allowed to be null.
						continue;
					}

					//Columns are treated differently type-wise in order to use most strongly-typed value SqlCeResultSet supports.
					switch (entityColumn.DataType) //Note, for "text" type, use "GetText" method
					{
						case "ntext":
						case "nvarchar":
							string str = value.ToString();
							dbRecord.SetString(index, str);
							break;
						case "uniqueidentifier":
							// These casts need the property type to match the column exactly; for
							// example an int property on a bigint column throws
							// InvalidCastException.
							Guid guidValue = (Guid) value;
							dbRecord.SetGuid(index, guidValue);
							break;
						case "datetime":
							DateTime oDateTime = (DateTime) value;
							dbRecord.SetDateTime(index, oDateTime);
							break;
						case "bigint":
							Int64 i64 = (Int64) value;
							dbRecord.SetInt64(index, i64);
							break;
						case "int":
							Int32 i32 = (Int32) value;
							dbRecord.SetInt32(index, i32);
							break;
						case "bit":
							bool bval = (bool) value;
							dbRecord.SetBoolean(index, bval);
							break;
						// Any other column type receives the value's string form.
						default:
							str = value.ToString();
							dbRecord.SetString(index, str);
							break;
					}
				}

				table.Insert(dbRecord);
				table.Close();
			}
			catch (Exception ex)
			{
				ex.ToString();
				throw;
			}
		}

		#endregion

		#region ENTITY COLUMN INFO

		/// <summary>
		/// Entity column.
		/// </summary>
		private class EntityColumn
		{
			public string TableName { get; set; } //table name

			public string ColumnName { get; set; } //field name

			public int OrdinalPosition { get; set; } //ith column in target table

			public int ColumnFlags { get; set; } //index-1, nullable-16, readonly column (computed field)-32768

			public bool IsNullable { get; set; } //whether the field is nullable or not.

			public string DataType { get; set; } //ADO.NET type
			
			public int Maximum { get; set; } //max size if string value.
		}

		#endregion
	}
}
