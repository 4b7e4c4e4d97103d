-- The programs' user @UserName reads, writes and deletes the rows of every table of the schema dbo.
DECLARE @sql nvarchar(max) = N'GRANT SELECT, INSERT, UPDATE, DELETE ON SCHEMA::[dbo] TO ' + QUOTENAME(@UserName) + N';';
EXEC (@sql);
