-- InsuranceProduct: the tables and stored procedures that Dratezo.Entity's InsuranceProductDataContext
-- maps and InsuranceDAL calls (SQL Server T-SQL); the SQL Server stand-in under stubs/SqlServerOnSqlite
-- runs this same file. ProductList.ProductTypeId holds a LifeInsuranceType value (FixedTime 0,
-- LifeTime 1, GuaranteeInvest 2, Endowment 3, Mixed 4). A LifeFee row gives, from BeginAge on, the
-- premium of one unit of cover for each way of paying; a fee is the insured amount times that premium.

CREATE DATABASE [InsuranceProduct];
GO
USE [InsuranceProduct];
GO
CREATE TABLE [dbo].[LifeFee] (
  [FeeId] int IDENTITY(1,1) NOT NULL,
  [ProductId] int NOT NULL,
  [BeginAge] int NOT NULL,
  [OneTime] decimal(18,2) NULL,
  [Pay3Year] decimal(18,2) NULL,
  [Pay5Year] decimal(18,2) NULL,
  [Pay10Year] decimal(18,2) NULL,
  [Pay15Year] decimal(18,2) NULL,
  [Pay20Year] decimal(18,2) NULL,
  [UntillRetire] decimal(18,2) NULL,
  CONSTRAINT [PK_LifeFee] PRIMARY KEY ([FeeId])
);
CREATE TABLE [dbo].[ProductList] (
  [ProductId] int IDENTITY(1,1) NOT NULL,
  [CompanyName] nvarchar(100) NOT NULL,
  [ProductName] nvarchar(200) NOT NULL,
  [ProductTypeId] tinyint NOT NULL,
  [InsureLimit] int NOT NULL,
  [Gender] bit NULL,
  [RetireAge] tinyint NULL,
  [Multiple] smallint NOT NULL,
  [Description] ntext NULL,
  CONSTRAINT [PK_ProductList] PRIMARY KEY ([ProductId])
);
-- Accident cover: the premium of one unit of cover, from BeginAmount on.
CREATE TABLE [dbo].[AccidentFee] (
  [FeeId] int IDENTITY(1,1) NOT NULL,
  [BeginAmount] int NOT NULL,
  [Fee] decimal(18,6) NOT NULL,
  CONSTRAINT [PK_AccidentFee] PRIMARY KEY ([FeeId])
);
-- Medical cover: the premium of one copy by sex, from BeginAge on.
CREATE TABLE [dbo].[MedicalFee] (
  [FeeId] int IDENTITY(1,1) NOT NULL,
  [Gender] bit NOT NULL,
  [BeginAge] int NOT NULL,
  [Fee] decimal(18,2) NOT NULL,
  CONSTRAINT [PK_MedicalFee] PRIMARY KEY ([FeeId])
);
GO

-- ---------- procedures ----------

CREATE PROCEDURE [dbo].[sp_GetPayMethod]
    @p_InsuranceType int
AS
    SET NOCOUNT ON;
    SELECT f.[FeeId], f.[ProductId], f.[BeginAge], f.[OneTime], f.[Pay3Year], f.[Pay5Year], f.[Pay10Year], f.[Pay15Year], f.[Pay20Year], f.[UntillRetire]
    FROM [dbo].[LifeFee] f
    JOIN [dbo].[ProductList] p ON p.[ProductId] = f.[ProductId]
    WHERE p.[ProductTypeId] = @p_InsuranceType
    ORDER BY p.[ProductId], f.[BeginAge];
GO
CREATE PROCEDURE [dbo].[sp_GetLifeTimeFee]
    @p_Gender bit,
    @p_Amount int,
    @p_CurrAge int,
    @p_PayMethod varchar(20),
    @p_Fee decimal(18,4) OUTPUT
AS
    -- Whole-life cover (LifeTime) for this sex and age.
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END
    FROM [dbo].[LifeFee] f
    JOIN [dbo].[ProductList] p ON p.[ProductId] = f.[ProductId]
    WHERE p.[ProductTypeId] = 1 AND (p.[Gender] IS NULL OR p.[Gender] = @p_Gender) AND f.[BeginAge] <= @p_CurrAge
    ORDER BY f.[BeginAge] DESC, p.[ProductId];
GO
CREATE PROCEDURE [dbo].[sp_GetFixedTimeFee]
    @p_Gender bit,
    @p_Amount int,
    @p_CurrAge int,
    @p_PayMethod varchar(20),
    @p_Fee decimal(18,4) OUTPUT
AS
    -- Term cover (FixedTime) for this sex and age.
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END
    FROM [dbo].[LifeFee] f
    JOIN [dbo].[ProductList] p ON p.[ProductId] = f.[ProductId]
    WHERE p.[ProductTypeId] = 0 AND (p.[Gender] IS NULL OR p.[Gender] = @p_Gender) AND f.[BeginAge] <= @p_CurrAge
    ORDER BY f.[BeginAge] DESC, p.[ProductId];
GO
CREATE PROCEDURE [dbo].[sp_GetEndowmentFee]
    @p_RetireAge int,
    @p_Amount int,
    @p_CurrAge int,
    @p_PayMethod varchar(20),
    @p_Fee decimal(18,4) OUTPUT
AS
    -- Endowment cover paying out from this retirement age.
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END
    FROM [dbo].[LifeFee] f
    JOIN [dbo].[ProductList] p ON p.[ProductId] = f.[ProductId]
    WHERE p.[ProductTypeId] = 3 AND (p.[RetireAge] IS NULL OR p.[RetireAge] = @p_RetireAge) AND f.[BeginAge] <= @p_CurrAge
    ORDER BY f.[BeginAge] DESC, p.[ProductId];
GO
CREATE PROCEDURE [dbo].[sp_GetGuaranteeInvestFee]
    @p_RetireAge int,
    @p_Amount int,
    @p_CurrAge int,
    @p_PayMethod varchar(20),
    @p_Fee decimal(18,4) OUTPUT
AS
    -- Investment-linked cover (GuaranteeInvest) paying out from this retirement age.
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END
    FROM [dbo].[LifeFee] f
    JOIN [dbo].[ProductList] p ON p.[ProductId] = f.[ProductId]
    WHERE p.[ProductTypeId] = 2 AND (p.[RetireAge] IS NULL OR p.[RetireAge] = @p_RetireAge) AND f.[BeginAge] <= @p_CurrAge
    ORDER BY f.[BeginAge] DESC, p.[ProductId];
GO
CREATE PROCEDURE [dbo].[sp_GetAccidentFee]
    @p_Amount int,
    @p_Fee decimal(18,4) OUTPUT
AS
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Amount * [Fee]
    FROM [dbo].[AccidentFee]
    WHERE [BeginAmount] <= @p_Amount
    ORDER BY [BeginAmount] DESC;
GO
CREATE PROCEDURE [dbo].[sp_GetMedicalFee]
    @p_Gender bit,
    @p_CurrAge int,
    @p_Copies int,
    @p_Fee decimal(18,4) OUTPUT
AS
    SET NOCOUNT ON;
    SELECT TOP 1 @p_Fee = @p_Copies * [Fee]
    FROM [dbo].[MedicalFee]
    WHERE [Gender] = @p_Gender AND [BeginAge] <= @p_CurrAge
    ORDER BY [BeginAge] DESC;
GO
