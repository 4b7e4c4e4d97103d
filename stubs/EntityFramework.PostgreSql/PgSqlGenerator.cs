// Stand-in for the SQL Server EF6 provider, run on PostgreSQL: SQL generation for the command trees Entity Framework 6
// hands to a provider (queries, inserts with RETURNING of generated keys, updates, deletes). Every relational node
// becomes a sub-select with its own alias; a node's rows (nested rows of joins included) are kept as a tree of column
// names, so a property path such as Join.Extent1.Id resolves to the column that holds it. Names are quoted and folded
// to lower case, so the bare names in the data part's own T-SQL find the same tables; the schema dbo is PostgreSQL's
// default schema (public).
using System;
using System.Collections.Generic;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Linq;
using Npgsql;
using NpgsqlTypes;

namespace EntityFramework.PostgreSql
{
    sealed class PgSqlGenerator
    {
        /// <summary>A value: one SQL expression, or a row of named values.</summary>
        sealed class Val
        {
            public string Sql;
            public List<KeyValuePair<string, Val>> Fields;

            public static Val Of(string sql) => new Val { Sql = sql };
            public static Val Row(IEnumerable<KeyValuePair<string, Val>> fields) => new Val { Fields = fields.ToList() };
            public Val Field(string name) => Fields?.First(f => f.Key == name).Value ?? throw new NotSupportedException("Property " + name + " of a scalar.");
            public IEnumerable<string> Leaves() => Sql != null ? new[] { Sql } : Fields.SelectMany(f => f.Value.Leaves());
            public Val Map(Func<string, string> f) => Sql != null ? Of(f(Sql)) : Row(Fields.Select(x => Pair(x.Key, x.Value.Map(f))));
        }

        /// <summary>A relational node: a FROM item (table or sub-select) and the shape of its rows by column name.</summary>
        sealed class Rel
        {
            public string From, Select;
            public Val Shape;
        }

        sealed class Src
        {
            public string From, Tail = "";
            public Rel Rel;
            public Val Bound;
        }

        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
        readonly Dictionary<string, Val> _vars = new Dictionary<string, Val>();
        readonly List<NpgsqlParameter> _parameters = new List<NpgsqlParameter>();
        bool _constantsAsParameters;
        int _alias;

        static KeyValuePair<string, Val> Pair(string k, Val v) => new KeyValuePair<string, Val>(k, v);

        internal static string Q(string name) => "\"" + name.ToLowerInvariant().Replace("\"", "\"\"") + "\"";

        internal static string Table(EntitySetBase set)
        {
            var es = (EntitySet)set;
            if (!string.IsNullOrEmpty(es.DefiningQuery)) return "(" + es.DefiningQuery + ")";
            var schema = es.Schema;
            return (string.IsNullOrEmpty(schema) || schema.Equals("dbo", StringComparison.OrdinalIgnoreCase) ? "" : Q(schema) + ".") + Q(es.Table ?? es.Name);
        }

        public static string Generate(DbCommandTree tree, List<NpgsqlParameter> parameters)
        {
            var g = new PgSqlGenerator();
            string sql;
            switch (tree)
            {
                case DbQueryCommandTree q:
                    var rel = g.Relation(q.Query);
                    sql = rel.Select ?? "SELECT * FROM " + rel.From;
                    break;
                case DbInsertCommandTree i:
                    g._constantsAsParameters = true;
                    var table = g.Target(i.Target, null);
                    var sets = i.SetClauses.Cast<DbSetClause>().ToList();
                    sql = sets.Count == 0 ? $"INSERT INTO {table} DEFAULT VALUES"
                        : $"INSERT INTO {table} ({string.Join(", ", sets.Select(s => Q(((DbPropertyExpression)s.Property).Property.Name)))}) VALUES ({string.Join(", ", sets.Select(s => g.S(s.Value)))})";
                    // Generated values come back through RETURNING in the same statement, where
                    // SqlServer's generator follows the INSERT with a SELECT on scope_identity()
                    // or uses an OUTPUT clause.
                    sql += g.Returning(i.Returning);
                    break;
                case DbUpdateCommandTree u:
                    g._constantsAsParameters = true;
                    var target = g.Target(u.Target, "t");
                    var assignments = u.SetClauses.Cast<DbSetClause>().Select(s => $"{Q(((DbPropertyExpression)s.Property).Property.Name)} = {g.S(s.Value)}").ToList();
                    // With no set clauses the key is assigned to itself, so the statement still
                    // matches the row and can return values, where SqlServer's generator assigns a
                    // dummy variable instead.
                    if (assignments.Count == 0)
                    {
                        var key = Q(((DbScanExpression)u.Target.Expression).Target.ElementType.KeyMembers[0].Name);
                        assignments.Add($"{key} = {key}");
                    }
                    sql = $"UPDATE {target} AS t SET {string.Join(", ", assignments)} WHERE {g.S(u.Predicate)}{g.Returning(u.Returning)}";
                    break;
                case DbDeleteCommandTree d:
                    g._constantsAsParameters = true;
                    sql = $"DELETE FROM {g.Target(d.Target, "t")} AS t WHERE {g.S(d.Predicate)}";
                    break;
                default:
                    throw new NotSupportedException("The PostgreSQL stand-in provider does not run " + tree.GetType().Name + ".");
            }
            if (tree is DbQueryCommandTree)
                foreach (var p in tree.Parameters)
                    parameters.Add(new NpgsqlParameter(p.Key, NpgsqlType(p.Value)));
            parameters.AddRange(g._parameters);
            return sql;
        }

