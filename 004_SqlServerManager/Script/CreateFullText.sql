-- The full-text search of file texts (Media.InnerText), which FREETEXT queries read: the filegroup @@@FG1@@@ beside the
-- primary data file, the catalogue on it and the index keyed by the primary key of Media.
IF FILEGROUP_ID(N'@@@FG1@@@') IS NULL
BEGIN
    DECLARE @file nvarchar(260) = (SELECT physical_name FROM sys.database_files WHERE file_id = 1);
    SET @file = LEFT(@file, LEN(@file) - CHARINDEX(N'\', REVERSE(@file)) + 1) + N'@@@FG1@@@.ndf';
    DECLARE @sql nvarchar(max) = N'ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' ADD FILEGROUP [@@@FG1@@@];'
        + N' ALTER DATABASE ' + QUOTENAME(DB_NAME()) + N' ADD FILE (NAME = N''@@@FG1@@@'', FILENAME = N''' + @file + N''') TO FILEGROUP [@@@FG1@@@];';
    EXEC (@sql);
END
GO
CREATE FULLTEXT CATALOG [MediaCatalog] ON FILEGROUP [@@@FG1@@@] AS DEFAULT;
GO
DECLARE @pk sysname = (SELECT name FROM sys.indexes WHERE object_id = OBJECT_ID(N'dbo.Media') AND is_primary_key = 1);
DECLARE @sql nvarchar(max) = N'CREATE FULLTEXT INDEX ON [dbo].[Media] ([InnerText] LANGUAGE 1049) KEY INDEX ' + QUOTENAME(@pk)
    + N' ON ([MediaCatalog], FILEGROUP [@@@FG1@@@]);';
EXEC (@sql);
