USE [SidekickPC]
DECLARE @db sysname = DB_NAME()
IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'SidekickPCUser')
    CREATE LOGIN [SidekickPCUser] WITH PASSWORD=N'SidekickPCUser', DEFAULT_DATABASE=[SidekickPC], CHECK_EXPIRATION=OFF, CHECK_POLICY=OFF
ELSE
    EXEC sp_defaultdb @loginame = N'SidekickPCUser', @defdb = @db
EXEC sp_grantdbaccess 'SidekickPCUser','SidekickPCUser'
EXEC sp_addrolemember 'db_owner','SidekickPCUser'