        string Target(DbExpressionBinding target, string alias)
        {
            var set = ((DbScanExpression)target.Expression).Target;
            _vars[target.VariableName] = Val.Row(set.ElementType.Members.OfType<EdmProperty>().Select(p => Pair(p.Name, Val.Of((alias == null ? "" : alias + ".") + Q(p.Name)))));
            return Table(set);
        }

        /// <summary>EF reads the returned values by member name, so they keep the model's spelling.</summary>
        string Returning(DbExpression returning)
            => returning == null ? "" : " RETURNING " + string.Join(", ", V(returning).Fields.Select(f => $"{f.Value.Sql} AS \"{f.Key}\""));

        // ---- relational nodes ----

        static Rel Sub(string select, Val shape) => new Rel { From = "(" + select + ")", Select = select, Shape = shape };

        Src Bind(DbExpression e, string variable)
        {
            var rel = Relation(e);
            var alias = "t" + ++_alias;
            var bound = rel.Shape.Map(c => alias + "." + c);
            if (variable != null) _vars[variable] = bound;
            return new Src { From = rel.From + " AS " + alias, Rel = rel, Bound = bound };
        }

        /// <summary>The input of a projection: a sort, skip or limit under it joins the same SELECT.</summary>
        Src Source(DbExpression e, string variable)
        {
            DbExpression limit = null;
            if (e is DbLimitExpression l) { limit = l.Limit; e = l.Argument; }
            Src src;
            if (e is DbSortExpression s) { src = Bind(s.Input.Expression, s.Input.VariableName); src.Tail = OrderBy(s.SortOrder); }
            else if (e is DbSkipExpression k) { src = Bind(k.Input.Expression, k.Input.VariableName); src.Tail = OrderBy(k.SortOrder) + " OFFSET " + S(k.Count); }
            else src = Bind(e, null);
            if (variable != null) _vars[variable] = src.Bound;
            if (limit != null) src.Tail += " LIMIT " + S(limit);
            return src;
        }

        string OrderBy(IEnumerable<DbSortClause> keys)
        {
            // NULLS FIRST/LAST keeps SQL Server's order of NULLs.
            var list = keys.Where(k => !(k.Expression is DbConstantExpression)).Select(k => S(k.Expression) + (k.Ascending ? " NULLS FIRST" : " DESC NULLS LAST")).ToList();
            return list.Count == 0 ? "" : " ORDER BY " + string.Join(", ", list);
        }

        /// <summary>A SELECT list for a value, each leaf under a name unique in that list; returns the shape by those names.</summary>
        static string Columns(Val value, out Val shape)
        {
            var used = new HashSet<string>();
            var list = new List<string>();
            Val Walk(Val v, string name)
            {
                if (v.Sql == null) return Val.Row(v.Fields.Select(f => Pair(f.Key, Walk(f.Value, f.Key))));
                var column = Q(name);
                for (var n = 1; !used.Add(column); n++) column = Q(name + n);
                list.Add(v.Sql + " AS " + column);
                return Val.Of(column);
            }
            shape = Walk(value, "c");
            return string.Join(", ", list);
        }

