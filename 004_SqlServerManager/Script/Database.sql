-- The archive database; its files go to the folder given on the command line (-DBPATH), else to the server's default folder.
DECLARE @db_path nvarchar(260) = @@@db_path@@@;
IF @db_path IS NULL
    CREATE DATABASE [@@@db_name@@@];
ELSE
    EXEC (N'CREATE DATABASE [@@@db_name@@@] ON PRIMARY (NAME = N''@@@db_name@@@'', FILENAME = N''' + @db_path + N'@@@db_name@@@.mdf'')'
        + N' LOG ON (NAME = N''@@@db_name@@@_log'', FILENAME = N''' + @db_path + N'@@@db_name@@@_log.ldf'')');
