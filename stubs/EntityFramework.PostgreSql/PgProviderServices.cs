// Stand-in for the SQL Server EF6 provider (EntityFramework.SqlServer), run on PostgreSQL: the provider services that
// Entity Framework 6 finds under the invariant name "EntityFramework.PostgreSql" (App.config <entityFramework><providers>
// or PgDbConfiguration). Besides SQL generation it creates the database from the model (Database.Create /
// CreateIfNotExists and the default initializer): CREATE DATABASE when it is missing, then the tables with their keys,
// identity columns and foreign keys. A database that exists but holds none of the model's tables counts as missing,
// so an empty database made beforehand (createdb) gets its tables too.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Linq;
using System.Text;
using Npgsql;

namespace EntityFramework.PostgreSql
{
    public sealed class PgProviderServices : DbProviderServices
    {
        public static readonly PgProviderServices Instance = new PgProviderServices();
        static readonly Lazy<PgProviderManifest> Manifest = new Lazy<PgProviderManifest>(() => new PgProviderManifest());

        PgProviderServices() { }

        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest providerManifest, DbCommandTree commandTree)
        {
            var parameters = new List<NpgsqlParameter>();
            var sql = PgSqlGenerator.Generate(commandTree, parameters);
            return new PgCommandDefinition(sql, parameters);
        }

        /// <summary>
        /// The token is fixed and the connection is never opened, where SqlProviderServices opens
        /// it and reads the server version to choose its token.
        /// </summary>
        protected override string GetDbProviderManifestToken(DbConnection connection) => "PostgreSQL";
        protected override DbProviderManifest GetDbProviderManifest(string manifestToken) => Manifest.Value;

        /// <summary>
        /// byte and sbyte values are sent as short, PostgreSQL having no one-byte integer type,
        /// where SqlProviderServices keeps a byte as it is for tinyint.
        /// </summary>
        protected override void SetDbParameterValue(DbParameter parameter, TypeUsage parameterType, object value)
            => parameter.Value = value is byte b ? (short)b : value is sbyte sb ? (short)sb : value;