        Rel Relation(DbExpression e)
        {
            Src src;
            Val shape;
            string columns;
            switch (e)
            {
                case DbScanExpression scan:
                    return new Rel { From = Table(scan.Target), Shape = Val.Row(scan.Target.ElementType.Members.OfType<EdmProperty>().Select(p => Pair(p.Name, Val.Of(Q(p.Name))))) };
                case DbFilterExpression f:
                    src = Bind(f.Input.Expression, f.Input.VariableName);
                    return Sub($"SELECT * FROM {src.From} WHERE {S(f.Predicate)}", src.Rel.Shape);
                case DbProjectExpression p:
                    src = Source(p.Input.Expression, p.Input.VariableName);
                    columns = Columns(V(p.Projection), out shape);
                    return Sub($"SELECT {columns} FROM {src.From}{src.Tail}", shape);
                case DbSortExpression _:
                case DbSkipExpression _:
                case DbLimitExpression _:
                    src = Source(e, null);
                    return Sub($"SELECT * FROM {src.From}{src.Tail}", src.Rel.Shape);
                case DbDistinctExpression d:
                    src = Bind(d.Argument, null);
                    return Sub($"SELECT DISTINCT * FROM {src.From}", src.Rel.Shape);
                case DbJoinExpression j:
                    var left = Bind(j.Left.Expression, j.Left.VariableName);
                    var right = Bind(j.Right.Expression, j.Right.VariableName);
                    var kind = j.ExpressionKind == DbExpressionKind.InnerJoin ? "INNER JOIN" : j.ExpressionKind == DbExpressionKind.LeftOuterJoin ? "LEFT OUTER JOIN" : "FULL OUTER JOIN";
                    return Joined($"{left.From} {kind} {right.From} ON {S(j.JoinCondition)}", new[] { Pair(j.Left.VariableName, left.Bound), Pair(j.Right.VariableName, right.Bound) });
                case DbCrossJoinExpression c:
                    var inputs = c.Inputs.Select(i => new KeyValuePair<string, Src>(i.VariableName, Bind(i.Expression, i.VariableName))).ToList();
                    return Joined(string.Join(" CROSS JOIN ", inputs.Select(i => i.Value.From)), inputs.Select(i => Pair(i.Key, i.Value.Bound)));
                case DbApplyExpression a:
                    var input = Bind(a.Input.Expression, a.Input.VariableName);
                    var apply = Bind(a.Apply.Expression, a.Apply.VariableName);
                    var lateral = apply.Rel.Select == null ? $"(SELECT * FROM {apply.From.Substring(0, apply.From.LastIndexOf(" AS ", StringComparison.Ordinal))}){apply.From.Substring(apply.From.LastIndexOf(" AS ", StringComparison.Ordinal))}" : apply.From;
                    return Joined(a.ExpressionKind == DbExpressionKind.CrossApply ? $"{input.From} CROSS JOIN LATERAL {lateral}" : $"{input.From} LEFT JOIN LATERAL {lateral} ON TRUE",
                        new[] { Pair(a.Input.VariableName, input.Bound), Pair(a.Apply.VariableName, apply.Bound) });
                case DbGroupByExpression g:
                    src = Bind(g.Input.Expression, g.Input.VariableName);
                    _vars[g.Input.GroupVariableName] = src.Bound;
                    var names = ((RowType)((CollectionType)g.ResultType.EdmType).TypeUsage.EdmType).Properties.Select(x => x.Name).ToList();
                    var items = new List<KeyValuePair<string, Val>>();
                    var groupBy = new List<string>();
                    foreach (var key in g.Keys)
                    {
                        var sql = S(key);
                        items.Add(Pair(names[items.Count], Val.Of(sql)));
                        // A bare constant in GROUP BY would be read as a column number.
                        groupBy.Add(key is DbConstantExpression ? $"CAST({sql} AS {Type(key.ResultType)})" : sql);
                    }
                    foreach (var aggregate in g.Aggregates)
                        items.Add(Pair(names[items.Count], Val.Of(Aggregate((DbFunctionAggregate)aggregate))));
                    columns = Columns(Val.Row(items), out shape);
                    return Sub($"SELECT {columns} FROM {src.From}" + (groupBy.Count > 0 ? " GROUP BY " + string.Join(", ", groupBy) : ""), shape);
                case DbBinaryExpression b when e is DbUnionAllExpression || e is DbIntersectExpression || e is DbExceptExpression:
                    var l = Bind(b.Left, null);
                    var r = Bind(b.Right, null);
                    columns = Columns(l.Bound, out shape);
                    var op = e is DbUnionAllExpression ? "UNION ALL" : e is DbIntersectExpression ? "INTERSECT" : "EXCEPT";
                    return Sub($"SELECT {columns} FROM {l.From} {op} SELECT {string.Join(", ", r.Bound.Leaves())} FROM {r.From}", shape);
                case DbNewInstanceExpression n when n.Arguments.Count > 0:
                    // A literal collection such as the single row {1} under Any().
                    shape = null;
                    var rows = n.Arguments.Select(a => "SELECT " + Columns(V(a), out shape)).ToList();
                    return Sub(string.Join(" UNION ALL ", rows), shape);
                default:
                    throw new NotSupportedException("The PostgreSQL stand-in provider does not translate " + e.ExpressionKind + ".");
            }
        }

