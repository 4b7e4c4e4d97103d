-- The program's administrator admin (UserType 1 = Admin; the password admin kept as LoginFactory checks it) with the
-- two Bank of Russia correspondence roles.
INSERT INTO [dbo].[User] ([UserName], [UserPassword], [FirstName], [UserType], [Enabled], [DomainUser])
VALUES (N'admin', N'2CSU8F1pF7oC96qilonMtES7c/IDgIdssF0fN1N7eJI=', N'Администратор', 1, 1, 0);
INSERT INTO [dbo].[Role] ([Name], [Alias], [RoleType], [Enabled]) VALUES (N'Корреспонденция Банка России', N'CorrespondenceBankOfRussia', 0, 1);
INSERT INTO [dbo].[Role] ([Name], [Alias], [RoleType], [Enabled]) VALUES (N'Конфиденциальная корреспонденция Банка России', N'ConfidentialCorrespondenceBankOfRussia', 0, 1);
INSERT INTO [dbo].[UserRole] ([RoleId], [UserId], [OrderNum])
SELECT r.[Id], u.[ID], 1 FROM [dbo].[Role] r, [dbo].[User] u WHERE r.[Alias] = N'CorrespondenceBankOfRussia' AND u.[UserName] = N'admin';
INSERT INTO [dbo].[UserRole] ([RoleId], [UserId], [OrderNum])
SELECT r.[Id], u.[ID], 2 FROM [dbo].[Role] r, [dbo].[User] u WHERE r.[Alias] = N'ConfidentialCorrespondenceBankOfRussia' AND u.[UserName] = N'admin';
