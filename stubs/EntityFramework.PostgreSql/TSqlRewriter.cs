// Stand-in for the SQL Server EF6 provider, run on PostgreSQL: turns the T-SQL forms that the data part hands to
// Database.SqlQuery / ExecuteSqlCommand into PostgreSQL. Only the forms used there: [bracketed] and "quoted" names
// (folded to lower case like the tables the provider creates), N'..' literals, the dbo. schema, bit columns compared
// with or set to 0/1, IIF, CONVERT and TRY_CONVERT, the XML forms x.nodes('path') in CROSS APPLY and
// T.C.value('path', 'type'), and SELECT @out = SERVERPROPERTY('IsFullTextInstalled') (0 here: no SQL Server full-text).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace EntityFramework.PostgreSql
{
    static class TSqlRewriter
    {
        internal sealed class Result
        {
            public string Sql;
            public readonly List<string> Helpers = new List<string>();
        }

        const char Mark = '\u0001';
        const RegexOptions Ci = RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

        public static Result Rewrite(string sql)
        {
            var result = new Result();
            var literals = new List<string>();
            var s = Mask(sql ?? string.Empty, literals);

            s = Regex.Replace(s, @"(?<![\w.""])(?:dbo|""dbo"")\s*\.\s*(?=[\w""\u0001])", "", Ci);
            s = Regex.Replace(s, @"(=|<>|!=)(\s*)([01])(?![\w.])", "$1$2'$3'");
            s = Calls(s, "iif", a => a.Count == 3 ? $"CASE WHEN {a[0]} THEN {a[1]} ELSE {a[2]} END" : null);
            s = Calls(s, "convert", a => a.Count >= 2 ? Convert(a, false, literals, result) : null);
            s = Calls(s, "try_convert", a => a.Count >= 2 ? Convert(a, true, literals, result) : null);
            // PostgreSQL has no SQL Server full-text engine: the property asked by FindFileFactory is 0 (not installed).
            s = Regex.Replace(s, $@"serverproperty\s*\(\s*{Mark}(\d+){Mark}\s*\)",
                m => Unquote(literals[int.Parse(m.Groups[1].Value)]).Equals("IsFullTextInstalled", StringComparison.OrdinalIgnoreCase) ? "0" : m.Value, Ci);
            // SELECT @out = expr [FROM ...]: the value comes back as a column named like the output parameter, which Npgsql fills from it.
            s = Regex.Replace(s, @"^\s*select\s+@(\w+)\s*=\s*(.*?)(\s+from\s.*?)?\s*;?\s*$", "SELECT $2 AS $1$3", Ci | RegexOptions.Singleline);
            // CROSS APPLY x.nodes('/Root/File') AS T(C): one row per node.
            s = Regex.Replace(s, $@"cross\s+apply\s+([\w.""]+)\.nodes\s*\(\s*({Mark}\d+{Mark})\s*\)",
                m => $"CROSS JOIN LATERAL unnest(xpath({m.Groups[2].Value}, CAST({m.Groups[1].Value} AS xml)))", Ci);
            // T.C.value('(.)[1]', 'int'): the text of the first match, converted.
            s = Regex.Replace(s, $@"([\w""]+\.[\w""]+)\.value\s*\(\s*({Mark}\d+{Mark})\s*,\s*{Mark}(\d+){Mark}\s*\)",
                m => $"CAST(CAST((xpath('string(' || {m.Groups[2].Value} || ')', {m.Groups[1].Value}))[1] AS text) AS {PgType(Unquote(literals[int.Parse(m.Groups[3].Value)]))})", Ci);

            result.Sql = Regex.Replace(s, $@"{Mark}(\d+){Mark}", m => literals[int.Parse(m.Groups[1].Value)]);
            return result;
        }

        /// <summary>Replaces literals and comments by numbered marks; brackets and quoted names become lower-case names.</summary>
        static string Mask(string sql, List<string> literals)
        {
            var sb = new StringBuilder();
            for (var i = 0; i < sql.Length; i++)
            {
                var c = sql[i];
                int end;
                if (c == '\'')
                {
                    end = i + 1;
                    while (end < sql.Length && (sql[end] != '\'' || (end + 1 < sql.Length && sql[end + 1] == '\'' && ++end > 0))) end++;
                    var isUnicode = sb.Length > 0 && (sb[sb.Length - 1] == 'N' || sb[sb.Length - 1] == 'n') && (sb.Length == 1 || !IsWord(sb[sb.Length - 2]));
                    if (isUnicode) sb.Length--;
                    sb.Append(Mark).Append(literals.Count).Append(Mark);
                    literals.Add(sql.Substring(i, Math.Min(end + 1, sql.Length) - i));
                    i = end;
                }
                else if (c == '[' || c == '"')
                {
                    end = sql.IndexOf(c == '[' ? ']' : '"', i + 1);
                    if (end < 0) end = sql.Length;
                    var name = sql.Substring(i + 1, end - i - 1).ToLowerInvariant();
                    if (sb.Length > 0 && IsWord(sb[sb.Length - 1])) sb.Append(' ');
                    sb.Append(Mark).Append(literals.Count).Append(Mark);
                    literals.Add("\"" + name.Replace("\"", "\"\"") + "\"");
                    i = end;
                }
                else if ((c == '-' && i + 1 < sql.Length && sql[i + 1] == '-') || (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*'))
                {
                    end = c == '-' ? sql.IndexOf('\n', i) : sql.IndexOf("*/", i + 2, StringComparison.Ordinal) + 1;
                    if (end <= 0) end = sql.Length - 1;
                    sb.Append(Mark).Append(literals.Count).Append(Mark);
                    literals.Add(sql.Substring(i, end - i + 1));
                    i = end;
                }
                else sb.Append(c);
            }
            // A masked "dbo" must still be found by the dbo. rule.
            return Regex.Replace(sb.ToString(), $@"{Mark}(\d+){Mark}", m => literals[int.Parse(m.Groups[1].Value)] == "\"dbo\"" ? "\"dbo\"" : m.Value);
        }

        static bool IsWord(char c) => char.IsLetterOrDigit(c) || c == '_';

        static string Unquote(string literal) => literal.Length >= 2 ? literal.Substring(1, literal.Length - 2).Replace("''", "'") : literal;

        /// <summary>Rewrites every call name(args) from the innermost out; a null from the rewrite leaves the call.</summary>
        static string Calls(string s, string name, Func<List<string>, string> rewrite)
        {
            var matches = Regex.Matches(s, $@"(?<![\w.]){name}\s*\(", Ci).Cast<Match>().Reverse().ToList();
            foreach (var m in matches)
            {
                var args = new List<string>();
                int depth = 0, start = m.Index + m.Length, i = start;
                for (; i < s.Length; i++)
                {
                    if (s[i] == '(') depth++;
                    else if (s[i] == ')' && depth-- == 0) break;
                    else if (s[i] == ',' && depth == 0) { args.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
                }
                if (i >= s.Length) continue;
                args.Add(s.Substring(start, i - start).Trim());
                var replacement = rewrite(args);
                if (replacement != null)
                    s = s.Substring(0, m.Index) + replacement + s.Substring(i + 1);
            }
            return s;
        }

        /// <summary>CONVERT(type, expr[, style]) becomes a cast; TRY_CONVERT calls a session function that gives NULL where the cast fails.</summary>
        static string Convert(List<string> a, bool tryConvert, List<string> literals, Result result)
        {
            var type = PgType(a[0]);
            var style = a.Count > 2 ? int.Parse(a[2], CultureInfo.InvariantCulture) : 0;
            if (!tryConvert)
                return style == 104 && type == "date" ? $"to_date({a[1]}, 'DD.MM.YYYY')" : $"CAST({a[1]} AS {type})";
            var baseType = type.Split('(')[0];
            var function = "pg_temp.try_cast_" + baseType;
            var helper = $"CREATE OR REPLACE FUNCTION {function}(v text, s int) RETURNS {baseType} LANGUAGE plpgsql IMMUTABLE AS $$BEGIN "
                + (baseType == "date" || baseType == "timestamp"
                    ? @"IF s = 104 THEN IF v !~ '^\s*\d{1,2}\.\d{1,2}\.\d{4}\s*$' THEN RETURN NULL; END IF; RETURN to_date(trim(v), 'DD.MM.YYYY'); END IF; "
                    : "")
                + $"RETURN CAST(v AS {baseType}); EXCEPTION WHEN others THEN RETURN NULL; END$$";
            if (!result.Helpers.Contains(helper)) result.Helpers.Add(helper);
            return $"{function}(CAST({a[1]} AS text), {style})";
        }

        /// <summary>A T-SQL type name (as written in CONVERT or value()) in PostgreSQL terms.</summary>
        internal static string PgType(string tsqlType)
        {
            var m = Regex.Match(tsqlType.Trim().Trim('"'), @"^(\w+)\s*(\(\s*(\w+)\s*(,\s*\d+\s*)?\))?$");
            if (!m.Success) return tsqlType;
            var name = m.Groups[1].Value.ToLowerInvariant();
            var length = m.Groups[3].Value.ToLowerInvariant();
            switch (name)
            {
                case "datetime": case "datetime2": case "smalldatetime": return "timestamp";
                case "datetimeoffset": return "timestamptz";
                case "float": return "float8";
                case "real": return "float4";
                case "int": return "int4";
                case "bigint": return "int8";
                case "smallint": case "tinyint": return "int2";
                case "bit": return "bool";
                case "money": return "numeric(19,4)";
                case "decimal": case "numeric": return "numeric" + m.Groups[2].Value;
                case "uniqueidentifier": return "uuid";
                case "varbinary": case "binary": case "image": return "bytea";
                case "nvarchar": case "varchar": case "nchar": case "char":
                    return length == "" || length == "max" ? "text" : (name.EndsWith("char") && !name.Contains("var") ? "char(" : "varchar(") + length + ")";
                case "ntext": return "text";
                default: return name + m.Groups[2].Value;
            }
        }
    }
}