        Rel Joined(string from, IEnumerable<KeyValuePair<string, Val>> row)
        {
            var columns = Columns(Val.Row(row), out var shape);
            return Sub($"SELECT {columns} FROM {from}", shape);
        }

        string Aggregate(DbFunctionAggregate a)
        {
            var arg = (a.Distinct ? "DISTINCT " : "") + string.Join(", ", a.Arguments.Select(S));
            switch (a.Function.Name)
            {
                // PostgreSQL's COUNT yields int8, so Count is cast to int4 to give the Int32 that
                // SQL Server's COUNT gives; BigCount stays int8, like COUNT_BIG.
                case "Count": return $"CAST(COUNT({arg}) AS int4)";
                case "BigCount": return $"COUNT({arg})";
                case "Min": case "Max": return $"{a.Function.Name.ToUpperInvariant()}({arg})";
                // When the result type is an integer, the cast rounds PostgreSQL's numeric AVG,
                // where SQL Server's integer AVG truncates: the values 1 and 2 average to 2 here
                // and to 1 there.
                case "Sum": case "Avg": return $"CAST({a.Function.Name.ToUpperInvariant()}({arg}) AS {Type(a.ResultType)})";
                case "StDev": return $"CAST(stddev_samp({arg}) AS float8)";
                case "StDevP": return $"CAST(stddev_pop({arg}) AS float8)";
                case "Var": return $"CAST(var_samp({arg}) AS float8)";
                case "VarP": return $"CAST(var_pop({arg}) AS float8)";
                default: throw new NotSupportedException("Aggregate " + a.Function.Name);
            }
        }

        // ---- scalar values ----

        Val V(DbExpression e)
        {
            switch (e)
            {
                case DbVariableReferenceExpression v: return _vars[v.VariableName];
                case DbPropertyExpression p: return V(p.Instance).Field(p.Property.Name);
                case DbNewInstanceExpression n when !(n.ResultType.EdmType is CollectionType):
                    var members = ((StructuralType)n.ResultType.EdmType).Members.OfType<EdmProperty>().ToList();
                    return Val.Row(members.Select((m, i) => Pair(m.Name, V(n.Arguments[i]))));
                default: return Val.Of(S(e));
            }
        }

