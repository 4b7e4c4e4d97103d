using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;

namespace RENBERIO.QuasaNex.Backup
{
    /// <summary>
    /// Backup, restore and user mapping on SQL Server. Names and paths go to the server as
    /// parameters; every error is thrown to the form, which shows it.
    /// </summary>
    public class DbHelper
    {
        /// <summary>
        /// Backs the database up to name_yyyyMMdd_HHmmss.bak. With dir null the file name is
        /// relative, so SQL Server writes it to its default backup folder.
        /// </summary>
        public void DoBackup(ConnectInfo obj, string dir)
        {
            string file = obj.Name + "_" + DateTime.Now.ToString("yyyyMMdd_HHmmss") + ".bak";
            Execute(obj.ConnectionString, "BACKUP DATABASE @db TO DISK = @file WITH INIT",
                    new SqlParameter("@db", obj.Name), new SqlParameter("@file", dir == null ? file : Path.Combine(dir, file)));
        }

        /// <summary>
        /// Restores dbName from backupPath, replacing it if it exists. Each file of the backup is
        /// moved to dir, or with dir null to the server's default data and log folders, under
        /// dbName_logicalname.
        /// </summary>
        public void DoRestore(ConnectInfo obj, string backupPath, string dir, string dbName)
        {
            string master = new SqlConnectionStringBuilder(obj.ConnectionString) { InitialCatalog = "master" }.ConnectionString;
            List<SqlParameter> pars = new List<SqlParameter> { new SqlParameter("@db", dbName), new SqlParameter("@file", backupPath) };
            string sql = "RESTORE DATABASE @db FROM DISK = @file WITH REPLACE";

            DataTable files = Query(master, "RESTORE FILELISTONLY FROM DISK = @file", new SqlParameter("@file", backupPath));
            DataTable defaults = Query(master, "SELECT CONVERT(nvarchar(260), SERVERPROPERTY('InstanceDefaultDataPath')) AS D, CONVERT(nvarchar(260), SERVERPROPERTY('InstanceDefaultLogPath')) AS L");
            for (int i = 0; i < files.Rows.Count; i++)
            {
                DataRow row = files.Rows[i];
                bool isLog = Convert.ToString(row["Type"]) == "L";
                string folder = dir ?? Convert.ToString(defaults.Rows[0][isLog ? "L" : "D"]);
                string name = dbName + "_" + row["LogicalName"] + Path.GetExtension(Convert.ToString(row["PhysicalName"]));
                sql += ", MOVE @l" + i + " TO @p" + i;
                pars.Add(new SqlParameter("@l" + i, row["LogicalName"]));
                pars.Add(new SqlParameter("@p" + i, Path.Combine(folder, name)));
            }
            Execute(master, sql, pars.ToArray());
        }

        /// <summary>
        /// The name of the database stored in the backup file.
        /// </summary>
        public string GetBackupDbName(string connString, string backupPath)
        {
            DataTable header = Query(connString, "RESTORE HEADERONLY FROM DISK = @file", new SqlParameter("@file", backupPath));
            return Convert.ToString(header.Rows[0]["DatabaseName"]);
        }

        /// <summary>
        /// Links the user of database dbName to the server login of the same name, as a restore on
        /// another server leaves it unlinked.
        /// </summary>
        public void MapLogin(string connString, string dbName, string userName)
        {
            string cs = new SqlConnectionStringBuilder(connString) { InitialCatalog = dbName }.ConnectionString;
            using (SqlConnection conn = new SqlConnection(cs))
            using (SqlCommand cmd = new SqlCommand("sp_change_users_login", conn) { CommandType = CommandType.StoredProcedure })
            {
                cmd.Parameters.AddWithValue("@Action", "Auto_Fix");
                cmd.Parameters.AddWithValue("@UserNamePattern", userName);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static void Execute(string connString, string sql, params SqlParameter[] pars)
        {
            using (SqlConnection conn = new SqlConnection(connString))
            using (SqlCommand cmd = new SqlCommand(sql, conn) { CommandTimeout = 0 })
            {
                cmd.Parameters.AddRange(pars);
                conn.Open();
                cmd.ExecuteNonQuery();
            }
        }

        private static DataTable Query(string connString, string sql, params SqlParameter[] pars)
        {
            DataTable table = new DataTable();
            using (SqlDataAdapter adapter = new SqlDataAdapter(sql, connString))
            {
                adapter.SelectCommand.Parameters.AddRange(pars);
                adapter.Fill(table);
            }
            return table;
        }
    }
}
