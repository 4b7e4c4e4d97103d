/*
 * Loads id arrays into the SQL Server temp table #TempIds with SqlBulkCopy, so that SQL can join
 * against them. Both methods are private static helpers that work on the SafeKeepEntities
 * connection, and the temp table lives only in that connection's session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;

namespace RalleRo.Data.Factories.FactFindFile
{
    internal class TempTable
    {
        static void CreateTmpTable(SafeKeepEntities db, long[] mediaTextIds, System.Data.Entity.DbContextTransaction transaction)
        {
            // The connection is opened here if needed, so the CREATE TABLE, the bulk copy and the
            // query all run in one session and can see #TempIds.
            var connection = (SqlConnection)db.Database.Connection;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
            }

            db.Database.ExecuteSqlCommand("CREATE TABLE #TempIds (Id bigint PRIMARY KEY)");

            // Passing the underlying transaction runs the bulk copy inside the caller's
            // transaction. The PRIMARY KEY makes a repeated id in mediaTextIds fail the copy.
            using (var bulkCopy = new SqlBulkCopy(connection, SqlBulkCopyOptions.Default, (SqlTransaction)transaction.UnderlyingTransaction))
            {
                bulkCopy.DestinationTableName = "#TempIds";

                var table = new DataTable();
                table.Columns.Add("Id", typeof(long));

                foreach (var id in mediaTextIds)
                {
                    table.Rows.Add(id);
                }

                bulkCopy.WriteToServer(table);
            }

            // SqlQuery returns an enumerable, so after AsQueryable the DocRoot filter, the sort
            // and the paging run in memory over every joined row. Skip(100).Take(50) keeps rows
            // 101 to 150 by FileName.
            var medias = db.Media.SqlQuery(@"
                SELECT u.* 
                FROM Media u 
                INNER JOIN #TempIds t ON u.Id = t.Id")
                .AsQueryable()
                .Where(u => u.DocRoot)
                .OrderBy(u => u.FileName)
                .Skip(100)
                .Take(50)
                .ToList()
                ;

            // Commits the caller's transaction here, so no later work by the caller belongs to it.
            transaction.Commit();
        }

        static bool BulkCopyToTemp(SafeKeepEntities db, long[] mediaText)
        {
            var tempTableName = "#TempIds";
        
            // Any failure, from opening the connection through the copy, returns false and logs
            // nothing.
            try
            {
                db.Database.Connection.Open();
                db.Database.ExecuteSqlCommand($"CREATE TABLE {tempTableName} (Id bigint PRIMARY KEY)");
                var table = new DataTable();
                table.Columns.Add("Id", typeof(long));
        
                foreach (var id in mediaText)
                {
                    int i = (int)id;
                    table.Rows.Add(i);
                }
        
                // Built on the open connection, the bulk copy shares its session, and a #
                // temp table made on that connection is local to that session.
                using (var bulkCopy = new SqlBulkCopy((SqlConnection)db.Database.Connection))
                {
                    bulkCopy.DestinationTableName = tempTableName;
                    bulkCopy.WriteToServer(table);
                }
        
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        
    }
}