        string S(DbExpression e)
        {
            switch (e)
            {
                case DbVariableReferenceExpression _:
                case DbPropertyExpression _:
                    return V(e).Sql ?? throw new NotSupportedException("A row where a single value is expected.");
                case DbConstantExpression c: return _constantsAsParameters ? Parameter(c) : Literal(c.Value);
                case DbNullExpression _: return $"CAST(NULL AS {Type(e.ResultType)})";
                case DbParameterReferenceExpression p: return "@" + p.ParameterName;
                case DbComparisonExpression c:
                    var op = c.ExpressionKind == DbExpressionKind.Equals ? "=" : c.ExpressionKind == DbExpressionKind.NotEquals ? "<>"
                        : c.ExpressionKind == DbExpressionKind.LessThan ? "<" : c.ExpressionKind == DbExpressionKind.LessThanOrEquals ? "<="
                        : c.ExpressionKind == DbExpressionKind.GreaterThan ? ">" : ">=";
                    return $"({S(c.Left)} {op} {S(c.Right)})";
                case DbAndExpression a: return $"({S(a.Left)} AND {S(a.Right)})";
                case DbOrExpression o: return $"({S(o.Left)} OR {S(o.Right)})";
                case DbNotExpression n: return $"(NOT {S(n.Argument)})";
                case DbIsNullExpression n: return $"({V(n.Argument).Leaves().First()} IS NULL)";
                case DbArithmeticExpression a:
                    if (a.ExpressionKind == DbExpressionKind.UnaryMinus) return $"(-{S(a.Arguments[0])})";
                    var sign = a.ExpressionKind == DbExpressionKind.Plus ? "+" : a.ExpressionKind == DbExpressionKind.Minus ? "-"
                        : a.ExpressionKind == DbExpressionKind.Multiply ? "*" : a.ExpressionKind == DbExpressionKind.Divide ? "/" : "%";
                    return $"({S(a.Arguments[0])} {sign} {S(a.Arguments[1])})";
                case DbCaseExpression c:
                    return "CASE" + string.Concat(c.When.Select((w, i) => $" WHEN {S(w)} THEN {S(c.Then[i])}")) + $" ELSE {S(c.Else)} END";
                case DbCastExpression c: return $"CAST({S(c.Argument)} AS {Type(c.ResultType)})";
                // PostgreSQL's LIKE takes backslash as an escape unless told otherwise, so ESCAPE
                // '' turns that off to match SQL Server's LIKE, which has no default escape.
                case DbLikeExpression l:
                    return $"({S(l.Argument)} LIKE {S(l.Pattern)} ESCAPE {(l.Escape is DbNullExpression ? "''" : S(l.Escape))})";
                case DbInExpression i:
                    return i.List.Count == 0 ? "FALSE" : $"({S(i.Item)} IN ({string.Join(", ", i.List.Select(S))}))";
                case DbFunctionExpression f: return Function(f);
                case DbElementExpression el:
                    var src = Bind(el.Argument, null);
                    return $"(SELECT {src.Bound.Leaves().Single()} FROM {src.From})";
                case DbIsEmptyExpression ie: return $"(NOT EXISTS (SELECT 1 FROM {Bind(ie.Argument, null).From}))";
                // Other scalar node kinds throw NotSupportedException; SqlServer's generator also
                // translates some that this switch lacks, such as DbQuantifierExpression.
                default: throw new NotSupportedException("The PostgreSQL stand-in provider does not translate " + e.ExpressionKind + ".");
            }
        }

