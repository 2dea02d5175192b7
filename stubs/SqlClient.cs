// Stand-in for SQL Server's ADO.NET provider, which can't be had here: the few members the project
// calls, handing on to SQLite (Mono.Data.Sqlite) on the file that "Data Source" names, with the
// T-SQL forms of the project's SQL that SQLite lacks rewritten.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;

namespace System.Data.SqlClient
{
    public sealed class SqlClientFactory : DbProviderFactory
    {
        public static readonly SqlClientFactory Instance = new SqlClientFactory();

        /// <summary>
        /// Only CreateConnection is overridden, so CreateCommand, CreateParameter and the other
        /// factory methods return the base DbProviderFactory's null. The public SqlClientFactory
        /// returns SqlClient objects.
        /// </summary>
        public override DbConnection CreateConnection() => new SqlConnection();
    }

    public sealed class SqlConnection : DbConnection
    {
        private static readonly DbProviderFactory Sqlite = DbProviderFactories.GetFactory("Mono.Data.Sqlite");
        internal readonly DbConnection Inner = Sqlite.CreateConnection();
        private string _connectionString;

        public SqlConnection() { }

        public SqlConnection(string connectionString) { ConnectionString = connectionString; }

        public override string ConnectionString
        {
            get => _connectionString;
            set
            {
                _connectionString = value;
                // Only the Data Source key is passed to SQLite, and every other key is ignored.
                // The public SqlConnection uses all of its keys.
                Inner.ConnectionString = "Data Source=" + new DbConnectionStringBuilder { ConnectionString = value }["Data Source"];
            }
        }

        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        private Transactions.Transaction _transaction;

        public override void Open()
        {
            Inner.Open();
            _transaction = Transactions.Transaction.Current;
        }

        /// <summary>As with SQL Server, a connection closed inside a transaction scope stays in its transaction until that ends.</summary>
        public override void Close()
        {
            if (_transaction?.TransactionInformation.Status == Transactions.TransactionStatus.Active)
                _transaction.TransactionCompleted += (sender, e) => Inner.Close();
            else
                Inner.Close();
            _transaction = null;
        }
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new SqlCommand(null, this);

        protected override void Dispose(bool disposing)
        {
            if (disposing) Close();
            base.Dispose(disposing);
        }
    }

    public sealed class SqlCommand : DbCommand
    {
        private readonly DbCommand _inner;
        private SqlConnection _connection;

        public SqlCommand(string cmdText, SqlConnection connection)
        {
            _inner = connection.Inner.CreateCommand();
            _connection = connection;
            CommandText = cmdText;
        }

        public override string CommandText
        {
            get => _inner.CommandText;
            // The text is rewritten before it is stored, so reading CommandText back gives the
            // SQLite form. The public SqlCommand keeps the text as set.
            set => _inner.CommandText = value == null ? null : ToSqlite(value);
        }

        /// <summary>Rewrites the T-SQL forms that the project's SQL uses into SQLite's.</summary>
        private static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\bTOP\s+100\s+PERCENT\b", "", RegexOptions.IgnoreCase).Replace("[dbo].", "");
            sql = Regex.Replace(sql, @"\bDELETE\s+(\w+)\s+FROM\s+(\w+)\s+\1\b", "DELETE FROM $2 AS $1", RegexOptions.IgnoreCase);
            return Regex.Replace(sql, @"\bUPDATE\s+(\w+)\s+SET\s+([\s\S]*?)\s+FROM\s+(\w+)\s+\1\b", "UPDATE $3 AS $1 SET $2", RegexOptions.IgnoreCase);
        }

        public override int CommandTimeout { get => _inner.CommandTimeout; set => _inner.CommandTimeout = value; }
        public override CommandType CommandType { get => _inner.CommandType; set => _inner.CommandType = value; }
        public override UpdateRowSource UpdatedRowSource { get => _inner.UpdatedRowSource; set => _inner.UpdatedRowSource = value; }
        public override bool DesignTimeVisible { get => _inner.DesignTimeVisible; set => _inner.DesignTimeVisible = value; }
        protected override DbParameterCollection DbParameterCollection => _inner.Parameters;
        protected override DbTransaction DbTransaction { get => _inner.Transaction; set => _inner.Transaction = value; }

        protected override DbConnection DbConnection
        {
            get => _connection;
            set { _connection = (SqlConnection)value; _inner.Connection = _connection.Inner; }
        }

        public override void Cancel() => _inner.Cancel();
        public override void Prepare() => _inner.Prepare();
        protected override DbParameter CreateDbParameter() => _inner.CreateParameter();
        public override int ExecuteNonQuery() => _inner.ExecuteNonQuery();
        public override object ExecuteScalar() => _inner.ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => _inner.ExecuteReader(behavior);
        public new SqlDataReader ExecuteReader() => new SqlDataReader(_inner.ExecuteReader());
    }

    /// <summary>
    /// This class is not a DbDataReader and offers only the indexers, Read and Dispose. The public
    /// SqlDataReader derives from DbDataReader.
    /// </summary>
    public sealed class SqlDataReader : IDisposable
    {
        private readonly DbDataReader _inner;

        internal SqlDataReader(DbDataReader inner) { _inner = inner; }

        public object this[int i] => _inner[i];
        public object this[string name] => _inner[name];
        public bool Read() => _inner.Read();
        public void Dispose() => _inner.Dispose();
    }
}
