/*
 * Gathers diagnostic facts about the SQL Server instance and the application database into a
 * DbInfo. These are the edition, version and collation, the schema version from the VERSION table,
 * the docflow row count, the sizes of all databases and of this database's files, and the server,
 * database and credentials from the connection string. Fetch runs each step in its own try block,
 * so a failing step leaves its fields unset while the rest still run. Every query builds its own
 * context from DbContextBuilder. Separate helpers check whether a context can be built and read
 * the last backup time recorded in msdb.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SqlClient;
using System.Linq;
using System.Windows.Forms;

using RalleRo.Data.Items.DbInfo;

namespace RalleRo.Data.Factories.Db
{
    /// <summary>
    /// Row shape for the query in GetDbSizes; SqlQuery maps columns to properties by alias name,
    /// and db_id arrives already cast to text.
    /// </summary>
    public class DbSize
    {
        public string name { get; set; }
        public string db_size { get; set; }
        public string owner { get; set; }
        public string db_id { get; set; }
        public string created { get; set; }
        public string status { get; set; }
    }

    /// <summary>
    /// Row shape for GetDbFileGroupSizes; Size_MB is the file's 8 KB page count divided by 128 in
    /// integer arithmetic, so 2560 pages gives 20 and anything under 1 MB gives 0.
    /// </summary>
    public class DbFileGroupSize
    {
        public string File_Name { get; set; }
        public int Size_MB { get; set; }
        public string FileGroup_Name { get; set; }
        public string File_physical_name { get; set; }
    }
    /// <summary>
    /// Row shape for the SERVERPROPERTY query in Fetch, matched to the column aliases by name.
    /// </summary>
    public class SQlServerInstance
    {
        /// <summary>
        /// Редакция SQL сервера
        /// </summary>
        public string Edition { get; set; }

        /// <summary>
        /// Версия SQL сревера
        /// </summary>
        public string ProductVersion { get; set; }

        /// <summary>
        /// Набор символов
        /// </summary>
        public string Collation { get; set; }
    }

    public class DbInfoFactory
    {
        private static NLog.Logger _logger = NLog.LogManager.GetCurrentClassLogger();
        /// <summary>
        /// Never returns null; any step that throws is swallowed and its fields keep their
        /// defaults, so callers must allow null or empty values.
        /// </summary>
        public static DbInfo Fetch()
        {
            DbInfo rezilt = new DbInfo();

            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    // The fourth column has its own alias, and only the first three are
                    // mapped onto SQlServerInstance.
                    string query = @"SELECT
                                        SERVERPROPERTY('Edition')           as Edition,
                                        SERVERPROPERTY('ProductVersion')    as ProductVersion,
                                        SERVERPROPERTY('Collation')         as Collation,
                                        SERVERPROPERTY('InstanceDefaultDataPath')         as InstanceDefaultDataPath;";

                    // FirstOrDefault yields null when no row comes back, and the check below
                    // covers that case.
                    var result = context.Database.SqlQuery<SQlServerInstance>(query).FirstOrDefault();

                    if (result != null)
                    {
                        rezilt.SqlEdition = result.Edition;
                        rezilt.SqlVersion = result.ProductVersion;
                        rezilt.SqlCollation = result.Collation;
                    }
                }
            }
            catch
            {
            }

            try
            {
                // GetDbVersion catches its own errors, showing a message box and returning null,
                // so this outer catch only guards the assignment.
                rezilt.DbVersion = GetDbVersion();
            }
            catch
            {
            }

            try
            {
                rezilt.DbDocumentCount = GetDbDocumentCount();
            }
            catch
            {
            }

            try
            {
                // GetDbSizes turns its own errors into a text line, so DbSizes is filled either
                // way.
                rezilt.DbSizes = GetDbSizes();
            }
            catch
            {
            }

            try
            {
                rezilt.DbFileGroupSizes = GetDbFileGroupSizes();
            }
            catch
            {
            }

            try
            {
                // A connection string the builder cannot parse throws here and leaves all four
                // fields unset.
                SqlConnectionStringBuilder sqlConnectionStringBuilder = new SqlConnectionStringBuilder(DbContextBuilder.GetCurrentConnectionString());
                
                rezilt.DbSQLServerName = sqlConnectionStringBuilder.DataSource;
                rezilt.DbName = sqlConnectionStringBuilder.InitialCatalog;
                rezilt.DbUserName = sqlConnectionStringBuilder.UserID;
                // The builder returns an empty string when the connection string sets no password,
                // for example with integrated security.
                rezilt.DbUserPassword = sqlConnectionStringBuilder.Password;
            }
            catch
            {
            }

            return rezilt;
        }

        /// <summary>
        /// Получить версию базы данных
        /// </summary>
        public static string GetDbVersion()
        {
            try
            {
                // The context's own connection, so the query reaches the database the context uses;
                // this is the start's first access, so a missing database is created (and seeded) here.
                var context = DbContextBuilder.Build();
                context.Database.Initialize(false);
                using (var connection = context.Database.Connection)
                {
                    connection.Open();

                    if (connection.State == ConnectionState.Open)
                    {

                        var cmd = connection.CreateCommand();

                        cmd.CommandType = System.Data.CommandType.Text;
                        // The result comes back through a VARCHAR(50) output parameter, so no
                        // reader is needed and ExecuteNonQuery fills the value.
                        cmd.Parameters.Add(new SqlParameter("@res", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output });

                        cmd.CommandText = @"SELECT @res = [VERSION_NUMBER] FROM [dbo].[VERSION] where [ACTUAL] = 1";
                        cmd.ExecuteNonQuery();

                        // When no row matches, the variable is never assigned and stays NULL,
                        // which arrives as DBNull and yields null.
                        if (cmd.Parameters["@res"].Value != DBNull.Value)
                        {
                            return cmd.Parameters["@res"].Value.ToString();
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error(exp, "Ошибка получения версии базы данных");
                // Errors are logged and also shown in a modal box, which blocks the calling thread
                // until dismissed; this also happens when Fetch calls this method.
                MessageBox.Show("Ошибка получения версии базы данных:\n\n" + exp.Message, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached after an error, or when the opened connection does not report itself as
            // Open.
            return null;
        }

        /// <summary>
        /// Получить количество документов в базе данных
        /// </summary>
        public static string GetDbDocumentCount()
        {
            try
            {
                // The context's own connection, so the query reaches the database the context uses.
                using (var connection = DbContextBuilder.Build().Database.Connection)
                {
                    connection.Open();

                    if (connection.State == ConnectionState.Open)
                    {

                        var cmd = connection.CreateCommand();

                        cmd.CommandType = System.Data.CommandType.Text;
                        cmd.Parameters.Add(new SqlParameter("@res", SqlDbType.VarChar, 50) { Direction = ParameterDirection.Output });

                        cmd.CommandText = @"select @res = count(id) from docflow";
                        cmd.ExecuteNonQuery();

                        if (cmd.Parameters["@res"].Value != DBNull.Value)
                        {
                            return cmd.Parameters["@res"].Value.ToString();
                        }
                        else
                        {
                            return null;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                _logger.Error(exp, "Ошибка получения версии базы данных");
                MessageBox.Show("Ошибка получения версии базы данных:\n\n" + exp.Message, "Ошибка",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Builds a fixed-width text table: a header line, a 150-dash rule, then one line per
        /// database that sp_helpdb reports. On error, the list holds any lines already added
        /// followed by the exception message.
        /// </summary>
        private static List<string> GetDbSizes()
        {
            List<string> rezult = new List<string>();
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    // sp_helpdb's result set is captured into a temp table whose columns match its
                    // output, so the SELECT can choose and cast columns before the table is
                    // dropped in the same batch.
                    string query = @"CREATE TABLE #db_details (name nvarchar(128), db_size nvarchar(50),owner nvarchar(128)
                                    ,db_id int,created varchar(128),status nvarchar(2000),compatibility_level int)

                                    INSERT INTO #db_details EXEC sp_helpdb
                                    SELECT name, db_size, owner, cast(db_id as varchar(128)) as db_id, created, status
                                    FROM #db_details                                    

                                    DROP TABLE #db_details";

                    // SqlQuery is lazy, so the batch only runs when AddRange enumerates it, which
                    // happens while the context is still open.
                    var result = context.Database.SqlQuery<DbSize>(query);
                    // Each column is left-aligned and padded to 20 characters, or 60 for the
                    // status; longer values are not cut, so they push later columns out of line.
                    rezult.Add(string.Format("{0, -20} {1, -20} {2, -20} {3, -20} {4, -20} {5, -60}", "База", "Размер", "Владелец", "Id", "Создана", "Статус"));
                    rezult.Add(new string('-', 150));
                    rezult.AddRange(result.Select(dbSize => string.Format("{0, -20} {1, -20} {2, -20} {3, -20} {4, -20} {5, -60}", dbSize.name, dbSize.db_size, dbSize.owner, dbSize.db_id, dbSize.created, dbSize.status)));
                }
            }
            catch (Exception exp)
            {
                rezult.Add(exp.Message);
            }
            return rezult;
        }

        /// <summary>
        /// Same layout as GetDbSizes, with four columns and a 120-dash rule, giving one line per
        /// file of the current database.
        /// </summary>
        private static List<string> GetDbFileGroupSizes()
        {
            List<string> rezult = new List<string>();
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    // The LEFT JOIN keeps files that belong to no filegroup, such as the log file;
                    // their FileGroup_Name is null and prints as blank.
                    string query = @"SELECT fg.name AS [FileGroup_Name], sdf.name AS [File_Name], sdf.size/128 AS [Size_MB], sdf.physical_name as [File_physical_name] FROM sys.database_files sdf LEFT JOIN sys.filegroups fg ON sdf.data_space_id=fg.data_space_id order by fg.name, sdf.name";

                    var result = context.Database.SqlQuery<DbFileGroupSize>(query);
                    rezult.Add(string.Format("{0, -20} {1, -20} {2, -20} {3, -60}", "Группа", "Файл", "Размер (МБ)", "Имя на диске"));
                    rezult.Add(new string('-', 120));
                    rezult.AddRange(result.Select(fgSize => string.Format("{0, -20} {1, -20} {2, -20} {3, -60}", fgSize.FileGroup_Name, fgSize.File_Name, fgSize.Size_MB, fgSize.File_physical_name)));
                }
            }
            catch (Exception exp)
            {
                rezult.Add(exp.Message);
            }
            return rezult;
        }
        /// <summary>
        /// Returns (true, database name) when a context can be built and its connection reports a
        /// name, or (false, exception message) otherwise; this method opens no connection itself.
        /// </summary>
        public static (bool, string) CheckDbEnabled()
        {
            (bool rezult, string resultStat) rez = (true, string.Empty);
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    rez.resultStat = context.Database.Connection.Database;
                }
            }
            catch (Exception exp)
            {
                rez.rezult = false;
                rez.resultStat = (exp.Message);
            }
            return rez;
        }

        /// <summary>
        /// Returns the latest backup_finish_date that msdb records for the context's database. It
        /// returns null when no backup is recorded, the name matches no database, or the query
        /// fails, in which case the error is only logged.
        /// </summary>
        public static DateTime? GetLastBackupDate()
        {
            DateTime? rezult = null;
            try
            {
                using (var context = DbContextBuilder.Build())
                {
                    string dbName = context.Database.Connection.Database;

                    // The database name is bound as a parameter to @par1 rather than concatenated
                    // into the SQL text.
                    SqlParameter par1 = new SqlParameter("par1", dbName);

                    string query = @"select MAX(bus.backup_finish_date) AS LastBackUpTime
                                    FROM sys.sysdatabases sdb
                                    LEFT OUTER JOIN msdb.dbo.backupset bus ON bus.database_name = sdb.name
                                    where sdb.name = @par1
                                    GROUP BY sdb.Name ";

                    // With no backups, the LEFT JOIN leaves MAX as NULL; with no matching database
                    // there is no row at all, and FirstOrDefault also gives null.
                    rezult = context.Database.SqlQuery<DateTime?>(query, par1).FirstOrDefault();
                }
            }
            catch (Exception exp)
            {
                _logger.Error(exp, "Последний бекап");
            }
            return rezult;
        }

    }
}