        string Function(DbFunctionExpression f)
        {
            var a = f.Arguments.Select(S).ToList();
            var name = f.Function.Name;
            if (f.Function.NamespaceName != "Edm")
                return $"{name}({string.Join(", ", a)})";
            switch (name)
            {
                case "Concat": return $"({a[0]} || {a[1]})";
                case "Contains": return $"(strpos({a[0]}, {a[1]}) > 0)";
                case "StartsWith": return $"starts_with({a[0]}, {a[1]})";
                case "EndsWith": return $"(right({a[0]}, length({a[1]})) = {a[1]})";
                case "IndexOf": return $"strpos({a[1]}, {a[0]})";
                // length() counts trailing spaces of text and varchar, where SqlServer's generator
                // uses LEN, which ignores them: 'ab ' gives 3 here and 2 there.
                case "Length": return $"length({a[0]})";
                case "Substring": return $"substr({a[0]}, {a[1]}, {a[2]})";
                case "ToLower": return $"lower({a[0]})";
                case "ToUpper": return $"upper({a[0]})";
                case "Trim": return $"btrim({a[0]})";
                case "LTrim": case "RTrim": case "Left": case "Right": case "Replace": case "Reverse": case "Abs": case "Floor": case "Power":
                    return $"{name.ToLowerInvariant()}({string.Join(", ", a)})";
                case "Ceiling": return $"ceiling({a[0]})";
                // With one argument nothing is cast, so a float8 input meets PostgreSQL's float
                // rounding, where ties commonly go to even (2.5 gives 2), while SQL Server's ROUND
                // gives 3; a numeric input, as in the two-argument form, rounds ties away from
                // zero.
                case "Round": case "Truncate":
                    var fn = name == "Round" ? "round" : "trunc";
                    return a.Count == 1 ? $"{fn}({a[0]})" : $"CAST({fn}(CAST({a[0]} AS numeric), {a[1]}) AS {Type(f.ResultType)})";
                case "Like": return $"({a[0]} LIKE {a[1]} ESCAPE {(a.Count > 2 ? a[2] : "''")})";
                case "Year": case "Month": case "Day": case "Hour": case "Minute":
                    return $"CAST(date_part('{name.ToLowerInvariant()}', {a[0]}) AS int4)";
                case "Second": return $"CAST(floor(date_part('second', {a[0]})) AS int4)";
                case "Millisecond": return $"(CAST(floor(date_part('milliseconds', {a[0]})) AS int4) % 1000)";
                case "DayOfYear": return $"CAST(date_part('doy', {a[0]}) AS int4)";
                // A timestamptz is cut at midnight in the session's time zone, since it keeps no
                // offset of its own, while SQL Server cuts a datetimeoffset at midnight of the
                // value's own offset.
                case "TruncateTime":
                    return IsKind(f.Arguments[0], PrimitiveTypeKind.DateTimeOffset) ? $"date_trunc('day', {a[0]})" : $"date_trunc('day', CAST({a[0]} AS timestamp))";
                // LOCALTIMESTAMP and now() give the start time of the current transaction, so they
                // stay the same throughout it, where SQL Server's clock functions read the time
                // when the statement runs.
                case "CurrentDateTime": return "LOCALTIMESTAMP";
                case "CurrentUtcDateTime": return "(now() AT TIME ZONE 'UTC')";
                case "CurrentDateTimeOffset": return "now()";
                case "CreateDateTime": return $"make_timestamp({string.Join(", ", a)})";
                case "AddYears": case "AddMonths": case "AddDays": case "AddHours": case "AddMinutes": case "AddSeconds": case "AddMilliseconds":
                    var unit = name.Substring(3, name.Length - 4).ToLowerInvariant();
                    return $"({a[0]} + {a[1]} * INTERVAL '1 {unit}')";
                case "DiffDays": return $"(CAST({a[1]} AS date) - CAST({a[0]} AS date))";
                case "DiffYears": return $"CAST(date_part('year', {a[1]}) - date_part('year', {a[0]}) AS int4)";
                case "DiffMonths":
                    return $"CAST((date_part('year', {a[1]}) - date_part('year', {a[0]})) * 12 + date_part('month', {a[1]}) - date_part('month', {a[0]}) AS int4)";
                case "DiffHours": case "DiffMinutes": case "DiffSeconds": case "DiffMilliseconds":
                    var part = name == "DiffHours" ? "hour" : name == "DiffMinutes" ? "minute" : name == "DiffSeconds" ? "second" : "milliseconds";
                    var seconds = name == "DiffHours" ? "3600" : name == "DiffMinutes" ? "60" : name == "DiffSeconds" ? "1" : "0.001";
                    return $"CAST(round(date_part('epoch', date_trunc('{part}', {a[1]}) - date_trunc('{part}', {a[0]})) / {seconds}) AS int4)";
                case "NewGuid": return "gen_random_uuid()";
                case "BitwiseAnd": return $"({a[0]} & {a[1]})";
                case "BitwiseOr": return $"({a[0]} | {a[1]})";
                // PostgreSQL writes XOR as '#', its '^' being power; SQL Server uses '^'.
                case "BitwiseXor": return $"({a[0]} # {a[1]})";
                case "BitwiseNot": return $"(~{a[0]})";
                // Canonical functions not listed, such as AddMicroseconds, DiffMicroseconds,
                // CreateTime or CreateDateTimeOffset, throw here, where SqlServer's generator
                // translates them.
                default: throw new NotSupportedException("The PostgreSQL stand-in provider does not translate the function " + name + ".");
            }
        }

        static bool IsKind(DbExpression e, PrimitiveTypeKind kind) => e.ResultType.EdmType is PrimitiveType p && p.PrimitiveTypeKind == kind;

        string Parameter(DbConstantExpression c)
        {
            var p = new NpgsqlParameter("p" + _parameters.Count, NpgsqlType(c.ResultType)) { Value = c.Value is byte b ? (short)b : c.Value is sbyte sb ? (short)sb : c.Value };
            _parameters.Add(p);
            return "@" + p.ParameterName;
        }

