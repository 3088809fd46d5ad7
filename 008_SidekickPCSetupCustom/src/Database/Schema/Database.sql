-- SidekickPC local database: the tables and stored procedures the program reads and writes.
-- Run by the setup (DBCustomAction) on the new database, one batch per separator line.
USE [SidekickPC]
GO
CREATE TABLE [dbo].[ServiceData] (
    [ServiceDataName] varchar(50) NOT NULL PRIMARY KEY,
    [Platform] varchar(10) NULL,
    [Enabled] bit NOT NULL DEFAULT 1
)
GO
CREATE TABLE [dbo].[Language] (
    [LanguageID] varchar(10) NOT NULL PRIMARY KEY,
    [LanguageName] nvarchar(50) NOT NULL,
    [Enabled] bit NOT NULL DEFAULT 1,
    [OrderNumber] int NOT NULL DEFAULT 0
)
GO
CREATE TABLE [dbo].[BillOfMaterial] (
    [PNC] varchar(9) NOT NULL,
    [ELC] varchar(2) NOT NULL,
    [Prog] int NOT NULL,
    [Firmware] varchar(9) NOT NULL,
    [FirmwareRev] varchar(10) NOT NULL,
    [ServiceKit] varchar(20) NULL,
    [Plant] varchar(20) NULL,
    [BoardName] nvarchar(50) NULL,
    [Platform] varchar(10) NULL,
    [SpareCode] varchar(20) NULL,
    [SpareCodeTDS] varchar(20) NULL,
    [Product] nvarchar(50) NULL,
    [PncParCode] varchar(20) NULL,
    [PncParRev] varchar(10) NULL,
    [BmParCode] varchar(20) NULL,
    [BmParRev] varchar(10) NULL,
    PRIMARY KEY ([PNC], [ELC], [Prog], [Firmware], [FirmwareRev])
)
GO
-- Parameter files (PNC and bill-of-material parameters) referenced by code and revision.
CREATE TABLE [dbo].[ParameterFile] (
    [Code] varchar(20) NOT NULL,
    [Rev] varchar(10) NOT NULL,
    [Data] nvarchar(max) NULL,
    PRIMARY KEY ([Code], [Rev])
)
GO
CREATE TABLE [dbo].[BrandModel] (
    [PNC_ELC] varchar(11) NOT NULL PRIMARY KEY,
    [Model] nvarchar(50) NULL,
    [BrandName] nvarchar(50) NULL
)
GO
CREATE TABLE [dbo].[SpareBoard] (
    [SparePartCode] varchar(20) NOT NULL PRIMARY KEY,
    [Image] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[BoardHistory] (
    [BoardCode] varchar(20) NOT NULL,
    [SparePartCode] varchar(20) NOT NULL,
    [ReplacedSparePartCode] varchar(20) NULL,
    [Comment] nvarchar(255) NULL,
    [ModifiedDate] datetime NOT NULL
)
GO
CREATE TABLE [dbo].[ConnectionKitItem] (
    [PartCode] varchar(20) NOT NULL PRIMARY KEY,
    [Description] nvarchar(255) NULL,
    [Image] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[PlatformCKI] (
    [Platform] varchar(10) NOT NULL,
    [PartCode] varchar(20) NOT NULL,
    PRIMARY KEY ([Platform], [PartCode])
)
GO
CREATE TABLE [dbo].[Firmware] (
    [FirmwareResourceId] int NOT NULL PRIMARY KEY,
    [Firmware] varchar(9) NOT NULL,
    [FirmwareRev] varchar(10) NULL,
    [Platform] varchar(10) NOT NULL,
    [FirmwareFile] nvarchar(max) NULL,
    [Sdf] nvarchar(max) NULL,
    [ExtraInfo] nvarchar(max) NULL
)
GO
CREATE TABLE [dbo].[FirmwareCatalog] (
    [FirmwareResourceId] int NOT NULL,
    [FileANC] varchar(9) NOT NULL,
    [Lpd_PlatformName] varchar(50) NULL,
    [Model] nvarchar(50) NULL,
    [Board] nvarchar(50) NOT NULL,
    PRIMARY KEY ([FirmwareResourceId], [FileANC], [Board])
)
GO
CREATE TABLE [dbo].[DC_Firmware_Compatibility] (
    [CompatibilityGroup] varchar(20) NOT NULL,
    [Firmware] varchar(9) NOT NULL,
    [Platform] varchar(10) NOT NULL,
    PRIMARY KEY ([CompatibilityGroup], [Firmware], [Platform])
)
GO
CREATE TABLE [dbo].[FPrep_Configuration_Info] (
    [HWID] varchar(20) NULL,
    [FileANC] varchar(9) NOT NULL,
    [FileREV] varchar(10) NOT NULL,
    [ConfigurationANC] varchar(9) NOT NULL,
    [ConfigurationREV] varchar(10) NOT NULL,
    [BoardName] nvarchar(50) NULL,
    [OriginalFileName] nvarchar(255) NULL,
    PRIMARY KEY ([FileANC], [FileREV], [ConfigurationANC], [ConfigurationREV])
)
GO
CREATE TABLE [dbo].[ProgrammingLog] (
    [EventID] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    [UserName] nvarchar(50) NOT NULL,
    [EventDate] datetime NOT NULL,
    [EventType] varchar(10) NOT NULL,
    [LogCode] varchar(50) NULL,
    [Description] nvarchar(max) NULL,
    [ApplicationName] nvarchar(50) NULL,
    [ApplicationVersion] varchar(20) NULL,
    [WriteFlash] bit NULL,
    [AlwaysReplaceFirmware] bit NULL,
    [SkipVerifyAfterProgramming] bit NULL,
    [StoreIDData] bit NULL,
    [Brand] nvarchar(50) NULL,
    [Model] nvarchar(50) NULL,
    [PNCELC] varchar(11) NULL,
    [Prog] int NULL,
    [ServiceKit] varchar(20) NULL,
    [NakedBoardCode] varchar(20) NULL,
    [NakedBoardTDS] varchar(20) NULL,
    [NakedBoardFirmware] varchar(20) NULL,
    [MCF] varchar(30) NULL,
    [CCF] varchar(30) NULL,
    [ConfiguredBoardFirmware] varchar(20) NULL,
    [SerialNumber] int NULL,
    [ConfiguredBoardSN] varchar(50) NULL,
    [AlgorithmName] nvarchar(50) NULL,
    [CommSpeed] varchar(20) NULL
)
GO
CREATE TABLE [dbo].[Enumeration] (
    [ServiceDataName] varchar(50) NOT NULL,
    [EnumerationName] varchar(50) NOT NULL,
    [Description] nvarchar(255) NULL,
    PRIMARY KEY ([ServiceDataName], [EnumerationName])
)
GO
CREATE TABLE [dbo].[EnumerationItem] (
    [ServiceDataName] varchar(50) NOT NULL,
    [EnumerationName] varchar(50) NOT NULL,
    [ItemName] nvarchar(50) NOT NULL,
    [ItemCode] varchar(20) NOT NULL,
    [ItemValue] int NOT NULL,
    [Description] nvarchar(255) NULL,
    [IsDefault] bit NULL,
    [InsertBy] nvarchar(50) NULL,
    [InsertDate] datetime NULL,
    [ModifiedBy] nvarchar(50) NULL,
    [ModifiedDate] datetime NULL,
    PRIMARY KEY ([ServiceDataName], [EnumerationName], [ItemName], [ItemCode])
)
GO
CREATE TABLE [dbo].[EnumerationItemDisplay] (
    [ServiceDataName] varchar(50) NOT NULL,
    [EnumerationName] varchar(50) NOT NULL,
    [ItemName] nvarchar(50) NOT NULL,
    [ItemCode] varchar(20) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [ItemDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    [InsertBy] nvarchar(50) NULL,
    [InsertDate] datetime NULL,
    [ModifiedBy] nvarchar(50) NULL,
    [ModifiedDate] datetime NULL,
    PRIMARY KEY ([ServiceDataName], [EnumerationName], [ItemName], [ItemCode], [LanguageID])
)
GO
CREATE TABLE [dbo].[PhysicalMemoryReference] (
    [ServiceDataName] varchar(50) NOT NULL,
    [PMRName] varchar(50) NOT NULL,
    [PMRCode] varchar(20) NULL,
    [PMRDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    [PMRValue] int NULL,
    [ReferenceType] varchar(30) NOT NULL,
    [ReferenceSymbol] varchar(100) NULL,
    [OffSet] int NOT NULL DEFAULT 0,
    [PhysicalAddress] bigint NULL,
    [DataType] varchar(20) NOT NULL,
    [Units] nvarchar(20) NULL,
    [Items] int NOT NULL DEFAULT 1,
    [ShowMode] varchar(20) NOT NULL,
    [MinGraphLimit] float NOT NULL DEFAULT 0,
    [MaxGraphLimit] float NOT NULL DEFAULT 0,
    [MinValue] float NOT NULL DEFAULT 0,
    [MaxValue] float NOT NULL DEFAULT 0,
    [CheckThreshold] bit NOT NULL DEFAULT 0,
    [AcquisitionPeriod] int NOT NULL DEFAULT 1000,
    [EnumerationName] varchar(50) NULL,
    [ValPrecision] smallint NOT NULL DEFAULT 0,
    [ValMultiplier] float NOT NULL DEFAULT 1,
    [ValOffSet] float NOT NULL DEFAULT 0,
    [InverseRatio] bit NOT NULL DEFAULT 0,
    PRIMARY KEY ([ServiceDataName], [PMRName])
)
GO
CREATE TABLE [dbo].[PhysicalMemoryReferenceDisplay] (
    [ServiceDataName] varchar(50) NOT NULL,
    [PMRName] varchar(50) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [PMRDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    PRIMARY KEY ([ServiceDataName], [PMRName], [LanguageID])
)
GO
-- A bit field (BR) of a PMR: OffSet is the bit offset inside its PMR.
CREATE TABLE [dbo].[BitFieldReference] (
    [ServiceDataName] varchar(50) NOT NULL,
    [PMRName] varchar(50) NOT NULL,
    [BRName] varchar(50) NOT NULL,
    [BRDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    [ParentIndex] int NOT NULL DEFAULT 0,
    [OffSet] int NOT NULL DEFAULT 0,
    [NumberOfBits] int NOT NULL DEFAULT 1,
    [OrderNumber] int NOT NULL DEFAULT 0,
    [EnumerationName] varchar(50) NULL,
    PRIMARY KEY ([ServiceDataName], [PMRName], [BRName])
)
GO
CREATE TABLE [dbo].[BitFieldReferenceDisplay] (
    [ServiceDataName] varchar(50) NOT NULL,
    [PMRName] varchar(50) NOT NULL,
    [BRName] varchar(50) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [BRDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    PRIMARY KEY ([ServiceDataName], [PMRName], [BRName], [LanguageID])
)
GO
CREATE TABLE [dbo].[Command] (
    [CommandName] nvarchar(50) NOT NULL PRIMARY KEY,
    [AssemblyFileName] nvarchar(255) NULL,
    [Assembly] varbinary(max) NULL,
    [Hash] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[Event] (
    [EventName] nvarchar(50) NOT NULL PRIMARY KEY,
    [Description] nvarchar(255) NULL
)
GO
CREATE TABLE [dbo].[DiagnosticTest] (
    [ServiceDataName] varchar(50) NOT NULL,
    [TestName] nvarchar(50) NOT NULL,
    [TestDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    [OrderNumber] int NOT NULL DEFAULT 0,
    [InsertBy] nvarchar(50) NULL,
    [InsertDate] datetime NULL,
    [ModifiedBy] nvarchar(50) NULL,
    [ModifiedDate] datetime NULL,
    PRIMARY KEY ([ServiceDataName], [TestName])
)
GO
CREATE TABLE [dbo].[DiagnosticTestDisplay] (
    [ServiceDataName] varchar(50) NOT NULL,
    [TestName] nvarchar(50) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [TestDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    PRIMARY KEY ([ServiceDataName], [TestName], [LanguageID])
)
GO
CREATE TABLE [dbo].[DiagnosticTestCommand] (
    [TestName] nvarchar(50) NOT NULL,
    [ServiceDataName] varchar(50) NOT NULL,
    [CommandName] nvarchar(50) NOT NULL,
    [EventName] nvarchar(50) NOT NULL,
    [InsertBy] nvarchar(50) NULL,
    [InsertDate] datetime NULL,
    [ModifiedBy] nvarchar(50) NULL,
    [ModifiedDate] datetime NULL,
    [ParameterValue] float NULL,
    PRIMARY KEY ([TestName], [ServiceDataName], [CommandName], [EventName])
)
GO
-- A troubleshooting procedure is linked to the alarm value (PMRValue) of a PMR.
CREATE TABLE [dbo].[TroubleshootingProcedure] (
    [ServiceDataName] varchar(50) NOT NULL,
    [ProcedureName] nvarchar(50) NOT NULL,
    [ProcedureDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    [PMRName] varchar(50) NULL,
    [PMRValue] float NULL,
    PRIMARY KEY ([ServiceDataName], [ProcedureName])
)
GO
CREATE TABLE [dbo].[TroubleshootingProcedureDisplay] (
    [ServiceDataName] varchar(50) NOT NULL,
    [ProcedureName] nvarchar(50) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [ProcedureDisplayName] nvarchar(100) NULL,
    [Description] nvarchar(255) NULL,
    PRIMARY KEY ([ServiceDataName], [ProcedureName], [LanguageID])
)
GO
CREATE TABLE [dbo].[TroubleshootingProcedureStep] (
    [ServiceDataName] varchar(50) NOT NULL,
    [ProcedureName] nvarchar(50) NOT NULL,
    [StepName] nvarchar(50) NOT NULL,
    [FirstStep] bit NOT NULL DEFAULT 0,
    [NextStepYes] nvarchar(50) NULL,
    [NextStepNo] nvarchar(50) NULL,
    PRIMARY KEY ([ServiceDataName], [ProcedureName], [StepName])
)
GO
CREATE TABLE [dbo].[TroubleshootingStep] (
    [StepName] nvarchar(50) NOT NULL PRIMARY KEY,
    [DialogTitle] nvarchar(100) NULL,
    [Instructions] nvarchar(max) NULL,
    [Image] varbinary(max) NULL,
    [DetailedImage] varbinary(max) NULL
)
GO
CREATE TABLE [dbo].[TroubleshootingStepDisplay] (
    [StepName] nvarchar(50) NOT NULL,
    [LanguageID] varchar(10) NOT NULL,
    [DialogTitle] nvarchar(100) NULL,
    [Instructions] nvarchar(max) NULL,
    PRIMARY KEY ([StepName], [LanguageID])
)
GO
CREATE TABLE [dbo].[TroubleshootingStepCommand] (
    [CommandName] nvarchar(50) NOT NULL,
    [StepName] nvarchar(50) NOT NULL,
    [EventName] nvarchar(50) NOT NULL,
    [ParameterValue] float NULL,
    PRIMARY KEY ([CommandName], [StepName], [EventName])
)
GO
CREATE PROCEDURE [dbo].[GetPlatformByFirmware] @firmware varchar(9)
AS
SELECT DISTINCT [Platform] FROM [Firmware] WHERE [Firmware] = @firmware
GO
CREATE PROCEDURE [dbo].[LookupInBillOfMaterial] @pnc varchar(9), @elc varchar(2)
AS
SELECT * FROM [BillOfMaterial] WHERE [PNC] = @pnc AND [ELC] = @elc ORDER BY [Prog]
GO
CREATE PROCEDURE [dbo].[GetSymbolsFromDataBase] @firmware varchar(9), @platform varchar(10)
AS
SELECT [ExtraInfo] FROM [Firmware] WHERE [Firmware] = @firmware AND [Platform] = @platform
GO
CREATE PROCEDURE [dbo].[GetSdfByFirmwareAndPlatform] @Firmware varchar(9), @Platform varchar(10)
AS
SELECT [Sdf] FROM [Firmware] WHERE [Firmware] = @Firmware AND [Platform] = @Platform
GO
CREATE PROCEDURE [dbo].[GetBoardNameFrom_FPrep_Configuration_Info] @fwANC varchar(9), @fwREV varchar(10), @cfgANC varchar(9), @cfgREV varchar(10)
AS
SELECT [BoardName] FROM [FPrep_Configuration_Info]
WHERE [FileANC] = @fwANC AND [FileREV] = @fwREV AND [ConfigurationANC] = @cfgANC AND [ConfigurationREV] = @cfgREV
GO
-- The configuration a detected firmware is set up with; the detected configuration, when it is
-- one of them, comes first.
CREATE PROCEDURE [dbo].[GetConfigurationANCFrom_FPrep_Configuration_Info] @fwANC varchar(9), @fwREV varchar(10), @cfgANC varchar(9), @cfgREV varchar(10)
AS
SELECT [ConfigurationANC], [ConfigurationREV] FROM [FPrep_Configuration_Info]
WHERE [FileANC] = @fwANC AND [FileREV] = @fwREV
ORDER BY CASE WHEN [ConfigurationANC] = @cfgANC AND [ConfigurationREV] = @cfgREV THEN 0 ELSE 1 END
GO
-- The rows the Bridge programmer takes (BridgeDataSet.BridgeDataTable).
CREATE VIEW [dbo].[BridgeData]
AS
SELECT B.[PNC], B.[ELC], B.[Prog], B.[Platform], B.[Firmware] AS [FirmwareCode], B.[SpareCode] AS [BoardCode],
       F.[FirmwareFile] AS [Firmware], F.[Sdf], F.[ExtraInfo], P.[Data] AS [PncParData], M.[Data] AS [BmParData],
       B.[FirmwareRev], B.[ServiceKit]
FROM [BillOfMaterial] B
INNER JOIN [Firmware] F ON F.[Firmware] = B.[Firmware] AND F.[Platform] = B.[Platform]
LEFT JOIN [ParameterFile] P ON P.[Code] = B.[PncParCode] AND P.[Rev] = B.[PncParRev]
LEFT JOIN [ParameterFile] M ON M.[Code] = B.[BmParCode] AND M.[Rev] = B.[BmParRev]
GO
CREATE PROCEDURE [dbo].[GetBridgeDataSetFromSkc] @ServiceKit varchar(20)
AS
SELECT [PNC], [ELC], [Prog], [Platform], [FirmwareCode], [BoardCode], [Firmware], [Sdf], [ExtraInfo], [PncParData], [BmParData], [FirmwareRev]
FROM [BridgeData] WHERE [ServiceKit] = @ServiceKit ORDER BY [PNC], [ELC], [Prog]
GO
CREATE PROCEDURE [dbo].[GetBridgeDataSetFromDrawingCode] @DrawingCode varchar(20)
AS
SELECT [PNC], [ELC], [Prog], [Platform], [FirmwareCode], [BoardCode], [Firmware], [Sdf], [ExtraInfo], [PncParData], [BmParData], [FirmwareRev]
FROM [BridgeData] WHERE [BoardCode] = @DrawingCode ORDER BY [PNC], [ELC], [Prog]
GO
-- Empties the reference data before a full update reloads it; the programming log stays.
CREATE PROCEDURE [dbo].[TruncateTableData]
AS
DELETE FROM [ServiceData]
DELETE FROM [Language]
DELETE FROM [BillOfMaterial]
DELETE FROM [ParameterFile]
DELETE FROM [BrandModel]
DELETE FROM [SpareBoard]
DELETE FROM [ConnectionKitItem]
DELETE FROM [PlatformCKI]
DELETE FROM [Firmware]
DELETE FROM [FirmwareCatalog]
DELETE FROM [DC_Firmware_Compatibility]
DELETE FROM [FPrep_Configuration_Info]
DELETE FROM [Enumeration]
DELETE FROM [EnumerationItem]
DELETE FROM [EnumerationItemDisplay]
DELETE FROM [PhysicalMemoryReference]
DELETE FROM [PhysicalMemoryReferenceDisplay]
DELETE FROM [BitFieldReference]
DELETE FROM [BitFieldReferenceDisplay]
DELETE FROM [Command]
DELETE FROM [Event]
DELETE FROM [DiagnosticTest]
DELETE FROM [DiagnosticTestDisplay]
DELETE FROM [DiagnosticTestCommand]
DELETE FROM [TroubleshootingProcedure]
DELETE FROM [TroubleshootingProcedureDisplay]
DELETE FROM [TroubleshootingProcedureStep]
DELETE FROM [TroubleshootingStep]
DELETE FROM [TroubleshootingStepDisplay]
DELETE FROM [TroubleshootingStepCommand]
GO
CREATE PROCEDURE [dbo].[GetEnumerationItemByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT E.[ServiceDataName], E.[EnumerationName], E.[ItemName], E.[ItemCode], E.[ItemValue],
       ISNULL(D.[ItemDisplayName], E.[ItemName]) AS [ItemDisplayName], ISNULL(D.[Description], E.[Description]) AS [Description],
       E.[IsDefault], E.[InsertBy], E.[InsertDate], E.[ModifiedBy], E.[ModifiedDate]
FROM [EnumerationItem] E
LEFT JOIN [EnumerationItemDisplay] D ON D.[ServiceDataName] = E.[ServiceDataName] AND D.[EnumerationName] = E.[EnumerationName]
     AND D.[ItemName] = E.[ItemName] AND D.[ItemCode] = E.[ItemCode] AND D.[LanguageID] = @languageID
WHERE E.[ServiceDataName] = @serviceDataName
GO
CREATE PROCEDURE [dbo].[GetPhysicalMemoryReferenceByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT P.[ServiceDataName], P.[PMRName], P.[PMRCode], ISNULL(D.[PMRDisplayName], P.[PMRDisplayName]) AS [PMRDisplayName],
       ISNULL(D.[Description], P.[Description]) AS [Description], P.[PMRValue], P.[ReferenceType], P.[ReferenceSymbol], P.[OffSet],
       P.[PhysicalAddress], P.[DataType], P.[Units], P.[Items], P.[ShowMode], P.[MinGraphLimit], P.[MaxGraphLimit], P.[MinValue],
       P.[MaxValue], P.[CheckThreshold], P.[AcquisitionPeriod], P.[EnumerationName], P.[ValPrecision], P.[ValMultiplier],
       P.[ValOffSet], P.[InverseRatio]
FROM [PhysicalMemoryReference] P
LEFT JOIN [PhysicalMemoryReferenceDisplay] D ON D.[ServiceDataName] = P.[ServiceDataName] AND D.[PMRName] = P.[PMRName] AND D.[LanguageID] = @languageID
WHERE P.[ServiceDataName] = @serviceDataName
GO
CREATE PROCEDURE [dbo].[GetBitFieldReferenceByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT B.[ServiceDataName], B.[PMRName], B.[BRName], ISNULL(D.[BRDisplayName], B.[BRDisplayName]) AS [BRDisplayName],
       ISNULL(D.[Description], B.[Description]) AS [Description], B.[ParentIndex], B.[OffSet], B.[NumberOfBits], B.[OrderNumber], B.[EnumerationName]
FROM [BitFieldReference] B
LEFT JOIN [BitFieldReferenceDisplay] D ON D.[ServiceDataName] = B.[ServiceDataName] AND D.[PMRName] = B.[PMRName] AND D.[BRName] = B.[BRName] AND D.[LanguageID] = @languageID
WHERE B.[ServiceDataName] = @serviceDataName
GO
-- Every PMR of a service data (BRName null) followed by its bit fields, which take their PMR's
-- memory data and their own bit offset (MemoryOffSet) and bit count.
CREATE PROCEDURE [dbo].[GetPmrBrByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT P.[ServiceDataName], P.[PMRName], P.[PMRCode], ISNULL(D.[PMRDisplayName], P.[PMRDisplayName]) AS [PMRDisplayName],
       ISNULL(D.[Description], P.[Description]) AS [Description], P.[PMRValue], P.[ReferenceType], P.[ReferenceSymbol],
       P.[OffSet] AS [MemoryOffSet], P.[PhysicalAddress], P.[DataType], P.[Units], P.[Items], P.[ShowMode], P.[MinGraphLimit],
       P.[MaxGraphLimit], P.[MinValue], P.[MaxValue], P.[CheckThreshold], P.[AcquisitionPeriod], P.[EnumerationName],
       P.[ValPrecision], P.[ValMultiplier], P.[ValOffSet], P.[InverseRatio], CAST('' AS nvarchar(100)) AS [PMRDisplayValue],
       CAST(0 AS float) AS [PMREngUnitValue], CAST(NULL AS varchar(50)) AS [BRName], CAST(NULL AS int) AS [ParentIndex],
       CAST(NULL AS int) AS [NumberOfBits], 0 AS [OrderNumber]
FROM [PhysicalMemoryReference] P
LEFT JOIN [PhysicalMemoryReferenceDisplay] D ON D.[ServiceDataName] = P.[ServiceDataName] AND D.[PMRName] = P.[PMRName] AND D.[LanguageID] = @languageID
WHERE P.[ServiceDataName] = @serviceDataName
UNION ALL
SELECT B.[ServiceDataName], B.[PMRName], P.[PMRCode], ISNULL(D.[BRDisplayName], B.[BRDisplayName]),
       ISNULL(D.[Description], B.[Description]), P.[PMRValue], P.[ReferenceType], P.[ReferenceSymbol],
       B.[OffSet], P.[PhysicalAddress], P.[DataType], P.[Units], P.[Items], P.[ShowMode], P.[MinGraphLimit],
       P.[MaxGraphLimit], P.[MinValue], P.[MaxValue], P.[CheckThreshold], P.[AcquisitionPeriod], ISNULL(B.[EnumerationName], P.[EnumerationName]),
       P.[ValPrecision], P.[ValMultiplier], P.[ValOffSet], P.[InverseRatio], '', 0, B.[BRName], B.[ParentIndex],
       B.[NumberOfBits], B.[OrderNumber]
FROM [BitFieldReference] B
INNER JOIN [PhysicalMemoryReference] P ON P.[ServiceDataName] = B.[ServiceDataName] AND P.[PMRName] = B.[PMRName]
LEFT JOIN [BitFieldReferenceDisplay] D ON D.[ServiceDataName] = B.[ServiceDataName] AND D.[PMRName] = B.[PMRName] AND D.[BRName] = B.[BRName] AND D.[LanguageID] = @languageID
WHERE B.[ServiceDataName] = @serviceDataName
GO
CREATE PROCEDURE [dbo].[GetDiagnosticTestByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT T.[ServiceDataName], T.[TestName], ISNULL(D.[TestDisplayName], ISNULL(T.[TestDisplayName], T.[TestName])) AS [TestDisplayName],
       ISNULL(D.[Description], T.[Description]) AS [Description], T.[OrderNumber], T.[InsertBy], T.[InsertDate], T.[ModifiedBy], T.[ModifiedDate]
FROM [DiagnosticTest] T
LEFT JOIN [DiagnosticTestDisplay] D ON D.[ServiceDataName] = T.[ServiceDataName] AND D.[TestName] = T.[TestName] AND D.[LanguageID] = @languageID
WHERE T.[ServiceDataName] = @serviceDataName
GO
CREATE PROCEDURE [dbo].[GetTroubleshootingProcedureByServiceDataName] @serviceDataName varchar(50), @languageID varchar(10)
AS
SELECT T.[ServiceDataName], T.[ProcedureName], ISNULL(D.[ProcedureDisplayName], ISNULL(T.[ProcedureDisplayName], T.[ProcedureName])) AS [ProcedureDisplayName],
       ISNULL(D.[Description], T.[Description]) AS [Description], T.[PMRName], T.[PMRValue]
FROM [TroubleshootingProcedure] T
LEFT JOIN [TroubleshootingProcedureDisplay] D ON D.[ServiceDataName] = T.[ServiceDataName] AND D.[ProcedureName] = T.[ProcedureName] AND D.[LanguageID] = @languageID
WHERE T.[ServiceDataName] = @serviceDataName
GO
CREATE PROCEDURE [dbo].[GetTroubleshootingStepByLanguageID] @languageID varchar(10)
AS
SELECT S.[StepName], ISNULL(D.[DialogTitle], S.[DialogTitle]) AS [DialogTitle], ISNULL(D.[Instructions], S.[Instructions]) AS [Instructions],
       S.[Image], S.[DetailedImage]
FROM [TroubleshootingStep] S
LEFT JOIN [TroubleshootingStepDisplay] D ON D.[StepName] = S.[StepName] AND D.[LanguageID] = @languageID
GO
CREATE PROCEDURE [dbo].[GetTroubleshootingStepCommandByStepEventName] @stepName nvarchar(50), @eventName nvarchar(50)
AS
SELECT [CommandName], [StepName], [EventName], [ParameterValue] FROM [TroubleshootingStepCommand]
WHERE [StepName] = @stepName AND [EventName] = @eventName
GO