        protected override string DbCreateDatabaseScript(string providerManifestToken, StoreItemCollection storeItemCollection)
        {
            var sb = new StringBuilder();
            var sets = storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets).ToList();
            foreach (var schema in sets.OfType<EntitySet>().Select(s => s.Schema).Where(s => !string.IsNullOrEmpty(s) && !s.Equals("dbo", StringComparison.OrdinalIgnoreCase)).Distinct())
                sb.AppendLine($"CREATE SCHEMA IF NOT EXISTS {PgSqlGenerator.Q(schema)};");
            foreach (var set in sets.OfType<EntitySet>())
            {
                var columns = set.ElementType.Properties.Select(p => $"{PgSqlGenerator.Q(p.Name)} {ColumnType(p)}{(p.Nullable ? "" : " NOT NULL")}");
                sb.AppendLine($"CREATE TABLE {PgSqlGenerator.Table(set)} ({string.Join(", ", columns)}, PRIMARY KEY ({Names(set.ElementType.KeyMembers)}));");
            }
            foreach (var set in sets.OfType<AssociationSet>())
            {
                var c = set.ElementType.ReferentialConstraints.FirstOrDefault();
                if (c == null) continue;
                sb.AppendLine($"ALTER TABLE {PgSqlGenerator.Table(set.AssociationSetEnds[c.ToRole.Name].EntitySet)} ADD FOREIGN KEY ({Names(c.ToProperties)})"
                    + $" REFERENCES {PgSqlGenerator.Table(set.AssociationSetEnds[c.FromRole.Name].EntitySet)} ({Names(c.FromProperties)})"
                    + (c.FromRole.DeleteBehavior == OperationAction.Cascade ? " ON DELETE CASCADE;" : ";"));
            }
            return sb.ToString();
        }

        static string Names(IEnumerable<EdmMember> members) => string.Join(", ", members.Select(m => PgSqlGenerator.Q(m.Name)));

        static string ColumnType(EdmProperty p)
        {
            var name = p.TypeUsage.EdmType.Name;
            var kind = ((PrimitiveType)p.TypeUsage.EdmType).PrimitiveTypeKind;
            var facets = p.TypeUsage.Facets;
            if (name == "xml") name = "text";
            else if (kind == PrimitiveTypeKind.String && name != "text" && name != "ntext" && facets.TryGetValue("MaxLength", false, out var max) && !max.IsUnbounded && max.Value is int n && n < 10485760)
                name += $"({n})";
            else if (kind == PrimitiveTypeKind.Decimal && facets.TryGetValue("Precision", false, out var precision) && precision.Value is byte pr && facets.TryGetValue("Scale", false, out var scale) && scale.Value is byte sc)
                name += $"({pr},{sc})";
            var type = TSqlRewriter.PgType(name);
            if (p.StoreGeneratedPattern == StoreGeneratedPattern.Identity)
            {
                if (kind == PrimitiveTypeKind.Guid) return type + " DEFAULT gen_random_uuid()";
                if (kind == PrimitiveTypeKind.Int16 || kind == PrimitiveTypeKind.Int32 || kind == PrimitiveTypeKind.Int64) return type + " GENERATED BY DEFAULT AS IDENTITY";
            }
            return type;
        }

        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var csb = new NpgsqlConnectionStringBuilder(connection.ConnectionString);
            if (!DatabaseFound(csb)) return false;
            if (storeItemCollection == null) return true;
            var tables = storeItemCollection.GetItems<EntityContainer>().SelectMany(c => c.BaseEntitySets.OfType<EntitySet>())
                .Select(s => (s.Table ?? s.Name).ToLowerInvariant()).ToArray();
            using (var c = new NpgsqlConnection(csb.ConnectionString))
            using (var cmd = new NpgsqlCommand("SELECT count(*) FROM information_schema.tables WHERE table_name = ANY(@names) AND table_schema NOT IN ('pg_catalog', 'information_schema')", c))
            {
                cmd.Parameters.AddWithValue("names", tables);
                c.Open();
                return (long)cmd.ExecuteScalar() > 0;
            }
        }

        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var csb = new NpgsqlConnectionStringBuilder(connection.ConnectionString);
            if (!DatabaseFound(csb))
                Maintenance(csb, $"CREATE DATABASE \"{csb.Database.Replace("\"", "\"\"")}\"");
            using (var c = new NpgsqlConnection(csb.ConnectionString))
            {
                c.Open();
                using (var tx = c.BeginTransaction())
                using (var cmd = new NpgsqlCommand(DbCreateDatabaseScript(null, storeItemCollection), c, tx) { CommandTimeout = commandTimeout ?? 30 })
                {
                    cmd.ExecuteNonQuery();
                    tx.Commit();
                }
            }
        }

        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            var csb = new NpgsqlConnectionStringBuilder(connection.ConnectionString);
            NpgsqlConnection.ClearAllPools();
            Maintenance(csb, $"DROP DATABASE IF EXISTS \"{csb.Database.Replace("\"", "\"\"")}\" WITH (FORCE)");
        }

        static bool DatabaseFound(NpgsqlConnectionStringBuilder csb)
        {
            using (var c = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(csb.ConnectionString) { Pooling = false }.ConnectionString))
            {
                try { c.Open(); return true; }
                catch (PostgresException e) when (e.SqlState == "3D000") { return false; }
            }
        }

        /// <summary>Runs a statement on the server's maintenance database "postgres", as the same user.</summary>
        static void Maintenance(NpgsqlConnectionStringBuilder csb, string sql)
        {
            using (var c = new NpgsqlConnection(new NpgsqlConnectionStringBuilder(csb.ConnectionString) { Database = "postgres", Pooling = false }.ConnectionString))
            using (var cmd = new NpgsqlCommand(sql, c))
            {
                c.Open();
                cmd.ExecuteNonQuery();
            }
        }
    }

    sealed class PgCommandDefinition : DbCommandDefinition
    {
        readonly string _sql;
        readonly List<NpgsqlParameter> _parameters;

        public PgCommandDefinition(string sql, List<NpgsqlParameter> parameters) { _sql = sql; _parameters = parameters; }

        public override DbCommand CreateCommand()
        {
            var cmd = new PgCommand { CommandText = _sql, Generated = true };
            foreach (var p in _parameters) cmd.Parameters.Add(p.Clone());
            return cmd;
        }
    }

    /// <summary>Code-based registration, for App.config's &lt;entityFramework codeConfigurationType="..."&gt;.</summary>
    public sealed class PgDbConfiguration : DbConfiguration
    {
        public PgDbConfiguration()
        {
            SetProviderFactory(PgProviderFactory.InvariantName, PgProviderFactory.Instance);
            SetProviderServices(PgProviderFactory.InvariantName, PgProviderServices.Instance);
            SetDefaultConnectionFactory(new PgConnectionFactory());
        }
    }
}