        static string Literal(object value)
        {
            switch (value)
            {
                case bool b: return b ? "TRUE" : "FALSE";
                case string s: return "'" + s.Replace("'", "''") + "'";
                case int i: return i.ToString(Inv);
                case long l: return $"CAST({l.ToString(Inv)} AS int8)";
                case short s: return $"CAST({s.ToString(Inv)} AS int2)";
                case byte b: return $"CAST({b.ToString(Inv)} AS int2)";
                case sbyte sb: return $"CAST({sb.ToString(Inv)} AS int2)";
                case decimal d: return $"CAST({d.ToString(Inv)} AS numeric)";
                case double d: return $"CAST('{d.ToString("R", Inv)}' AS float8)";
                case float f: return $"CAST('{f.ToString("R", Inv)}' AS float4)";
                // Six fractional digits are written, the precision of PostgreSQL's timestamp, so
                // anything below a microsecond is cut off, where SQL Server's datetime2 keeps
                // seven.
                case DateTime dt: return $"CAST('{dt.ToString("yyyy-MM-dd HH:mm:ss.ffffff", Inv)}' AS timestamp)";
                // PostgreSQL's timestamptz keeps the instant but not the offset written here,
                // unlike SQL Server's datetimeoffset.
                case DateTimeOffset dto: return $"CAST('{dto.ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", Inv)}' AS timestamptz)";
                case TimeSpan ts: return $"CAST('{ts.ToString("hh\\:mm\\:ss\\.ffffff", Inv)}' AS time)";
                case Guid g: return $"CAST('{g}' AS uuid)";
                case byte[] bytes: return $"decode('{BitConverter.ToString(bytes).Replace("-", "")}', 'hex')";
                default: throw new NotSupportedException("A constant of type " + value?.GetType());
            }
        }

        /// <summary>The PostgreSQL type of a value, for casts.</summary>
        static string Type(TypeUsage type)
        {
            var p = (PrimitiveType)type.EdmType;
            if (p.NamespaceName == PgProviderManifest.Namespace) return TSqlRewriter.PgType(p.Name == "xml" ? "text" : p.Name);
            switch (p.PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return "bool";
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return "int2";
                case PrimitiveTypeKind.Int32: return "int4";
                case PrimitiveTypeKind.Int64: return "int8";
                case PrimitiveTypeKind.Single: return "float4";
                case PrimitiveTypeKind.Double: return "float8";
                case PrimitiveTypeKind.Decimal: return "numeric";
                case PrimitiveTypeKind.Binary: return "bytea";
                case PrimitiveTypeKind.DateTime: return "timestamp";
                case PrimitiveTypeKind.Time: return "time";
                case PrimitiveTypeKind.DateTimeOffset: return "timestamptz";
                case PrimitiveTypeKind.Guid: return "uuid";
                default: return "text";
            }
        }

        internal static NpgsqlDbType NpgsqlType(TypeUsage type)
        {
            switch (((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                case PrimitiveTypeKind.Boolean: return NpgsqlDbType.Boolean;
                case PrimitiveTypeKind.Byte: case PrimitiveTypeKind.SByte: case PrimitiveTypeKind.Int16: return NpgsqlDbType.Smallint;
                case PrimitiveTypeKind.Int32: return NpgsqlDbType.Integer;
                case PrimitiveTypeKind.Int64: return NpgsqlDbType.Bigint;
                case PrimitiveTypeKind.Single: return NpgsqlDbType.Real;
                case PrimitiveTypeKind.Double: return NpgsqlDbType.Double;
                case PrimitiveTypeKind.Decimal: return NpgsqlDbType.Numeric;
                case PrimitiveTypeKind.Binary: return NpgsqlDbType.Bytea;
                case PrimitiveTypeKind.DateTime: return NpgsqlDbType.Timestamp;
                case PrimitiveTypeKind.Time: return NpgsqlDbType.Time;
                case PrimitiveTypeKind.DateTimeOffset: return NpgsqlDbType.TimestampTz;
                case PrimitiveTypeKind.Guid: return NpgsqlDbType.Uuid;
                default: return NpgsqlDbType.Text;
            }
        }
    }
}
