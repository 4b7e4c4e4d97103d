-- The settings read at start: without authorization the program signs in as admin; the user action log is on.
INSERT INTO [dbo].[Setting] ([Key], [Value], [DisplayName]) VALUES (N'NeedAuthorization', N'False', N'Авторизация в программе');
INSERT INTO [dbo].[Setting] ([Key], [Value], [DisplayName]) VALUES (N'UserActionLog', N'True', N'Журнал действий пользователя');
