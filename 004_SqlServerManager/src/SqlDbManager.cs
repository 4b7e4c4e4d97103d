/*
 * Installs, upgrades and removes a SQL Server database by running T-SQL scripts embedded as
 * resources in this assembly, configured from command-line style switches parsed in the
 * constructor. A caller must first open the shared connection with CreateConnect; the step methods
 * then load scripts by resource name or prefix, put a USE header in front, and pass the text to
 * ExecuteBatchNonQuery, which splits it on GO lines. All steps share _connection, so the current
 * database and SET options left by one batch or call carry over into the next. UpdateDb compares
 * the recorded database version with the assembly version, chains Update scripts from one version
 * to the next, and applies them together with the stored procedures. That run uses one transaction
 * unless full-text statements are involved. Failures are written to the supplied log writer and
 * rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace SqlServerManager
{
    /// <summary>
    /// Dispose closes the shared connection but does not close the log writer, which the caller
    /// supplies and keeps.
    /// </summary>
    public class SqlDbManager : IDisposable
    {
        /// <summary>
        /// The single connection used by almost every method. CreateConnect or ReconnectAsUser must
        /// have opened it first. Its current database is whatever the last USE batch selected, not
        /// necessarily master.
        /// </summary>
        private SqlConnection _connection = null;
        private StreamWriter _logWriter;

        /// <summary>
        /// These are filled from switches by the constructor but can be overwritten afterwards.
        /// CreateConnect hands this instance to LoginForm and then reads AdminUser and
        /// AdminPassword again after the dialog closes.
        /// </summary>
        public String ServerName { get; set; }
        public String AdminUser { get; set; }
        public String AdminPassword { get; set; }
        public String UserName { get; set; }
        public String UserPassword { get; set; }
        public String DatabaseName { get; set; }
        public Boolean NeedCreateDbObjects { get; set; }
        public String DatabasePath { get; set; }
        public Boolean UninstallDb { get; set; }
        public Boolean NeedAdmin { get; set; }
        /// <summary>
        /// No switch sets this, so it stays false unless a caller assigns it. Every connection
        /// builder reads it except the one in ReconnectAsUser.
        /// </summary>
        public Boolean IntergatedSecurity { get; set; }

        /// <summary>
        /// Each switch is looked up anywhere in args, regardless of order. A missing switch gives
        /// an empty string, or false for the flag-only switches.
        /// </summary>
        public SqlDbManager(String[] args, StreamWriter logWriter)
        {
            ServerName = GetArgValue(args, "-S");
            AdminUser = GetArgValue(args, "-AU");
            AdminPassword = GetArgValue(args, "-AP");
            UserName = GetArgValue(args, "-U");
            UserPassword = GetArgValue(args, "-P");
            DatabaseName = GetArgValue(args, "-DB");
            // This depends only on the -AU switch being present. With "-AU" and no value,
            // AdminUser is empty but NeedAdmin is true, which makes CreateConnect show the login
            // dialog.
            NeedAdmin = IsExistKey(args, "-AU");
            NeedCreateDbObjects = IsExistKey(args, "-CRTOBJ");
            DatabasePath = GetArgValue(args, "-DBPATH");
            UninstallDb = IsExistKey(args, "-UN");
            _logWriter = logWriter;
        }

        /// <summary>
        /// Finds the first argument equal to key, ignoring case under the current culture, and
        /// returns the argument after it. For example, with args "-S srv -U" the key -S gives
        /// "srv", while -U gives empty because nothing follows it.
        /// </summary>
        private string GetArgValue(string[] args, string key)
        {
            Int32 index = -1;
            for (int i = 0; i < args.Length; i++)
            {
                if (string.Equals(args[i], key, StringComparison.CurrentCultureIgnoreCase))
                {
                    index = i;
                    break;
                }
            }

            if (index != -1 && args.Length > index + 1)
            {
                var nextValue = args[index + 1];
                // A following argument that starts with '-' is taken to be the next switch, not a
                // value. So "-P -x1" leaves the password empty, and no value can begin with a
                // dash. A whitespace-only value is returned as it is.
                if(!String.IsNullOrWhiteSpace(nextValue) && nextValue.StartsWith("-"))
                {
                    return String.Empty;
                }
                return args[index + 1];
            }

            return String.Empty;
        }

        private bool IsExistKey(string[] args, string key)
        {
            return args.Any(a => string.Equals(a, key, StringComparison.CurrentCultureIgnoreCase));
        }

        /// <summary>
        /// Makes text safe to place between single quotes in T-SQL by doubling every quote, so
        /// O'Hara becomes O''Hara. Null becomes an empty string.
        /// </summary>
        private static string QuoteLiteral(string value)
        {
            return (value ?? String.Empty).Replace("'", "''");
        }

        /// <summary>
        /// Wraps a name in brackets and doubles any closing bracket, so a]b becomes [a]]b]. Null
        /// gives [].
        /// </summary>
        private static string QuoteIdentifier(string value)
        {
            return "[" + (value ?? String.Empty).Replace("]", "]]") + "]";
        }

        /// <summary>
        /// Replaces _connection with a newly opened connection to master and returns whether it
        /// reached the Open state. Errors are logged and rethrown, so a caller sees an exception
        /// rather than false.
        /// </summary>
        public Boolean CreateConnect()
        {
            try
            {
                // Closing any previous connection first lets this method be called again, for
                // example after the login dialog or after ReconnectAsUser.
                if (_connection != null && _connection.State != ConnectionState.Closed) _connection.Close();
                SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder();
                connStrBuilder.DataSource = ServerName;
                connStrBuilder.InitialCatalog = "master";
                // Admin credentials are used whenever either admin field is non-blank. Only when
                // both are blank does NeedAdmin decide between prompting for admin credentials and
                // falling back to the user credentials.
                if (String.IsNullOrWhiteSpace(AdminUser) && String.IsNullOrWhiteSpace(AdminPassword))
                {
                    if (NeedAdmin)
                    {
                        LoginForm frmLogin = new LoginForm(this);
                        // This needs at least one open form, because OpenForms[0] is indexed
                        // directly. Cancel ends the whole process with exit code 1 instead of
                        // returning.
                        if (frmLogin.ShowDialog(Application.OpenForms[0]) == DialogResult.Cancel)
                            Environment.Exit(1);
                        connStrBuilder.UserID = AdminUser;
                        connStrBuilder.Password = AdminPassword;
                    }
                    else
                    {
                        connStrBuilder.UserID = UserName;
                        connStrBuilder.Password = UserPassword;
                    }
                }
                else
                {
                    connStrBuilder.UserID = AdminUser;
                    connStrBuilder.Password = AdminPassword;
                }

                // When this is true, SqlClient authenticates with Windows credentials, and the
                // user ID and password set above are not used for the login.
                connStrBuilder.IntegratedSecurity = IntergatedSecurity;

                _connection = new SqlConnection(connStrBuilder.ToString());
                _connection.Open();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
            // Open either succeeds or throws, so in practice this is true whenever the method
            // returns.
            return (_connection.State == ConnectionState.Open);
        }

        /// <summary>
        /// Picks credentials by the same rules as CreateConnect, including the possible login
        /// dialog, but returns a new connection that has not been opened. _connection is not
        /// touched. The caller owns the result and must open and dispose it.
        /// </summary>
        public SqlConnection CreateNewConnection()
        {
            SqlConnection result = null;
            try
            {
                SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder();
                connStrBuilder.DataSource = ServerName;
                connStrBuilder.InitialCatalog = "master";
                if (String.IsNullOrWhiteSpace(AdminUser) && String.IsNullOrWhiteSpace(AdminPassword))
                {
                    if (NeedAdmin)
                    {
                        LoginForm frmLogin = new LoginForm(this);
                        if (frmLogin.ShowDialog(Application.OpenForms[0]) == DialogResult.Cancel)
                            Environment.Exit(1);
                        connStrBuilder.UserID = AdminUser;
                        connStrBuilder.Password = AdminPassword;
                    }
                    else
                    {
                        connStrBuilder.UserID = UserName;
                        connStrBuilder.Password = UserPassword;
                    }
                }
                else
                {
                    connStrBuilder.UserID = AdminUser;
                    connStrBuilder.Password = AdminPassword;
                }

                connStrBuilder.IntegratedSecurity = IntergatedSecurity;

                result = new SqlConnection(connStrBuilder.ToString());
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
            return result;
        }

        /// <summary>
        /// DB_ID returns NULL for an unknown name, so a DBNull output means the database does not
        /// exist. Any non-null ID converts to a bit value of 1.
        /// </summary>
        public Boolean IsDbExists()
        {
            SqlCommand cmd = _connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@db_name", SqlDbType.VarChar, 50).Value = DatabaseName;
            cmd.Parameters.Add("@result", SqlDbType.Bit).Direction = ParameterDirection.Output;
            cmd.CommandText = "SELECT @result = DB_ID(@db_name)";
            try
            {
                cmd.ExecuteNonQuery();
                return (cmd.Parameters["@result"].Value != System.DBNull.Value);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Returns true when the database has no user tables, by counting rows in sys.tables after
        /// switching to it.
        /// </summary>
        public Boolean IsEmptyDb()
        {
            SqlCommand cmd = _connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            SqlParameter paramResult = cmd.Parameters.Add("@result", SqlDbType.Int);
            paramResult.Direction = ParameterDirection.Output;
            StringBuilder cmdText = new StringBuilder();
            // The USE runs on the shared connection, so _connection stays in DatabaseName after
            // this call. DatabaseName is inserted without brackets.
            cmdText.AppendLine("USE " + DatabaseName + ";");
            cmdText.AppendLine("SELECT @result = count(*) FROM sys.tables");
            cmd.CommandText = cmdText.ToString();
            try
            {
                cmd.ExecuteNonQuery();
                return ((Int32)paramResult.Value == 0);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs a script as separate batches, because GO is a client-side separator that SQL Server
        /// itself rejects. Batches run in order on the same connection, and the first failure
        /// throws, so any later batches are skipped.
        /// </summary>
        private void ExecuteBatchNonQuery(String sql, SqlConnection conn)
        {
            SqlCommand cmd = new SqlCommand(String.Empty, conn);
            // The extra GO line only adds an empty trailing piece, and the blank check below skips
            // it.
            sql += "\nGO";
            // A separator is a line holding only GO, in any letter case, with optional surrounding
            // whitespace. Because \s also matches line breaks, blank lines around it are consumed
            // along with it.
            foreach (String item in Regex.Split(sql, @"^\s*GO\s*$",
                RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (item.Trim() != "")
                {
                    cmd.CommandText = item;
                    // A timeout of zero means no time limit, so long-running DDL or data scripts
                    // are never cut off by the client.
                    cmd.CommandTimeout = 0;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Same splitting as ExecuteBatchNonQuery, but batches run inside tran. The exception is
        /// any batch whose text contains FULLTEXT in any letter case: it runs on its own newly
        /// created connection, outside the transaction.
        /// </summary>
        private void ExecuteBatchNonQueryTrans(String sql, SqlTransaction tran)
        {
            sql += "\nGO";
            foreach (String item in Regex.Split(sql, @"^\s*GO\s*$",
                RegexOptions.Multiline | RegexOptions.IgnoreCase))
            {
                if (item.Trim() != "")
                {
                    // SQL Server does not allow some full-text DDL, such as CREATE FULLTEXT
                    // CATALOG, inside a user transaction. Such a batch therefore commits on its
                    // own, and a later rollback of tran does not undo it.
                    if (item.ToUpper().Contains("FULLTEXT"))
                    {
                        using (var conn = CreateNewConnection())
                        {
                            conn.Open();
                            StringBuilder sb = new StringBuilder();
                            // The new connection starts in master, so the batch is prefixed with
                            // USE to run against DatabaseName.
                            sb.AppendLine("USE " + DatabaseName + ";");
                            sb.Append(item);
                            SqlCommand cmd = new SqlCommand(String.Empty, conn);
                            cmd.CommandText = sb.ToString();
                            cmd.CommandTimeout = 0;
                            cmd.ExecuteNonQuery();
                        }
                    }
                    else
                    {
                        // Using tran.Connection means the batch runs on whichever connection began
                        // the transaction, which in this class is _connection.
                        SqlCommand cmd = new SqlCommand(String.Empty, tran.Connection, tran);
                        cmd.CommandText = item;
                        cmd.CommandTimeout = 0;
                        cmd.ExecuteNonQuery();
                    }
                }
            }
        }

        public void CreateDb()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            String resName = "SqlServerManager.Script.Database.sql";
            string script;
            // GetManifestResourceStream returns null for an unknown resource name, and the
            // StreamReader constructor then throws. That happens before the try block, so the
            // failure is not logged here.
            using (Stream resStream = asm.GetManifestResourceStream(resName))
            {
                using (StreamReader sr = new StreamReader(resStream))
                {
                    script = sr.ReadToEnd();
                }
            }
            script = script.Replace("@@@db_name@@@", DatabaseName);
            if (!String.IsNullOrWhiteSpace(DatabasePath))
            {
                string dbPath = DatabasePath;
                // On Windows, a quoted argument ending in a backslash, such as "C:\Data\", reaches
                // the program as C:\Data" because \" is read as an escaped quote. The trailing
                // quote is turned back into a backslash.
                if (dbPath.EndsWith("\""))
                {
                    dbPath = dbPath.Substring(0, dbPath.Length - 1) + "\\";
                }
                // Makes sure the path ends in a backslash. For example, C:\Data becomes C:\Data\
                // and is then inserted as 'C:\Data\'.
                if (dbPath[dbPath.Length - 1] != '\\')
                {
                    dbPath += @"\";
                }
                script = script.Replace("@@@db_path@@@", "'" + dbPath + "'");
            }
            else
            {
                script = script.Replace("@@@db_path@@@", "null");
            }
            try
            {
                this.ExecuteBatchNonQuery(script, _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// CREATE LOGIN is server-scoped, so it works whatever the current database is. The USE
        /// then switches to the target database, so that CREATE USER maps the login inside it.
        /// </summary>
        public void CreateLoginAndUser()
        {
            // The login name is bracket-quoted and the password quote-escaped. DatabaseName is
            // used bare in USE, in the same way as the other methods.
            String sql =
                string.Format("CREATE LOGIN {0} WITH PASSWORD = '{1}';\nUSE {2};\nGO\nCREATE USER {0} FOR LOGIN {0};\nGO",
                    QuoteIdentifier(UserName), QuoteLiteral(UserPassword), DatabaseName);
            try
            {
                this.ExecuteBatchNonQuery(sql, _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        public void CreateTables()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            String resName = "SqlServerManager.Script.CreateDbTables.sql";
            string script;
            using (Stream resStream = asm.GetManifestResourceStream(resName))
            {
                using (StreamReader sr = new StreamReader(resStream))
                {
                    script = sr.ReadToEnd();
                }
            }
            // SET QUOTED_IDENTIFIER issued in its own batch stays in effect for the session. It
            // therefore applies to every following batch of the table script.
            var header = "USE " + DatabaseName + ";\nGO\nSET QUOTED_IDENTIFIER ON;\nGO\n";
            var fullscript = header + script;
            try
            {
                this.ExecuteBatchNonQuery(fullscript, _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Applies the full-text script only when the server reports the full-text component as
        /// installed. Otherwise it returns quietly without doing anything.
        /// </summary>
        public void CreateFullText()
        {
            //Проверка, установлен ли полнотекстовый поиск
            SqlCommand cmdCheckFullText =
                new SqlCommand("select @qwe = convert(int, SERVERPROPERTY('IsFullTextInstalled'))", _connection);
            cmdCheckFullText.CommandType = CommandType.Text;
            cmdCheckFullText.Parameters.Add("@qwe", SqlDbType.Int).Direction = ParameterDirection.Output;
            cmdCheckFullText.ExecuteNonQuery();
            // The property comes back through an int output parameter. Any value other than 1
            // skips the step, and this query runs outside the logging try block.
            if ((Int32) cmdCheckFullText.Parameters["@qwe"].Value != 1)
            {
                //Полнотекстовый поиск не установлен => выходим
                return;
            }

            Assembly asm = Assembly.GetExecutingAssembly();
            String resName = "SqlServerManager.Script.CreateFullText.sql";
            string script;
            using (Stream resStream = asm.GetManifestResourceStream(resName))
            {
                using (StreamReader sr = new StreamReader(resStream))
                {
                    script = sr.ReadToEnd();
                }
            }
            // The filegroup placeholder is derived from the database name, so a database named
            // Docs gets Docs_FSG.
            script = script.Replace("@@@FG1@@@", DatabaseName + "_FSG");
            var header = "USE " + DatabaseName + ";\nGO\nSET QUOTED_IDENTIFIER ON;\nGO\n";
            var fullscript = header + script;
            try
            {
                this.ExecuteBatchNonQuery(fullscript, _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        public void GrantPermissions()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            String resName = "SqlServerManager.Script.Permissions.sql";
            string script;
            using (Stream resStream = asm.GetManifestResourceStream(resName))
            {
                using (StreamReader sr = new StreamReader(resStream))
                {
                    script = sr.ReadToEnd();
                }
            }
            var header = new StringBuilder();
            // DECLARE is placed after the GO, and a T-SQL variable lives only for its batch. So
            // @UserName is visible only in the script text up to the script's own first GO line.
            header.AppendLine("USE " + DatabaseName + ";")
                .AppendLine("GO")
                .AppendLine("DECLARE @UserName varchar(100);")
                .AppendLine($"SET @UserName = '{QuoteLiteral(UserName)}';")
                .AppendLine()
                .Append(script);
            try
            {
                this.ExecuteBatchNonQuery(header.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Concatenates every resource whose name starts with the Types prefix into one script and
        /// runs it against DatabaseName.
        /// </summary>
        public void CreateTypes()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // These resources are not sorted, so they run in the order GetManifestResourceNames
            // lists them. Unlike Procedures and Init, dependency order cannot be controlled here
            // by naming.
            var scriptsName = asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.Types."));
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        // Scripts are joined with only a newline between them. A resource that
                        // does not end with its own GO line merges its last batch with the first
                        // batch of the next resource.
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                this.ExecuteBatchNonQuery(script.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        public void CreateSequences()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var scriptsName = asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.Sequences."));
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                this.ExecuteBatchNonQuery(script.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        public void CreateFunctions()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var scriptsName = asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.Functions."));
            StringBuilder script = new StringBuilder();
            // Functions and views get the same QUOTED_IDENTIFIER ON header as tables. The setting
            // is stored with each module when it is created.
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO").AppendLine("SET QUOTED_IDENTIFIER ON;").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                this.ExecuteBatchNonQuery(script.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        public void CreateViews()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var scriptsName = asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.View."));
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO").AppendLine("SET QUOTED_IDENTIFIER ON;").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                this.ExecuteBatchNonQuery(script.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Recreates all procedures from the Procedures resources. With a transaction the batches
        /// join it, and without one they run directly on _connection. UpdateDb relies on this to
        /// rebuild procedures inside its upgrade.
        /// </summary>
        public void CreateStoredProcedures(SqlTransaction tran = null)
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // OrderBy uses the default culture-aware string comparer, so resource names decide run
            // order. A procedure that calls another can be named to come after it.
            var scriptsName =
                asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.Procedures."))
                    .OrderBy(r => r);
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO").AppendLine("SET QUOTED_IDENTIFIER ON;").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                // Passing null gives no atomicity: batches that ran before a failure stay applied.
                if (tran == null)
                    this.ExecuteBatchNonQuery(script.ToString(), _connection);
                else
                    this.ExecuteBatchNonQueryTrans(script.ToString(), tran);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Applies all RefsUpdate scripts in one transaction on _connection, so either all of them
        /// take effect or none do. FULLTEXT batches are the exception, as they are routed outside
        /// the transaction.
        /// </summary>
        public void UpdateRefs()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var scriptsName = asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.RefsUpdate."));
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            LogHelper.LogInfo(_logWriter, "Начало транзакции обновления справочников.");
            SqlTransaction tran = _connection.BeginTransaction();
            try
            {
                LogHelper.LogInfo(_logWriter, "Выполнение скрипта обновления справочников.");
                this.ExecuteBatchNonQueryTrans(script.ToString(), tran);
                LogHelper.LogInfo(_logWriter, "Фиксация транзакции.");
                tran.Commit();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, "Откат транзакции.");
                // The rollback happens before the error is logged and rethrown. If Rollback itself
                // throws, that exception replaces the original one.
                tran.Rollback();
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Runs all Init resources, sorted by name as CreateStoredProcedures does, without a
        /// transaction. A failure leaves the earlier batches applied.
        /// </summary>
        public void InitTables()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            var scriptsName =
                asm.GetManifestResourceNames().Where(r => r.StartsWith("SqlServerManager.Script.Init."))
                    .OrderBy(r => r);
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO");
            foreach (var scriptName in scriptsName)
            {
                using (Stream resStream = asm.GetManifestResourceStream(scriptName))
                {
                    using (StreamReader sr = new StreamReader(resStream))
                    {
                        String sql = sr.ReadToEnd();
                        script.Append(sql).AppendLine();
                    }
                }
            }
            try
            {
                this.ExecuteBatchNonQuery(script.ToString(), _connection);
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Upgrades the database from its recorded version to the assembly version. The whole chain
        /// of update scripts is resolved before anything runs; the scripts are then applied in
        /// order and stored procedures recreated, all in one transaction unless any script mentions
        /// FULLTEXT.
        /// </summary>
        public void UpdateDb()
        {
            Assembly asm = Assembly.GetExecutingAssembly();
            // AssemblyName.Version always has four components, so this string has the four-part
            // shape that VersionComparer requires.
            String verTarget = asm.GetName().Version.ToString();
            LogHelper.LogInfo(_logWriter, "Текущая версия установки " + verTarget);
            string verFrom = String.Empty;
            SqlCommand cmd = _connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@result", SqlDbType.VarChar, 50).Direction = ParameterDirection.Output;
            // The three-part name reaches the Version table whatever database the connection is
            // currently using. Only the row flagged ACTUAL = 1 is read.
            cmd.CommandText = $"SELECT @result = [VERSION_NUMBER] FROM [{DatabaseName}].[dbo].[Version] WHERE [ACTUAL] = 1";
            try
            {
                cmd.ExecuteNonQuery();
                if (cmd.Parameters["@result"].Value != System.DBNull.Value)
                {
                    verFrom = Convert.ToString(cmd.Parameters["@result"].Value);
                    LogHelper.LogInfo(_logWriter, "Текущая версия БД " + verFrom);
                }
                else
                {
                    // No actual version row is treated the same as a missing Version table: the
                    // upgrade starts from 1.0.0.0.
                    verFrom = "1.0.0.0";
                }
                LogHelper.LogInfo(_logWriter, "Текущая версия БД " + verFrom);
            }
            catch (Exception ex)
            {
                // A SQL "invalid object name" error is taken as "no version recorded", so the upgrade
                // starts from 1.0.0.0. Any other error is rethrown.
                if ((ex as SqlException)?.Number == 208)
                {
                    verFrom = "1.0.0.0";
                }
                else
                {
                    LogHelper.LogError(_logWriter, "Произошла ошибка при получении версии БД.");
                    LogHelper.LogError(_logWriter, ex.ToString());
                    throw;
                }
            }
            // Compare(target, db) gives 1 only when the assembly is newer, and only then does the
            // upgrade continue. An older assembly (-1) or equal version (0) returns without
            // change, and unparsable versions (-2) throw.
            switch (VersionComparer.Compare(verTarget, verFrom))
            {
                case -2:
                    var errMessage = $"Ошибка при попытке сравнить номера версий дистрибутива ({verTarget}) и БД ({verFrom}) Баланс-2: Архив ЭДО";
                    LogHelper.LogError(_logWriter, errMessage);
                    throw new Exception(errMessage);
                case -1:
                case 0:
                    LogHelper.LogInfo(_logWriter, "Обновление версии БД не требуется.");
                    return;
            }
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            List<TupleTemp<String, String, String>> verScripts = myAssembly.GetManifestResourceNames()
                .Where(r => r.StartsWith("SqlServerManager.Script.Update."))
                .Select(r =>
                    new TupleTemp<String, String, String>(r,
                        r.Replace("SqlServerManager.Script.Update.", String.Empty).Split(new char[] {'-'})[0],
                        Path.GetFileNameWithoutExtension(r.Replace("SqlServerManager.Script.Update.", String.Empty).Split(new char[] {'-'})[1])))
                .ToList();
            String ver = verFrom;
            List<UpdateScript> updateVerScripts = new List<UpdateScript>();
            StringBuilder script = new StringBuilder();
            script.AppendLine("USE " + DatabaseName + ";").AppendLine("GO");
            while (ver != verTarget)
            {
                // TrimEnd drops trailing spaces that the stored version may carry. The first
                // script with a matching start version wins if there are several.
                TupleTemp<String, String, String> scriptVer = verScripts.FirstOrDefault(s => s.VersionFrom == ver.TrimEnd());
                if (scriptVer != null)
                {
                    using (Stream resStream = myAssembly.GetManifestResourceStream(scriptVer.ResourceName))
                    {
                        using (StreamReader sr = new StreamReader(resStream))
                        {
                            String sql = sr.ReadToEnd();
                            UpdateScript ups = new UpdateScript { Name = scriptVer.ResourceName };
                            // The script builder only ever holds the USE header, so each update
                            // script gets exactly that header, never the text of earlier scripts.
                            ups.Script.Append(script).Append(sql).AppendLine();
                            updateVerScripts.Add(ups);
                        }
                    }
                    ver = scriptVer.VersionTo;
                }
                else
                {
                    String message = $"Обновление с версии {verFrom} до версии {verTarget} невозможно: не найдены все необходимые скрипты.";
                    LogHelper.LogError(_logWriter, message);
                    throw new Exception(message);
                }
            }
            // If any script mentions FULLTEXT in any letter case, the whole upgrade runs without a
            // transaction. Every script then runs directly on _connection, and scripts finished
            // before a failure stay applied.
            Boolean needFullTextUpdate = updateVerScripts.Any(u => u.Script.ToString().ToUpper().Contains("FULLTEXT"));
            SqlTransaction tran = null;
            if (!needFullTextUpdate)
            {
                LogHelper.LogInfo(_logWriter, "Начало транзакции обновления БД.");
                // tran stays null on the full-text path, so CreateStoredProcedures below also runs
                // without a transaction.
                tran = _connection.BeginTransaction();
            }
            try
            {
                LogHelper.LogInfo(_logWriter, "Выполнение скриптов обновления БД.");
                foreach (UpdateScript us in updateVerScripts)
                {
                    LogHelper.LogInfo(_logWriter, "Выполняется скрипт: " + us.Name);
                    if (needFullTextUpdate)
                        this.ExecuteBatchNonQuery(us.Script.ToString(), _connection);
                    else
                        this.ExecuteBatchNonQueryTrans(us.Script.ToString(), tran);
                }

                LogHelper.LogInfo(_logWriter, "Пересоздание хранимых процедур.");
                // Procedures are recreated inside the same transaction as the schema changes, so
                // they commit or roll back together with them.
                this.CreateStoredProcedures(tran);
                if (!needFullTextUpdate)
                {
                    LogHelper.LogInfo(_logWriter, "Фиксация транзакции.");
                    tran.Commit();
                }
            }
            catch (SqlException sqlEx)
            {
                // SqlException is caught first so that each server error is logged with its
                // message, line number, source and procedure. Both handlers roll back only when a
                // transaction was started.
                if (!needFullTextUpdate)
                {
                    LogHelper.LogError(_logWriter, "Откат транзакции.");
                    tran.Rollback();
                }
                StringBuilder err = new StringBuilder();
                for (int i = 0; i < sqlEx.Errors.Count; i++)
                {
                    err.Append("Index #" + i + "\n" +
                                   "Message: " + sqlEx.Errors[i].Message + "\n" +
                                   "LineNumber: " + sqlEx.Errors[i].LineNumber + "\n" +
                                   "Source: " + sqlEx.Errors[i].Source + "\n" +
                                   "Procedure: " + sqlEx.Errors[i].Procedure + "\n");
                }
                LogHelper.LogError(_logWriter, err.ToString());
                throw;
            }
            catch (Exception ex)
            {
                if (!needFullTextUpdate)
                {
                    LogHelper.LogError(_logWriter, "Откат транзакции.");
                    tran.Rollback();
                }
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Drops the login first, then the databases. Any failure stops the sequence and
        /// propagates, and the called methods have already logged it.
        /// </summary>
        public void DropDb()
        {
            try
            {
                DropLannoZoLogin();
                DropSafeKeeperDb();
            }
            catch (Exception)
            {

                throw;
            }
        }

        /// <summary>
        /// Drops the SQL login named UserName only if sys.server_principals lists it as a SQL login
        /// (type 'S'), so a missing login is not an error. A null UserName matches nothing.
        /// </summary>
        public void DropLannoZoLogin()
        {
            SqlCommand cmd = _connection.CreateCommand();
            cmd.CommandType = CommandType.Text;
            cmd.Parameters.Add("@result", SqlDbType.NVarChar, 500).Direction = ParameterDirection.Output;
            cmd.Parameters.Add("@login_name", SqlDbType.NVarChar, 128).Value = (object)UserName ?? System.DBNull.Value;
            cmd.CommandText = "SELECT @result = name from sys.server_principals where type = 'S' and name = @login_name";
            // The lowercase " go" still splits, because the separator pattern ignores letter case
            // and leading whitespace.
            String sql = $"drop login {QuoteIdentifier(UserName)};\n go";
            try
            {
                cmd.ExecuteNonQuery();

                if (cmd.Parameters["@result"].Value != System.DBNull.Value)
                {
                    this.ExecuteBatchNonQuery(sql, _connection);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Drops the database named DatabaseName and every database whose name begins with
        /// DatabaseName followed by an underscore and at least one more character.
        /// </summary>
        public void DropSafeKeeperDb()
        {
            // Escapes !, %, _ and [ with ! so the name matches literally in LIKE. For DatabaseName
            // Docs_1, the pattern is Docs!_1!_%, which matches Docs_1_Old but not Docs_10.
            String sqlGetDbList = "select name from sys.databases where name = @db_name or name like REPLACE(REPLACE(REPLACE(REPLACE(@db_name, '!', '!!'), '%', '!%'), '_', '!_'), '[', '![') + '!_%' escape '!'";
            try
            {
                SqlCommand cmdDbList = new SqlCommand(sqlGetDbList, _connection);
                cmdDbList.Parameters.Add("@db_name", SqlDbType.NVarChar, 128).Value = (object)DatabaseName ?? System.DBNull.Value;
                SqlDataReader readerDbs = cmdDbList.ExecuteReader();
                List<String> readedDbs = new List<string>();
                while (readerDbs.Read())
                {
                    readedDbs.Add(readerDbs[0].ToString());
                }
                // All names are read and the reader closed before any DROP runs, because the
                // connection cannot execute another command while the reader is still open.
                readerDbs.Close();
                foreach (var dbName in readedDbs)
                {
                    StringBuilder sql = new StringBuilder();
                    // SINGLE_USER WITH ROLLBACK IMMEDIATE disconnects other sessions and rolls
                    // back their work, so that the following DROP DATABASE is not blocked by open
                    // connections.
                    sql.AppendLine($"ALTER DATABASE {QuoteIdentifier(dbName)} SET SINGLE_USER WITH ROLLBACK IMMEDIATE;");
                    sql.AppendLine("GO");
                    sql.AppendLine($"DROP DATABASE {QuoteIdentifier(dbName)};");
                    sql.AppendLine("GO");
                    this.ExecuteBatchNonQuery(sql.ToString(), _connection);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
        }

        /// <summary>
        /// Only closes the connection and keeps the reference. Calling it again, or before any
        /// connection exists, does nothing.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null && _connection.State != ConnectionState.Closed)
            {
                _connection.Close();
            }
        }

        /// <summary>
        /// Replaces _connection with one opened directly in DatabaseName using only UserName and
        /// UserPassword. No admin credentials, dialog or IntergatedSecurity are involved.
        /// </summary>
        public Boolean ReconnectAsUser()
        {
            try
            {
                if (_connection != null && _connection.State != ConnectionState.Closed) _connection.Close();
                SqlConnectionStringBuilder connStrBuilder = new SqlConnectionStringBuilder();
                connStrBuilder.DataSource = ServerName;
                connStrBuilder.InitialCatalog = DatabaseName;
                connStrBuilder.UserID = UserName;
                connStrBuilder.Password = UserPassword;
                _connection = new SqlConnection(connStrBuilder.ToString());
                _connection.Open();
            }
            catch (Exception ex)
            {
                LogHelper.LogError(_logWriter, ex.ToString());
                throw;
            }
            return (_connection.State == ConnectionState.Open);
        }

        /// <summary>
        /// Checks the admin fields as they are now, on a throwaway connection that is closed before
        /// returning. Any failure, including a bad server name, gives false without logging, and no
        /// dialog is shown.
        /// </summary>
        public Boolean TestAdminConnection()
        {
            try
            {
                SqlConnection conn = new SqlConnection(new SqlConnectionStringBuilder()
                {
                    DataSource = ServerName,
                    InitialCatalog = "master",
                    UserID = AdminUser,
                    Password = AdminPassword,
                    IntegratedSecurity = IntergatedSecurity
                }.ToString());
                try
                {
                    conn.Open();
                    return (conn.State == ConnectionState.Open);
                }
                finally
                {
                    if (conn.State == ConnectionState.Open)
                        conn.Close();
                }
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Holds one update script for UpdateDb: Name is the resource name, used in the log, and
        /// Script is the text to run.
        /// </summary>
        private class UpdateScript
        {
            public String Name { get; set; }
            public StringBuilder Script { get; set; }

            public UpdateScript()
            {
                this.Script = new StringBuilder();
            }
        }

        public class VersionComparer
        {
            public static Int32 Compare(String ver1, String ver2)
            {
                //Возвращаемый результат:
                //-2 - ошибка при сравнении
                //-1 - верисия1 < версия2
                // 0 - верисия1 = версия2
                // 1 - версия1 > версия2
                Int32 result = -2;
                if(String.IsNullOrWhiteSpace(ver1) || String.IsNullOrWhiteSpace(ver2))
                {
                    return result;
                }
                try
                {
                    String[] ver1_parts = ver1.Split(new char[] { '.' });
                    String[] ver2_parts = ver2.Split(new char[] { '.' });
                    // Exactly four dot-separated parts are required, so 1.0.0 or 1.0.0.0.0 gives
                    // -2.
                    if(ver1_parts.Length != 4 || ver2_parts.Length != 4)
                    {
                        return result;
                    }
                    // Int32.Parse accepts surrounding whitespace and a sign. A part such as a, or
                    // one too large for Int32, throws and is reported as -2 by the catch block.
                    Int32 v1_Release = Int32.Parse(ver1_parts[0]);
                    Int32 v1_Ver = Int32.Parse(ver1_parts[1]);
                    Int32 v1_Month = Int32.Parse(ver1_parts[2]);
                    Int32 v1_Num = Int32.Parse(ver1_parts[3]);
                    Int32 v2_Release = Int32.Parse(ver2_parts[0]);
                    Int32 v2_Ver = Int32.Parse(ver2_parts[1]);
                    Int32 v2_Month = Int32.Parse(ver2_parts[2]);
                    Int32 v2_Num = Int32.Parse(ver2_parts[3]);

                    if (v1_Release > v2_Release)
                    {
                        result = 1;
                    }
                    else if (v1_Release < v2_Release)
                    {
                        result = -1;
                    }
                    else if (v1_Ver > v2_Ver)
                    {
                        result = 1;
                    }
                    else if (v1_Ver < v2_Ver)
                    {
                        result = -1;
                    }
                    else if (v1_Month > v2_Month)
                    {
                        result = 1;
                    }
                    else if (v1_Month < v2_Month)
                    {
                        result = -1;
                    }
                    else if (v1_Num > v2_Num)
                    {
                        result = 1;
                    }
                    else if (v1_Num < v2_Num)
                    {
                        result = -1;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                catch (Exception)
                {
                    result = -2;
                }
                return result;
            }
        }
    }
}
