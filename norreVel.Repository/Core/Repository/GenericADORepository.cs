/*
 * Subclasses supply only the SQL text. Every public call passes that text and the row to Command,
 * which opens the shared connection when needed and binds each public property of T as an @-named
 * parameter. Read then maps each result column back onto a new T by name.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace Core.Repository
{
	/// <summary>
	/// Runs the SQL that a table's repository writes, with one parameter per property of T.
	/// One connection serves the repository until it is disposed, so its calls share a transaction.
	/// </summary>
	public abstract class GenericADORepository<T> : IDisposable where T : new()
	{
		private readonly DbConnection _connection;

		protected GenericADORepository(string pConnectionString, string pProviderName)
		{
			// The provider is looked up by its invariant name. The connection is not opened here
			// but on the first command.
			_connection = DbProviderFactories.GetFactory(pProviderName).CreateConnection();
			_connection.ConnectionString = pConnectionString;
		}

		protected abstract string SelectSQL();
		protected abstract string SelectAnySQL(string pSELECT, string pWHERE, string pORDER);
		protected abstract string InsertSQL();
		protected abstract string DeleteSQL(String pWHERE);
		protected abstract string UpdateSQL(string pSET, string pWHERE);

		public IEnumerable<T> SelectData(T pData)
		{
			return Read(SelectSQL(), pData);
		}

		public IEnumerable<T> SelectAnyData(string pSELECT, string pWHERE, string pORDER, T pData)
		{
			return Read(SelectAnySQL(pSELECT, pWHERE, pORDER), pData);
		}

		public int InsertData(T pData)
		{
			return Command(InsertSQL(), pData).ExecuteNonQuery();
		}

		public int UpdateData(T pData)
		{
			// Empty SET and WHERE text leaves the subclass's fixed statement unchanged, so the
			// row's parameters alone choose the row and its values.
			return Command(UpdateSQL("", ""), pData).ExecuteNonQuery();
		}

		public int DeleteData(T pData)
		{
			return Command(DeleteSQL(""), pData).ExecuteNonQuery();
		}

		private List<T> Read(string pSQL, T pData)
		{
			var list = new List<T>();
			using (DbDataReader reader = Command(pSQL, pData).ExecuteReader())
			{
				while (reader.Read())
				{
					T item = new T();
					for (int i = 0; i < reader.FieldCount; i++)
					{
						// A column is matched to a property by its exact name. A column with no
						// such property, or a DB NULL, is skipped, so that property keeps its
						// default value.
						var property = typeof(T).GetProperty(reader.GetName(i));
						if (property != null && !reader.IsDBNull(i))
						{
							// Nullable types are unwrapped because Convert.ChangeType can't target
							// Nullable<T>. For example, a long 2024 from the reader becomes 2024
							// for an int? property.
							property.SetValue(item, Convert.ChangeType(reader.GetValue(i), Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType));
						}
					}
					list.Add(item);
				}
			}
			return list;
		}

		private DbCommand Command(string pSQL, T pData)
		{
			// The connection stays open between calls until Dispose, which is why the repository's
			// calls share one connection.
			if (_connection.State != ConnectionState.Open)
			{
				_connection.Open();
			}
			DbCommand command = _connection.CreateCommand();
			command.CommandText = pSQL;
			// Every property is bound whether or not the SQL uses it. A null pData gives a command
			// with no parameters.
			if (pData != null)
			{
				foreach (var property in typeof(T).GetProperties())
				{
					DbParameter parameter = command.CreateParameter();
					parameter.ParameterName = "@" + property.Name;
					// A null property value is sent as DBNull.Value, ADO.NET's form of SQL NULL.
					parameter.Value = property.GetValue(pData) ?? DBNull.Value;
					command.Parameters.Add(parameter);
				}
			}
			return command;
		}

		public void Dispose()
		{
			_connection.Dispose();
		}
	}
}
