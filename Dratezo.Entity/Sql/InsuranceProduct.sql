-- InsuranceProduct: the tables and stored procedures that Dratezo.Entity's InsuranceProductDataContext
-- maps and InsuranceDAL calls (SQL Server T-SQL); the SQL Server stand-in under stubs/SqlServerOnSqlite
-- runs this same file. ProductList.ProductTypeId holds a LifeInsuranceType value (FixedTime 0,
-- LifeTime 1, GuaranteeInvest 2, Endowment 3, Mixed 4). A LifeFee row gives, from BeginAge on, the
-- premium of 1000 yuan of cover for each way of paying (每千元保额保费: the single premium for OneTime,
-- else the yearly one); a fee is the insured amount in yuan / 1000 times that premium.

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
-- The products the insurance dialogs list (LifeInsuranceDlg shows the first product's Description of
-- the type chosen and offers the pay methods of its first fee row), with their fees: term and whole
-- life by sex (Gender 1 is a man), the pension products by the age their pension starts (NULL: any
-- other), the mixed product (priced as Endowment by InsuranceGroup). Medical cover per copy by sex
-- and age; accident cover 1 per 1000 yuan of cover a year.
INSERT INTO [dbo].[ProductList] ([CompanyName], [ProductName], [ProductTypeId], [InsureLimit], [Gender], [RetireAge], [Multiple], [Description]) VALUES
(N'示例人寿', N'定期寿险（男）', 0, 500, 1, NULL, 1, N'定期寿险：保障至70岁，身故或全残给付保险金额，无现金价值；男女费率不同。'),
(N'示例人寿', N'定期寿险（女）', 0, 500, 0, NULL, 1, N'定期寿险：保障至70岁，身故或全残给付保险金额，无现金价值；男女费率不同。'),
(N'示例人寿', N'终身寿险（男）', 1, 500, 1, NULL, 1, N'终身寿险：保障终身，身故或全残给付保险金额，有现金价值；男女费率不同。'),
(N'示例人寿', N'终身寿险（女）', 1, 500, 0, NULL, 1, N'终身寿险：保障终身，身故或全残给付保险金额，有现金价值；男女费率不同。'),
(N'示例人寿', N'投资连结保险', 2, 500, NULL, NULL, 1, N'投资型保险：保证退休时给付保险金额，另有投资账户收益；身故给付保险金额与账户价值较大者。'),
(N'示例人寿', N'养老年金保险（60岁领取）', 3, 500, NULL, 60, 1, N'养老保险：自退休年龄起按年领取养老金，保险金额为领取总额；退休前身故退还所交保费。'),
(N'示例人寿', N'养老年金保险（约定年龄领取）', 3, 500, NULL, NULL, 1, N'养老保险：自退休年龄起按年领取养老金，保险金额为领取总额；退休前身故退还所交保费。'),
(N'示例人寿', N'两全保险', 4, 500, NULL, NULL, 1, N'两全保险：生存至满期给付保险金额，期内身故或全残亦给付保险金额。');
INSERT INTO [dbo].[LifeFee] ([ProductId], [BeginAge], [OneTime], [Pay3Year], [Pay5Year], [Pay10Year], [Pay15Year], [Pay20Year], [UntillRetire]) VALUES
(1, 0, 40.00, 14.40, 9.20, 5.00, 3.60, 2.92, 2.40),
(1, 30, 60.00, 21.60, 13.80, 7.50, 5.40, 4.38, 4.20),
(1, 40, 90.00, 32.40, 20.70, 11.25, 8.10, 6.57, 7.65),
(1, 50, 130.00, 46.80, 29.90, 16.25, 11.70, 9.49, 16.25),
(2, 0, 28.00, 10.08, 6.44, 3.50, 2.52, 2.04, 1.68),
(2, 30, 42.00, 15.12, 9.66, 5.25, 3.78, 3.07, 2.94),
(2, 40, 63.00, 22.68, 14.49, 7.88, 5.67, 4.60, 5.36),
(2, 50, 91.00, 32.76, 20.93, 11.38, 8.19, 6.64, 11.38),
(3, 0, 250.00, 90.00, 57.50, 31.25, 22.50, 18.25, 15.00),
(3, 30, 330.00, 118.80, 75.90, 41.25, 29.70, 24.09, 23.10),
(3, 40, 430.00, 154.80, 98.90, 53.75, 38.70, 31.39, 36.55),
(3, 50, 550.00, 198.00, 126.50, 68.75, 49.50, 40.15, 68.75),
(4, 0, 220.00, 79.20, 50.60, 27.50, 19.80, 16.06, 13.20),
(4, 30, 290.00, 104.40, 66.70, 36.25, 26.10, 21.17, 20.30),
(4, 40, 380.00, 136.80, 87.40, 47.50, 34.20, 27.74, 32.30),
(4, 50, 490.00, 176.40, 112.70, 61.25, 44.10, 35.77, 61.25),
(5, 0, 600.00, 216.00, 138.00, 75.00, 54.00, 43.80, 36.00),
(5, 30, 680.00, 244.80, 156.40, 85.00, 61.20, 49.64, 47.60),
(5, 40, 760.00, 273.60, 174.80, 95.00, 68.40, 55.48, 64.60),
(5, 50, 850.00, 306.00, 195.50, 106.25, 76.50, 62.05, 106.25),
(6, 0, 350.00, 126.00, 80.50, 43.75, 31.50, 25.55, 21.00),
(6, 30, 470.00, 169.20, 108.10, 58.75, 42.30, 34.31, 32.90),
(6, 40, 620.00, 223.20, 142.60, 77.50, 55.80, 45.26, 52.70),
(6, 50, 800.00, 288.00, 184.00, 100.00, 72.00, 58.40, 100.00),
(7, 0, 400.00, 144.00, 92.00, 50.00, 36.00, 29.20, 24.00),
(7, 30, 530.00, 190.80, 121.90, 66.25, 47.70, 38.69, 37.10),
(7, 40, 700.00, 252.00, 161.00, 87.50, 63.00, 51.10, 59.50),
(7, 50, 880.00, 316.80, 202.40, 110.00, 79.20, 64.24, 110.00),
(8, 0, 450.00, 162.00, 103.50, 56.25, 40.50, 32.85, 27.00),
(8, 30, 560.00, 201.60, 128.80, 70.00, 50.40, 40.88, 39.20),
(8, 40, 680.00, 244.80, 156.40, 85.00, 61.20, 49.64, 57.80),
(8, 50, 820.00, 295.20, 188.60, 102.50, 73.80, 59.86, 102.50);
INSERT INTO [dbo].[MedicalFee] ([Gender], [BeginAge], [Fee]) VALUES
(1, 0, 180), (1, 30, 260), (1, 40, 380), (1, 50, 560), (1, 60, 820),
(0, 0, 200), (0, 30, 290), (0, 40, 400), (0, 50, 580), (0, 60, 800);
INSERT INTO [dbo].[AccidentFee] ([BeginAmount], [Fee]) VALUES (0, 0.001);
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
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END / 1000.0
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
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END / 1000.0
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
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END / 1000.0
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
    SELECT TOP 1 @p_Fee = @p_Amount * CASE @p_PayMethod WHEN 'OneTime' THEN f.[OneTime] WHEN 'Pay3Year' THEN f.[Pay3Year] WHEN 'Pay5Year' THEN f.[Pay5Year] WHEN 'Pay10Year' THEN f.[Pay10Year] WHEN 'Pay15Year' THEN f.[Pay15Year] WHEN 'Pay20Year' THEN f.[Pay20Year] WHEN 'UntillRetire' THEN f.[UntillRetire] END / 1000.0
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
