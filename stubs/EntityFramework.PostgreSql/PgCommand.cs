// Stand-in for the SQL Server EF6 provider, run on PostgreSQL: the command. Commands made by the SQL generator run
// as they are; any other text (raw T-SQL given to Database.SqlQuery / ExecuteSqlCommand) goes through TSqlRewriter
// first, and its SqlParameter (or other DbParameter) values are turned into Npgsql parameters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Npgsql;
using NpgsqlTypes;

namespace EntityFramework.PostgreSql
{
    public sealed class PgCommand : DbCommand
    {
        readonly PgParameterCollection _parameters = new PgParameterCollection();
        NpgsqlCommand _running;

        /// <summary>Set on commands made by the SQL generator: their text is PostgreSQL already.</summary>
        internal bool Generated;

        public override string CommandText { get; set; }
        public override int CommandTimeout { get; set; } = 30;
        public override CommandType CommandType { get; set; } = CommandType.Text;
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get; set; }
        protected override DbConnection DbConnection { get; set; }
        protected override DbTransaction DbTransaction { get; set; }
        protected override DbParameterCollection DbParameterCollection => _parameters;
        /// <summary>
        /// A parameter created through this command is an NpgsqlParameter, whereas
        /// SqlCommand.CreateParameter gives a SqlParameter; ToNpgsql then clones it with no
        /// conversion.
        /// </summary>
        protected override DbParameter CreateDbParameter() => new NpgsqlParameter();

        public override void Cancel() => _running?.Cancel();
        /// <summary>
        /// Prepare does nothing in this stub, whereas SqlCommand.Prepare prepares the command on
        /// the server before it runs.
        /// </summary>
        public override void Prepare() { }

        public override int ExecuteNonQuery()
        {
            var cmd = Build();
            var n = cmd.ExecuteNonQuery();
            CopyOutputs(cmd);
            return n;
        }

        public override object ExecuteScalar()
        {
            var cmd = Build();
            var v = cmd.ExecuteScalar();
            CopyOutputs(cmd);
            return v;
        }

        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Build().ExecuteReader(behavior);

        NpgsqlCommand Build()
        {
            var connection = (DbConnection as PgConnection ?? throw new InvalidOperationException("The command has no PostgreSQL connection.")).Inner;
            var text = CommandText;
            if (!Generated)
            {
                var rewritten = TSqlRewriter.Rewrite(text);
                text = rewritten.Sql;
                if (rewritten.Helpers.Count > 0)
                    using (var helper = new NpgsqlCommand(string.Join(";\n", rewritten.Helpers), connection))
                        helper.ExecuteNonQuery();
            }
            var cmd = new NpgsqlCommand(text, connection) { CommandTimeout = CommandTimeout, CommandType = CommandType };
            foreach (var p in _parameters.Items)
                cmd.Parameters.Add(ToNpgsql(p));
            return _running = cmd;
        }

        void CopyOutputs(NpgsqlCommand cmd)
        {
            for (var i = 0; i < _parameters.Items.Count; i++)
                if (_parameters.Items[i].Direction != ParameterDirection.Input)
                    _parameters.Items[i].Value = cmd.Parameters[i].Value;
        }

        /// <summary>Copies a parameter of any provider (SqlParameter included) into an Npgsql one.</summary>
        internal static NpgsqlParameter ToNpgsql(DbParameter p)
        {
            if (p is NpgsqlParameter own)
                return own.Clone();
            var value = p.Value;
            if (value is System.Data.SqlTypes.INullable sqlValue)
                value = sqlValue.IsNull ? null : value.GetType().GetProperty("Value")?.GetValue(value);
            switch (value)
            {
                case byte b: value = (short)b; break;
                case sbyte sb: value = (short)sb; break;
                case char c: value = c.ToString(); break;
            }
            var result = new NpgsqlParameter { ParameterName = p.ParameterName.TrimStart('@', ':'), Direction = p.Direction, Value = value ?? DBNull.Value };
            if (value == null || value == DBNull.Value)
            {
                if (p is SqlParameter sp) result.NpgsqlDbType = FromSqlDbType(sp.SqlDbType);
                else result.DbType = p.DbType;
            }
            return result;
        }

        static NpgsqlDbType FromSqlDbType(SqlDbType t)
        {
            switch (t)
            {
                case SqlDbType.BigInt: return NpgsqlDbType.Bigint;
                case SqlDbType.Int: return NpgsqlDbType.Integer;
                case SqlDbType.SmallInt: case SqlDbType.TinyInt: return NpgsqlDbType.Smallint;
                case SqlDbType.Bit: return NpgsqlDbType.Boolean;
                case SqlDbType.Decimal: case SqlDbType.Money: case SqlDbType.SmallMoney: return NpgsqlDbType.Numeric;
                case SqlDbType.Float: return NpgsqlDbType.Double;
                case SqlDbType.Real: return NpgsqlDbType.Real;
                case SqlDbType.DateTime: case SqlDbType.DateTime2: case SqlDbType.SmallDateTime: return NpgsqlDbType.Timestamp;
                case SqlDbType.Date: return NpgsqlDbType.Date;
                case SqlDbType.Time: return NpgsqlDbType.Time;
                case SqlDbType.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case SqlDbType.UniqueIdentifier: return NpgsqlDbType.Uuid;
                case SqlDbType.Binary: case SqlDbType.VarBinary: case SqlDbType.Image: case SqlDbType.Timestamp: return NpgsqlDbType.Bytea;
                default: return NpgsqlDbType.Text;
            }
        }
    }

    /// <summary>Holds parameters of any provider until the command runs.</summary>
    sealed class PgParameterCollection : DbParameterCollection
    {
        internal readonly List<DbParameter> Items = new List<DbParameter>();

        public override int Count => Items.Count;
        public override object SyncRoot => Items;
        /// <summary>
        /// A null value is cast and stored without complaint in this stub, unlike
        /// SqlParameterCollection.Add, which throws ArgumentNullException.
        /// </summary>
        public override int Add(object value) { Items.Add((DbParameter)value); return Items.Count - 1; }
        public override void AddRange(Array values) { foreach (var v in values) Add(v); }
        public override void Clear() => Items.Clear();
        public override bool Contains(object value) => Items.Contains((DbParameter)value);
        public override bool Contains(string value) => IndexOf(value) >= 0;
        public override void CopyTo(Array array, int index) => ((ICollection)Items).CopyTo(array, index);
        public override IEnumerator GetEnumerator() => Items.GetEnumerator();
        public override int IndexOf(object value) => Items.IndexOf((DbParameter)value);
        public override int IndexOf(string parameterName)
            => Items.FindIndex(p => string.Equals(p.ParameterName.TrimStart('@', ':'), parameterName.TrimStart('@', ':'), StringComparison.OrdinalIgnoreCase));
        public override void Insert(int index, object value) => Items.Insert(index, (DbParameter)value);
        public override void Remove(object value) => Items.Remove((DbParameter)value);
        public override void RemoveAt(int index) => Items.RemoveAt(index);
        public override void RemoveAt(string parameterName) => Items.RemoveAt(IndexOf(parameterName));
        protected override DbParameter GetParameter(int index) => Items[index];
        /// <summary>
        /// A name that is not in the collection gives index -1 and so an
        /// ArgumentOutOfRangeException from the list, unlike SqlParameterCollection, which throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected override DbParameter GetParameter(string parameterName) => Items[IndexOf(parameterName)];
        protected override void SetParameter(int index, DbParameter value) => Items[index] = value;
        protected override void SetParameter(string parameterName, DbParameter value) => Items[IndexOf(parameterName)] = value;
    }
}
