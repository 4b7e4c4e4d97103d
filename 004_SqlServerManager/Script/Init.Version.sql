-- The database version that the programs compare with their own (and the setup with its Update scripts).
INSERT INTO [dbo].[VERSION] ([VERSION_NUMBER], [ACTUAL]) VALUES (N'1.0.0.0', 1);
