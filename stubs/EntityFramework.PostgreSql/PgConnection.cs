// Stand-in for the SQL Server EF6 provider (System.Data.SqlClient + EntityFramework.SqlServer), run on PostgreSQL:
// the ADO.NET factory, connection and transaction that Entity Framework 6 and the raw SQL of the data part use,
// each wrapping Npgsql's own. The connection settings come from the connection string
// (Host=...;Port=...;Database=...;Username=...;Password=...).
using System.Data;
using System.Data.Common;
using System.Data.Entity.Infrastructure;
using Npgsql;

namespace EntityFramework.PostgreSql
{
    /// <summary>The factory registered under the invariant name <see cref="InvariantName"/>.</summary>
    public sealed class PgProviderFactory : DbProviderFactory
    {
        public const string InvariantName = "EntityFramework.PostgreSql";
        public static readonly PgProviderFactory Instance = new PgProviderFactory();

        public override DbConnection CreateConnection() => new PgConnection();
        public override DbCommand CreateCommand() => new PgCommand();
        public override DbParameter CreateParameter() => new NpgsqlParameter();
        /// <summary>
        /// CreateDataAdapter and CreateCommandBuilder are not overridden, so they give null from
        /// the DbProviderFactory base, unlike SqlClientFactory, which returns a SqlDataAdapter and
        /// a SqlCommandBuilder.
        /// </summary>
        public override DbConnectionStringBuilder CreateConnectionStringBuilder() => new NpgsqlConnectionStringBuilder();
    }

    /// <summary>Lets a DbContext built from a bare connection string (no name=) connect to PostgreSQL.</summary>
    public sealed class PgConnectionFactory : IDbConnectionFactory
    {
        /// <summary>
        /// The argument is always taken as a connection string, where EF's SqlConnectionFactory
        /// treats a value with no '=' as a database name on its base connection string.
        /// </summary>
        public DbConnection CreateConnection(string nameOrConnectionString) => new PgConnection(nameOrConnectionString);
    }

    public sealed class PgConnection : DbConnection
    {
        internal readonly NpgsqlConnection Inner = new NpgsqlConnection();

        public PgConnection() { Inner.StateChange += (s, e) => OnStateChange(e); }
        public PgConnection(string connectionString) : this() { ConnectionString = connectionString; }

        public override string ConnectionString { get => Inner.ConnectionString; set => Inner.ConnectionString = value; }
        public override int ConnectionTimeout => Inner.ConnectionTimeout;
        public override string Database => Inner.Database;
        public override string DataSource => Inner.DataSource;
        public override string ServerVersion => Inner.ServerVersion;
        public override ConnectionState State => Inner.State;
        protected override DbProviderFactory DbProviderFactory => PgProviderFactory.Instance;

        public override void Open() => Inner.Open();
        public override void Close() => Inner.Close();
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
            => new PgTransaction(this, Inner.BeginTransaction(isolationLevel == IsolationLevel.Unspecified ? IsolationLevel.ReadCommitted : isolationLevel));
        protected override DbCommand CreateDbCommand() => new PgCommand { Connection = this };

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }

    public sealed class PgTransaction : DbTransaction
    {
        readonly PgConnection _connection;
        internal readonly NpgsqlTransaction Inner;

        internal PgTransaction(PgConnection connection, NpgsqlTransaction inner) { _connection = connection; Inner = inner; }

        protected override DbConnection DbConnection => Inner.IsCompleted ? null : _connection;
        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();

        protected override void Dispose(bool disposing)
        {
            if (disposing) Inner.Dispose();
            base.Dispose(disposing);
        }
    }
}
