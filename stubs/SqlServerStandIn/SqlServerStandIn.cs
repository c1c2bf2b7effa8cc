// Stand-in for SQL Server: an ADO.NET provider that hands the page's SQL Server SQL to PostgreSQL through
// Npgsql, rewriting only what PostgreSQL can't parse (TOP n, varchar(n) as CONVERT's first argument).
// What PostgreSQL can be taught in SQL (getdate(), convert(), + on text) is in SqlServerStandIn.sql.
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using Npgsql;

namespace SqlServerStandIn
{
    public class StandInFactory : DbProviderFactory
    {
        public static readonly StandInFactory Instance = new StandInFactory();

        public override DbConnection CreateConnection() => new StandInConnection();
    }

    public class StandInConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => Inner.BeginTransaction(isolationLevel);
        protected override DbCommand CreateDbCommand() => new StandInCommand { Connection = this };
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public class StandInCommand : DbCommand
    {
        readonly NpgsqlCommand inner = new NpgsqlCommand();

        public override string CommandText { get; set; }
        public override int CommandTimeout { get => inner.CommandTimeout; set => inner.CommandTimeout = value; }
        /// <summary>
        /// CommandType is kept but never passed to the Npgsql command, so a stored-procedure call
        /// runs as plain SQL text, unlike SqlClient's SqlCommand.
        /// </summary>
        public override CommandType CommandType { get; set; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbParameterCollection DbParameterCollection => inner.Parameters;
        /// <summary>
        /// A transaction set here is not handed to the Npgsql command, unlike SqlCommand, which
        /// runs inside its Transaction.
        /// </summary>
        protected override DbTransaction DbTransaction { get; set; }
        public override void Cancel() => inner.Cancel();
        /// <summary>
        /// Prepare does nothing here, whereas SqlClient's SqlCommand prepares the statement on the
        /// server.
        /// </summary>
        public override void Prepare() { }
        protected override DbParameter CreateDbParameter() => inner.CreateParameter();
        public override int ExecuteNonQuery() => Ready().ExecuteNonQuery();
        public override object ExecuteScalar() => Ready().ExecuteScalar();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Ready().ExecuteReader(behavior);

        NpgsqlCommand Ready()
        {
            inner.Connection = ((StandInConnection)DbConnection).Inner;
            inner.CommandText = Rewrite(CommandText);
            return inner;
        }

        // convert(varchar(10), d, 103) becomes convert(10, d, 103); "select top 10 ..." becomes "select ... limit 10".
        static string Rewrite(string sql)
        {
            sql = Regex.Replace(sql, @"convert\s*\(\s*varchar\s*\(\s*(\d+)\s*\)", "convert($1", RegexOptions.IgnoreCase);
            Match top = Regex.Match(sql, @"^\s*select\s+top\s+(\d+)\s", RegexOptions.IgnoreCase);
            return top.Success ? "select " + sql.Substring(top.Length) + " limit " + top.Groups[1].Value : sql;
        }
    }
}
