/*
 * Gives each caller its own database file, built by running schema.sql from the test output
 * folder, and runs single SQL commands with positional parameters.
 */
using System;
using System.Data.Common;
using System.IO;

namespace norreVel.Tests
{
    /// <summary>A new stand-in database made from schema.sql, and plain SQL run on it.</summary>
    public static class Db
    {
        public const string Provider = "StandIn.SqlClient";

        public static string Create()
        {
            // A GUID file name gives each Create a separate database. Nothing here deletes the
            // file.
            string connectionString = "Data Source=" + Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
            Execute(connectionString, File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "schema.sql")));
            return connectionString;
        }

        public static object Execute(string connectionString, string sql, params object[] values)
        {
            using (DbConnection connection = DbProviderFactories.GetFactory(Provider).CreateConnection())
            {
                connection.ConnectionString = connectionString;
                connection.Open();
                DbCommand command = connection.CreateCommand();
                command.CommandText = sql;
                // Values bind in order as @p0, @p1 and so on, so the SQL must use those names.
                for (int i = 0; i < values.Length; i++)
                {
                    DbParameter parameter = command.CreateParameter();
                    parameter.ParameterName = "@p" + i;
                    parameter.Value = values[i];
                    command.Parameters.Add(parameter);
                }
                // Returns the first column of the first row. The connection is disposed on return.
                return command.ExecuteScalar();
            }
        }
    }
}
