IF EXISTS (SELECT * FROM sys.server_principals WHERE name = N'SidekickPCUser')
    DROP LOGIN [SidekickPCUser]
