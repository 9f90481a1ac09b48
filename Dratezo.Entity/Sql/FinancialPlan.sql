-- FinancialPlan: the tables and stored procedures that Dratezo.Entity's PlanDataContext maps and its
-- DAL classes call (SQL Server T-SQL). Run once on a new server; the SQL Server stand-in under
-- stubs/SqlServerOnSqlite builds its SQLite tables and runs the procedures from this same file.
-- Columns that the entities mark IsDbGenerated get their values here: NEWID()/IDENTITY keys,
-- GETDATE() creation dates, the UserClient flags and the computed FamilyTotal columns.

CREATE DATABASE [FinancialPlan];
GO
USE [FinancialPlan];
GO
CREATE TABLE [dbo].[Users] (
  [UserId] uniqueidentifier NOT NULL DEFAULT NEWID(),
  [Status] tinyint NOT NULL,
  [UserName] nvarchar(50) NOT NULL,
  [Email] varchar(50) NOT NULL,
  [Password] varchar(50) NOT NULL,
  [Tel] nvarchar(255) NULL,
  [CityId] int NOT NULL,
  [Address] nvarchar(255) NULL,
  [Company] nvarchar(255) NULL,
  [UserType] tinyint NOT NULL,
  [ExpireDate] smalldatetime NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_Users] PRIMARY KEY ([UserId])
);
CREATE TABLE [dbo].[Clients] (
  [ClientId] uniqueidentifier NOT NULL DEFAULT NEWID(),
  [Status] tinyint NOT NULL,
  [ClientName] nvarchar(50) NOT NULL,
  [Gender] bit NOT NULL,
  [ClientBirth] smalldatetime NOT NULL,
  [ClientIDCard] nvarchar(50) NULL,
  [Tel] nvarchar(200) NULL,
  [Address] nvarchar(2000) NULL,
  [Email] nvarchar(100) NULL,
  [Country] tinyint NOT NULL,
  [ClientAnnualIncome] int NOT NULL,
  [ClientIncomeGrowth] decimal(18,4) NOT NULL,
  [ClientCompanyType] tinyint NOT NULL,
  [ClientWorkYears] smallint NULL,
  [ClientHealth] tinyint NOT NULL,
  [SponseName] nvarchar(50) NULL,
  [SponseIDCard] nvarchar(50) NULL,
  [SponseBirth] smalldatetime NULL,
  [SponseAnnualIncome] int NULL,
  [SponseIncomeGrowth] decimal(18,4) NULL,
  [SponseCompanyType] tinyint NULL,
  [SponseWorkYears] smallint NULL,
  [SponseHealth] tinyint NULL,
  [WeddingDate] smalldatetime NULL,
  [SavingRate] tinyint NOT NULL,
  [Child1Birth] smalldatetime NULL,
  [Child1Age] tinyint NULL,
  [Child1AbroadAge] tinyint NULL,
  [Child2Birth] smalldatetime NULL,
  [Child2Age] tinyint NULL,
  [Child2AbroadAge] tinyint NULL,
  [Child3Birth] smalldatetime NULL,
  [Child3Age] tinyint NULL,
  [Child3AbroadAge] tinyint NULL,
  [Child4Birth] smalldatetime NULL,
  [Child4Age] tinyint NULL,
  [Child4AbroadAge] tinyint NULL,
  [Child5Birth] smalldatetime NULL,
  [Child5Age] tinyint NULL,
  [Child5AbroadAge] tinyint NULL,
  [Child6Birth] smalldatetime NULL,
  [Child6Age] tinyint NULL,
  [Child6AbroadAge] tinyint NULL,
  [AddLifeYears] tinyint NOT NULL,
  [ClientLifeInsureAmount] decimal(18,2) NOT NULL,
  [SponseInsureAmount] decimal(18,2) NULL,
  [GuaranteeYears] tinyint NOT NULL,
  [ClientRetireAge] tinyint NOT NULL,
  [SponseRetireAge] tinyint NULL,
  [ClientPension] int NOT NULL,
  [SpousePension] int NULL,
  [ExpendAdjust] decimal(18,4) NOT NULL,
  [ExpendGrowth] decimal(18,4) NOT NULL,
  [SampleClient] bit NOT NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_Clients] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[UserClient] (
  [UserID] uniqueidentifier NOT NULL,
  [ClientID] uniqueidentifier NOT NULL,
  [TemplateClient] bit NOT NULL DEFAULT 0,
  [DefaultTemplate] bit NOT NULL DEFAULT 0,
  CONSTRAINT [PK_UserClient] PRIMARY KEY ([UserID], [ClientID])
);
CREATE TABLE [dbo].[Asset] (
  [ClientId] uniqueidentifier NOT NULL,
  [Cash] decimal(18,2) NOT NULL,
  [Cash1Year] decimal(18,2) NOT NULL,
  [MoneyFund] decimal(18,2) NOT NULL,
  [Cash1YearForeign] decimal(18,2) NOT NULL,
  [Deposit1Year] decimal(18,2) NOT NULL,
  [Deposit2Year] decimal(18,2) NOT NULL,
  [Deposit3Year] decimal(18,2) NOT NULL,
  [Deposit5Year] decimal(18,2) NOT NULL,
  [DepositG1Year] decimal(18,2) NOT NULL,
  [Bond] decimal(18,2) NOT NULL,
  [BondFund] decimal(18,2) NOT NULL,
  [BalanceFund] decimal(18,2) NOT NULL,
  [EquityFund] decimal(18,2) NOT NULL,
  [Stock] decimal(18,2) NOT NULL,
  [Future] decimal(18,2) NOT NULL,
  [Gold] decimal(18,2) NOT NULL,
  [InsuranceCash] decimal(18,2) NOT NULL,
  [SocialSecurity] decimal(18,2) NOT NULL,
  [HouseInvest] decimal(18,2) NOT NULL,
  [Company] decimal(18,2) NOT NULL,
  [House] decimal(18,2) NOT NULL,
  [Car] decimal(18,2) NOT NULL,
  [ValuableCollection] decimal(18,2) NOT NULL,
  [Other] decimal(18,2) NOT NULL,
  [OtherClaims] decimal(18,2) NOT NULL,
  CONSTRAINT [PK_Asset] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[Liability] (
  [ClientId] uniqueidentifier NOT NULL,
  [ProvidentFund] decimal(18,2) NOT NULL,
  [ProvidentFundYears] tinyint NOT NULL,
  [ProvidentFundRate] decimal(18,8) NOT NULL,
  [HouseLoan1] decimal(18,2) NOT NULL,
  [HouseLoan1Years] tinyint NOT NULL,
  [HouseLoan1Rate] decimal(18,8) NOT NULL,
  [HouseLoan2] decimal(18,2) NOT NULL,
  [HouseLoan2Years] tinyint NOT NULL,
  [HouseLoan2Rate] decimal(18,8) NOT NULL,
  [HouseLoan3] decimal(18,2) NOT NULL,
  [HouseLoan3Years] tinyint NOT NULL,
  [HouseLoan3Rate] decimal(18,8) NOT NULL,
  [HouseLoan4] decimal(18,2) NOT NULL,
  [HouseLoan4Years] tinyint NOT NULL,
  [HouseLoan4Rate] decimal(18,8) NOT NULL,
  [HouseLoan5] decimal(18,2) NOT NULL,
  [HouseLoan5Years] tinyint NOT NULL,
  [HouseLoan5Rate] decimal(18,8) NOT NULL,
  [HouseLoan6] decimal(18,2) NOT NULL,
  [HouseLoan6Years] tinyint NOT NULL,
  [HouseLoan6Rate] decimal(18,8) NOT NULL,
  [HouseLoan7] decimal(18,2) NOT NULL,
  [HouseLoan7Years] tinyint NOT NULL,
  [HouseLoan7Rate] decimal(18,8) NOT NULL,
  [HouseLoan8] decimal(18,2) NOT NULL,
  [HouseLoan8Years] tinyint NOT NULL,
  [HouseLoan8Rate] decimal(18,8) NOT NULL,
  [HouseLoan9] decimal(18,2) NOT NULL,
  [HouseLoan9Years] tinyint NOT NULL,
  [HouseLoan9Rate] decimal(18,8) NOT NULL,
  [HouseLoan10] decimal(18,2) NOT NULL,
  [HouseLoan10Years] tinyint NOT NULL,
  [HouseLoan10Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan1] decimal(18,2) NOT NULL,
  [ConsumerLoan1Years] tinyint NOT NULL,
  [ConsumerLoan1Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan2] decimal(18,2) NOT NULL,
  [ConsumerLoan2Years] tinyint NOT NULL,
  [ConsumerLoan2Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan3] decimal(18,2) NOT NULL,
  [ConsumerLoan3Years] tinyint NOT NULL,
  [ConsumerLoan3Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan4] decimal(18,2) NOT NULL,
  [ConsumerLoan4Years] tinyint NOT NULL,
  [ConsumerLoan4Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan5] decimal(18,2) NOT NULL,
  [ConsumerLoan5Years] tinyint NOT NULL,
  [ConsumerLoan5Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan6] decimal(18,2) NOT NULL,
  [ConsumerLoan6Years] tinyint NOT NULL,
  [ConsumerLoan6Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan7] decimal(18,2) NOT NULL,
  [ConsumerLoan7Years] tinyint NOT NULL,
  [ConsumerLoan7Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan8] decimal(18,2) NOT NULL,
  [ConsumerLoan8Years] tinyint NOT NULL,
  [ConsumerLoan8Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan9] decimal(18,2) NOT NULL,
  [ConsumerLoan9Years] tinyint NOT NULL,
  [ConsumerLoan9Rate] decimal(18,8) NOT NULL,
  [ConsumerLoan10] decimal(18,2) NOT NULL,
  [ConsumerLoan10Years] tinyint NOT NULL,
  [ConsumerLoan10Rate] decimal(18,8) NOT NULL,
  [CreditCardLoan] decimal(18,2) NOT NULL,
  [CreditCardLoanYears] tinyint NOT NULL,
  [CreditCardLoanRate] decimal(18,8) NOT NULL,
  [OtherLoan] decimal(18,2) NOT NULL,
  [OtherLoanYears] tinyint NOT NULL,
  [OtherLoanRate] decimal(18,8) NOT NULL,
  [OtherDebt] decimal(18,2) NOT NULL,
  [OtherDebtYears] tinyint NOT NULL,
  [OtherDebtRate] decimal(18,8) NULL,
  CONSTRAINT [PK_Liability] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[Income] (
  [ClientId] uniqueidentifier NOT NULL,
  [WSalary] int NOT NULL,
  [HSalary] int NOT NULL,
  [FamilySalary] int NOT NULL,
  [WRental] int NOT NULL,
  [HRental] int NOT NULL,
  [FamilyRental] int NOT NULL,
  [WLabor] int NOT NULL,
  [HLabor] int NOT NULL,
  [FamilyLabor] int NOT NULL,
  [WInvest] int NOT NULL,
  [HInvest] int NOT NULL,
  [FamilyInvest] int NOT NULL,
  [FamilyTotal] AS ([FamilySalary] + [FamilyRental] + [FamilyLabor] + [FamilyInvest]),
  CONSTRAINT [PK_Income] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[Outcome] (
  [ClientId] uniqueidentifier NOT NULL,
  [WBank] int NOT NULL,
  [HBank] int NOT NULL,
  [FamilyBank] int NOT NULL,
  [WInsurance] int NOT NULL,
  [HInsurance] int NOT NULL,
  [FamilyInsurance] int NOT NULL,
  [WMInsurance] int NOT NULL,
  [HMInsurance] int NOT NULL,
  [FamilyMInsurance] int NOT NULL,
  [WPInsurance] int NOT NULL,
  [HPInsurance] int NOT NULL,
  [FamilyPInsurance] int NOT NULL,
  [WParenting] int NOT NULL,
  [HParenting] int NOT NULL,
  [FamilyParenting] int NOT NULL,
  [WElder] int NOT NULL,
  [HElder] int NOT NULL,
  [FamilyElder] int NOT NULL,
  [WEducation] int NOT NULL,
  [HEducation] int NOT NULL,
  [FamilyEducation] int NOT NULL,
  [WGift] int NOT NULL,
  [HGift] int NOT NULL,
  [FamilyGift] int NOT NULL,
  [WCloth] int NOT NULL,
  [HCloth] int NOT NULL,
  [FamilyCloth] int NOT NULL,
  [WEntertainment] int NOT NULL,
  [HEntertainment] int NOT NULL,
  [FamilyEntertainment] int NOT NULL,
  [WTourism] int NOT NULL,
  [HTourism] int NOT NULL,
  [FamilyTourism] int NOT NULL,
  [WEat] int NOT NULL,
  [HEat] int NOT NULL,
  [FamilyEat] int NOT NULL,
  [WDiet] int NOT NULL,
  [HDiet] int NOT NULL,
  [FamilyDiet] int NOT NULL,
  [WTel] int NOT NULL,
  [HTel] int NOT NULL,
  [FamilyTel] int NOT NULL,
  [WParking] int NOT NULL,
  [HParking] int NOT NULL,
  [FamilyParking] int NOT NULL,
  [WBusGas] int NOT NULL,
  [HBusGas] int NOT NULL,
  [FamilyBusGas] int NOT NULL,
  [WMaintanance] int NOT NULL,
  [HMaintanance] int NOT NULL,
  [FamilyMaintanance] int NOT NULL,
  [WHomeSupply] int NOT NULL,
  [HHomeSupply] int NOT NULL,
  [FamilyHomeSupply] int NOT NULL,
  [FamilyTotal] AS ([FamilyBank] + [FamilyInsurance] + [FamilyMInsurance] + [FamilyPInsurance] + [FamilyParenting] + [FamilyElder] + [FamilyEducation] + [FamilyGift] + [FamilyCloth] + [FamilyEntertainment] + [FamilyTourism] + [FamilyEat] + [FamilyDiet] + [FamilyTel] + [FamilyParking] + [FamilyBusGas] + [FamilyMaintanance] + [FamilyHomeSupply]),
  CONSTRAINT [PK_Outcome] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[ClientComment] (
  [ClientId] uniqueidentifier NOT NULL,
  [PlanComment] ntext NULL,
  [AssetComment] xml NULL,
  CONSTRAINT [PK_ClientComment] PRIMARY KEY ([ClientId])
);
CREATE TABLE [dbo].[QuestionResult] (
  [ResultId] int IDENTITY(1,1) NOT NULL,
  [ClientId] uniqueidentifier NOT NULL,
  [Version] tinyint NOT NULL,
  [Result] xml NOT NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_QuestionResult] PRIMARY KEY ([ResultId])
);
CREATE TABLE [dbo].[RiskResult] (
  [ResultId] int IDENTITY(1,1) NOT NULL,
  [ClientId] uniqueidentifier NOT NULL,
  [Version] tinyint NOT NULL,
  [MaxLostRate] decimal(18,2) NOT NULL,
  [RiskCapacity] smallint NOT NULL,
  [RiskAttitude] smallint NOT NULL,
  [Stock_Default] decimal(18,2) NOT NULL,
  [Bond_Default] decimal(18,2) NOT NULL,
  [Cash_Default] decimal(18,2) NOT NULL,
  [Other_Default] decimal(18,2) NOT NULL,
  [Stock_Customer] decimal(18,2) NOT NULL,
  [Bond_Customer] decimal(18,2) NOT NULL,
  [Cash_Customer] decimal(18,2) NOT NULL,
  [Other_Customer] decimal(18,2) NOT NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_RiskResult] PRIMARY KEY ([ResultId])
);
CREATE TABLE [dbo].[Plans] (
  [PlanId] int IDENTITY(1,1) NOT NULL,
  [PlanName] nvarchar(1000) NOT NULL,
  [PlanGroupId] int NOT NULL,
  [PlanTypeId] int NOT NULL,
  [FamilyMember] tinyint NOT NULL,
  [Priority] tinyint NOT NULL,
  [CashItem] tinyint NOT NULL,
  [UIData] xml NOT NULL,
  [Memo] nvarchar(1000) NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_Plans] PRIMARY KEY ([PlanId])
);
CREATE TABLE [dbo].[Projects] (
  [ProjectId] int IDENTITY(1,1) NOT NULL,
  [ClientId] uniqueidentifier NOT NULL,
  [ProjectName] nvarchar(1000) NOT NULL,
  [ProjectStatus] bit NOT NULL DEFAULT 0,
  [Comment] ntext NULL,
  [Memo] nvarchar(4000) NULL,
  [ActivityModel] tinyint NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_Projects] PRIMARY KEY ([ProjectId])
);
CREATE TABLE [dbo].[ProjectPlans] (
  [id] int IDENTITY(1,1) NOT NULL,
  [ProjectId] int NOT NULL,
  [PlanId] int NOT NULL,
  CONSTRAINT [PK_ProjectPlans] PRIMARY KEY ([id])
);
CREATE TABLE [dbo].[SystemParam] (
  [ParamId] int IDENTITY(1,1) NOT NULL,
  [ParamType] tinyint NOT NULL,
  [UserId] uniqueidentifier NULL,
  [ParamContent] xml NOT NULL,
  CONSTRAINT [PK_SystemParam] PRIMARY KEY ([ParamId])
);
CREATE TABLE [dbo].[LogMessage] (
  [LogId] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
  [UserId] uniqueidentifier NULL,
  [PostDate] smalldatetime NOT NULL,
  [LogLevel] varchar(50) NULL,
  [Message] ntext NULL
);
-- The newest published update package; sp_UserLogin hands its address and notes to the program.
CREATE TABLE [dbo].[UpdatePackage] (
  [PackageId] int IDENTITY(1,1) NOT NULL,
  [PackageAddress] nvarchar(500) NOT NULL,
  [Description] nvarchar(max) NULL,
  [CreateDate] smalldatetime NOT NULL DEFAULT GETDATE(),
  CONSTRAINT [PK_UpdatePackage] PRIMARY KEY ([PackageId])
);
GO
-- Default parameters (UserId NULL): ParamType Rate (3) and Tax (5), the same documents as
-- Dratezo.PlanAlgorithm/Data/Rate.xml and Tax.xml; then the plan groups' Normal (0) loan rates,
-- Financial (2) parameters and Education (4) fees.
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (3, NULL, N'<!-- Default rates (ParamType.Rate): the CPI (LifeInsuranceParam.FinancialParam and the retirement
     plan read it), the months a personal pension account is paid over by age at retirement
     (国发〔2005〕38号), and each city''s average monthly wage by year with the shares of the
     social insurances and the housing fund (SocialInsuranceParam.Months and MonthSalary). -->
<Rate>
  <CPI>0.03</CPI>
  <Months>
    <Month Age="40">233</Month>
    <Month Age="41">230</Month>
    <Month Age="42">226</Month>
    <Month Age="43">223</Month>
    <Month Age="44">220</Month>
    <Month Age="45">216</Month>
    <Month Age="46">212</Month>
    <Month Age="47">207</Month>
    <Month Age="48">204</Month>
    <Month Age="49">199</Month>
    <Month Age="50">195</Month>
    <Month Age="51">190</Month>
    <Month Age="52">185</Month>
    <Month Age="53">180</Month>
    <Month Age="54">175</Month>
    <Month Age="55">170</Month>
    <Month Age="56">164</Month>
    <Month Age="57">158</Month>
    <Month Age="58">152</Month>
    <Month Age="59">145</Month>
    <Month Age="60">139</Month>
    <Month Age="61">132</Month>
    <Month Age="62">125</Month>
    <Month Age="63">117</Month>
    <Month Age="64">109</Month>
    <Month Age="65">101</Month>
    <Month Age="66">93</Month>
    <Month Age="67">84</Month>
    <Month Age="68">75</Month>
    <Month Age="69">65</Month>
    <Month Age="70">56</Month>
  </Months>
  <SalaryStandard>
    <!-- City 0, a new account''s Users.CityId: the national average wage and shares. -->
    <City Id="0" Name="全国">
      <Salary Year="2010">3045</Salary>
      <Salary Year="2011">3483</Salary>
      <Salary Year="2012">3897</Salary>
      <Salary Year="2013">4290</Salary>
      <Salary Year="2014">4697</Salary>
      <Salary Year="2015">5169</Salary>
      <Rate Year="2015"><MyLife>0.08</MyLife><CompanyLife>0.2</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.06</CompanyMedical><MyJob>0.005</MyJob><CompanyJob>0.015</CompanyJob><MyHouseFund>0.12</MyHouseFund><CompanyHouseFund>0.12</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.008</CompanyFertility></Rate>
      <Rate Year="2016"><MyLife>0.08</MyLife><CompanyLife>0.2</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.06</CompanyMedical><MyJob>0.005</MyJob><CompanyJob>0.015</CompanyJob><MyHouseFund>0.12</MyHouseFund><CompanyHouseFund>0.12</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.008</CompanyFertility></Rate>
    </City>
    <City Id="1" Name="北京">
      <Salary Year="2010">4201</Salary>
      <Salary Year="2011">4672</Salary>
      <Salary Year="2012">5223</Salary>
      <Salary Year="2013">5793</Salary>
      <Salary Year="2014">6463</Salary>
      <Salary Year="2015">7086</Salary>
      <Rate Year="2015"><MyLife>0.08</MyLife><CompanyLife>0.2</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.1</CompanyMedical><MyJob>0.002</MyJob><CompanyJob>0.01</CompanyJob><MyHouseFund>0.12</MyHouseFund><CompanyHouseFund>0.12</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.008</CompanyFertility></Rate>
      <Rate Year="2016"><MyLife>0.08</MyLife><CompanyLife>0.2</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.1</CompanyMedical><MyJob>0.002</MyJob><CompanyJob>0.01</CompanyJob><MyHouseFund>0.12</MyHouseFund><CompanyHouseFund>0.12</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.008</CompanyFertility></Rate>
    </City>
    <City Id="2" Name="上海">
      <Salary Year="2010">3896</Salary>
      <Salary Year="2011">4331</Salary>
      <Salary Year="2012">4692</Salary>
      <Salary Year="2013">5036</Salary>
      <Salary Year="2014">5451</Salary>
      <Salary Year="2015">5939</Salary>
      <Rate Year="2015"><MyLife>0.08</MyLife><CompanyLife>0.21</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.11</CompanyMedical><MyJob>0.005</MyJob><CompanyJob>0.015</CompanyJob><MyHouseFund>0.07</MyHouseFund><CompanyHouseFund>0.07</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.01</CompanyFertility></Rate>
      <Rate Year="2016"><MyLife>0.08</MyLife><CompanyLife>0.21</CompanyLife><MyMedical>0.02</MyMedical><CompanyMedical>0.11</CompanyMedical><MyJob>0.005</MyJob><CompanyJob>0.015</CompanyJob><MyHouseFund>0.07</MyHouseFund><CompanyHouseFund>0.07</CompanyHouseFund><CompanyWorkInjure>0.005</CompanyWorkInjure><CompanyFertility>0.01</CompanyFertility></Rate>
    </City>
  </SalaryStandard>
</Rate>');
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (5, NULL, N'<!-- Default tax parameters (ParamType.Tax, read by TaxRateParam.TaxRate): one table per RateType.
     Items are brackets of taxable income with the rate (Val) and quick deduction (Balan),
     by the Individual Income Tax Law of China as amended in 2011 (in force from 2011-09-01). -->
<Tax>
  <!-- 稿酬、特许权使用费、财产租赁、财产转让、偶然所得和其他所得: 20% -->
  <Normal>
    <Rate>
      <Item Min="0"><Val>0.2</Val><Balan>0</Balan></Item>
    </Rate>
  </Normal>
  <!-- 劳务报酬所得: 20%, raised for one payment above 20000 and 50000 of taxable income -->
  <Work>
    <Rate>
      <Item Min="0" Max="20000"><Val>0.2</Val><Balan>0</Balan></Item>
      <Item Min="20000" Max="50000"><Val>0.3</Val><Balan>2000</Balan></Item>
      <Item Min="50000"><Val>0.4</Val><Balan>7000</Balan></Item>
    </Rate>
  </Work>
  <!-- 工资、薪金所得, monthly: 3500 deducted, 1300 more for those paid in China without
       Chinese domicile or paid abroad; seven brackets from 3% to 45% -->
  <Private>
    <Rate>
      <Base>3500</Base>
      <Fav>1300</Fav>
      <Item Min="0" Max="1500"><Val>0.03</Val><Balan>0</Balan></Item>
      <Item Min="1500" Max="4500"><Val>0.1</Val><Balan>105</Balan></Item>
      <Item Min="4500" Max="9000"><Val>0.2</Val><Balan>555</Balan></Item>
      <Item Min="9000" Max="35000"><Val>0.25</Val><Balan>1005</Balan></Item>
      <Item Min="35000" Max="55000"><Val>0.3</Val><Balan>2755</Balan></Item>
      <Item Min="55000" Max="80000"><Val>0.35</Val><Balan>5505</Balan></Item>
      <Item Min="80000"><Val>0.45</Val><Balan>13505</Balan></Item>
    </Rate>
  </Private>
  <!-- 个体工商户生产经营所得 and 对企事业单位的承包承租经营所得, yearly: five brackets from 5% to 35%;
       the contracting income first deducts 3500 a month (42000 a year) -->
  <Company>
    <Rate>
      <Base>42000</Base>
      <Item Min="0" Max="15000"><Val>0.05</Val><Balan>0</Balan></Item>
      <Item Min="15000" Max="30000"><Val>0.1</Val><Balan>750</Balan></Item>
      <Item Min="30000" Max="60000"><Val>0.2</Val><Balan>3750</Balan></Item>
      <Item Min="60000" Max="100000"><Val>0.3</Val><Balan>9750</Balan></Item>
      <Item Min="100000"><Val>0.35</Val><Balan>14750</Balan></Item>
    </Rate>
  </Company>
  <!-- 金融投资所得, flat by TaxType: savings interest exempt since 2008-10-09, listed-company
       dividends counted at half (10%) since 2005, other dividends 20%, share-trading gains exempt -->
  <Invest>
    <Rate>
      <Item Group="Interest"><Val>0</Val><Balan>0</Balan></Item>
      <Item Group="StockDividend"><Val>0.1</Val><Balan>0</Balan></Item>
      <Item Group="NormalDividend"><Val>0.2</Val><Balan>0</Balan></Item>
      <Item Group="CapitalIncome"><Val>0</Val><Balan>0</Balan></Item>
    </Rate>
  </Invest>
</Tax>');
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (0, NULL, N'<!-- Default loan rates in percent (ParamType.Normal), by term band: MinYears 1 for terms under 4
     years, 4 for 4-5 years, 6 above; HouseFundRates Type="Second" holds the rates of further
     house loans (the consumer-loan rates are Financial parameters). -->
<Normal>
  <ProvidentFundRates>
    <ProvidentFundRate><MinYears>1</MinYears><Rate>2.75</Rate></ProvidentFundRate>
    <ProvidentFundRate><MinYears>6</MinYears><Rate>3.25</Rate></ProvidentFundRate>
  </ProvidentFundRates>
  <HouseFundRates Type="First">
    <HouseFundRate><MinYears>1</MinYears><Rate>4.75</Rate></HouseFundRate>
    <HouseFundRate><MinYears>4</MinYears><Rate>4.75</Rate></HouseFundRate>
    <HouseFundRate><MinYears>6</MinYears><Rate>4.9</Rate></HouseFundRate>
  </HouseFundRates>
  <HouseFundRates Type="Second">
    <HouseFundRate><MinYears>1</MinYears><Rate>5.23</Rate></HouseFundRate>
    <HouseFundRate><MinYears>4</MinYears><Rate>5.23</Rate></HouseFundRate>
    <HouseFundRate><MinYears>6</MinYears><Rate>5.39</Rate></HouseFundRate>
  </HouseFundRates>
</Normal>');
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (2, NULL, N'<!-- Default financial parameters (ParamType.Financial): the return above which the required
     return shows red, the income multiple of the simple life cover, and the expected yearly
     return, standard deviation and correlations (rows in the order Stock, Bond, Cash, Other) of
     the four asset classes the investment plan mixes; Cash''s return is the risk-free rate.
     The financial assets held earn those returns (Stock, Bond, Cash and Future at their class''s)
     or their own below; ConsumerRates are the consumer-loan rates in percent by term band. -->
<Financial>
  <InvestReturnAlert>0.08</InvestReturnAlert>
  <InsuranceMultiple>10</InsuranceMultiple>
  <ConsumerRates>
    <ConsumerRate><MinYears>1</MinYears><Rate>4.35</Rate></ConsumerRate>
    <ConsumerRate><MinYears>4</MinYears><Rate>4.75</Rate></ConsumerRate>
    <ConsumerRate><MinYears>6</MinYears><Rate>4.9</Rate></ConsumerRate>
  </ConsumerRates>
  <Cash1Year>0.0035</Cash1Year>
  <MoneyFund>0.025</MoneyFund>
  <Cash1YearForeign>0.005</Cash1YearForeign>
  <Deposit1Year>0.015</Deposit1Year>
  <Deposit2Year>0.021</Deposit2Year>
  <Deposit3Year>0.0275</Deposit3Year>
  <Deposit5Year>0.0275</Deposit5Year>
  <BondFund>0.05</BondFund>
  <BalanceFund>0.07</BalanceFund>
  <EquityFund>0.09</EquityFund>
  <Gold>0.05</Gold>
  <Stock><Return>0.10</Return><Std>0.25</Std></Stock>
  <Bond><Return>0.045</Return><Std>0.06</Std></Bond>
  <Cash><Return>0.025</Return><Std>0.005</Std></Cash>
  <Other><Return>0.07</Return><Std>0.18</Std></Other>
  <Correlation>
    <Row>1 0.1 0 0.4</Row>
    <Row>0.1 1 0.2 0.1</Row>
    <Row>0 0.2 1 0</Row>
    <Row>0.4 0.1 0 1</Row>
  </Correlation>
</Financial>');
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (4, NULL, N'<!-- Default education fees (ParamType.Education): for each school phase the age it starts at, the
     years it lasts and the yearly fee where it is taken (a ChildEducation names the place per
     phase, or None); Growth is the yearly rise of the fees. -->
<Education>
  <Growth>0.05</Growth>
  <Nursery Age="3" Years="3"><China>12000</China><Abroad>80000</Abroad></Nursery>
  <Primary Age="6" Years="6"><China>8000</China><Abroad>100000</Abroad></Primary>
  <Junior Age="12" Years="3"><China>10000</China><Abroad>120000</Abroad></Junior>
  <Senior Age="15" Years="3"><China>15000</China><Abroad>150000</Abroad></Senior>
  <University Age="18" Years="4"><China>20000</China><Abroad>250000</Abroad></University>
  <Master Age="22" Years="3"><China>25000</China><Abroad>300000</Abroad></Master>
  <Doctor Age="25" Years="3"><China>30000</China><Abroad>300000</Abroad></Doctor>
</Education>');
-- ParamType.Client (1): the values a new client starts with (ClientInformation.GetClientDefaultValue).
INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent]) VALUES (1, NULL, N'<!-- Default new client (ParamType.Client): years lived past 80, yearly income growth
     (fractions), the life cover already held in yuan, the years of cover needed, the retirement
     ages (China''s statutory 60 for men, 55 for women), the spending after retirement as a
     fraction of that before, and its yearly growth. -->
<Client>
  <AddLifeYears>5</AddLifeYears>
  <ClientIncomeGrowth>0.05</ClientIncomeGrowth>
  <SponseIncomeGrowth>0.05</SponseIncomeGrowth>
  <ClientInsureAmount>0</ClientInsureAmount>
  <SponseInsureAmount>0</SponseInsureAmount>
  <GuaranteeYears>20</GuaranteeYears>
  <ClientRetireAge>60</ClientRetireAge>
  <SponseRetireAge>55</SponseRetireAge>
  <ExpendAdjust>0.8</ExpendAdjust>
  <ExpendGrowth>0.03</ExpendGrowth>
</Client>');
GO

-- ---------- procedures ----------

CREATE PROCEDURE [dbo].[sp_UserLogin]
    @p_Email varchar(100),
    @p_Password nvarchar(50)
AS
    -- No row when e-mail and password do not match; an expired account still comes back with its
    -- ExpireDate, which the program checks. The newest package is offered until the updater has
    -- reported installing it (UserManager.SetUpdateSuccess logs level UPDATE with its address).
    SET NOCOUNT ON;
    SELECT u.[UserId], u.[UserName], u.[ExpireDate], k.[PackageAddress], k.[Description]
    FROM [dbo].[Users] u
    LEFT JOIN (SELECT TOP 1 [PackageAddress], [Description] FROM [dbo].[UpdatePackage] ORDER BY [PackageId] DESC) k
        ON NOT EXISTS (SELECT 1 FROM [dbo].[LogMessage] m WHERE m.[UserId] = u.[UserId]
            AND m.[LogLevel] = 'UPDATE' AND CAST(m.[Message] AS nvarchar(500)) = k.[PackageAddress])
    WHERE u.[Email] = @p_Email AND u.[Password] = @p_Password;
GO
CREATE PROCEDURE [dbo].[sp_LogMessage]
    @p_UserId uniqueidentifier,
    @p_PostDate smalldatetime,
    @p_LogLevel varchar(50),
    @p_Message ntext
AS
    SET NOCOUNT ON;
    INSERT INTO [dbo].[LogMessage] ([UserId], [PostDate], [LogLevel], [Message])
    VALUES (@p_UserId, @p_PostDate, @p_LogLevel, @p_Message);
GO
CREATE PROCEDURE [dbo].[sp_GetUserClient]
    @p_UserId uniqueidentifier
AS
    -- The user's own clients (templates are listed by sp_GetTemplateClient): net assets (TNA) are
    -- all assets less all debts, the financial assets are cash, deposits, bonds, funds, stock,
    -- futures and gold (the deposits are DepositG1Year, which the asset screen keeps as the sum of
    -- Deposit1Year...Deposit5Year), and LastPlanDate is the newest project's date.
    SET NOCOUNT ON;
    SELECT c.[ClientId], c.[ClientName],
        (a.[Cash] + a.[Cash1Year] + a.[MoneyFund] + a.[Cash1YearForeign] + a.[DepositG1Year] + a.[Bond] + a.[BondFund] + a.[BalanceFund] + a.[EquityFund] + a.[Stock] + a.[Future] + a.[Gold] + a.[InsuranceCash] + a.[SocialSecurity] + a.[HouseInvest] + a.[Company] + a.[House] + a.[Car] + a.[ValuableCollection] + a.[Other] + a.[OtherClaims]) - COALESCE(l.[ProvidentFund] + l.[HouseLoan1] + l.[HouseLoan2] + l.[HouseLoan3] + l.[HouseLoan4] + l.[HouseLoan5] + l.[HouseLoan6] + l.[HouseLoan7] + l.[HouseLoan8] + l.[HouseLoan9] + l.[HouseLoan10] + l.[ConsumerLoan1] + l.[ConsumerLoan2] + l.[ConsumerLoan3] + l.[ConsumerLoan4] + l.[ConsumerLoan5] + l.[ConsumerLoan6] + l.[ConsumerLoan7] + l.[ConsumerLoan8] + l.[ConsumerLoan9] + l.[ConsumerLoan10] + l.[CreditCardLoan] + l.[OtherLoan] + l.[OtherDebt], 0) AS [TNA],
        (a.[Cash] + a.[Cash1Year] + a.[MoneyFund] + a.[Cash1YearForeign] + a.[DepositG1Year] + a.[Bond] + a.[BondFund] + a.[BalanceFund] + a.[EquityFund] + a.[Stock] + a.[Future] + a.[Gold]) AS [TotalFinancialAsset],
        c.[Tel], c.[Email],
        (SELECT MAX(p.[CreateDate]) FROM [dbo].[Projects] p WHERE p.[ClientId] = c.[ClientId]) AS [LastPlanDate],
        c.[CreateDate]
    FROM [dbo].[UserClient] uc
    JOIN [dbo].[Clients] c ON c.[ClientId] = uc.[ClientID]
    LEFT JOIN [dbo].[Asset] a ON a.[ClientId] = c.[ClientId]
    LEFT JOIN [dbo].[Liability] l ON l.[ClientId] = c.[ClientId]
    WHERE uc.[UserID] = @p_UserId AND uc.[TemplateClient] = 0
    ORDER BY c.[CreateDate] DESC, c.[ClientName];
GO
CREATE PROCEDURE [dbo].[sp_GetTemplateClient]
    @p_UserId uniqueidentifier
AS
    SET NOCOUNT ON;
    SELECT c.[ClientId] AS [ClientID], c.[ClientName], c.[ClientCompanyType] AS [CompanyType], uc.[DefaultTemplate]
    FROM [dbo].[UserClient] uc
    JOIN [dbo].[Clients] c ON c.[ClientId] = uc.[ClientID]
    WHERE uc.[UserID] = @p_UserId AND uc.[TemplateClient] = 1
    ORDER BY c.[ClientName];
GO
CREATE PROCEDURE [dbo].[sp_SetDefaultTemplateClient]
    @p_UserId uniqueidentifier,
    @p_ClientId uniqueidentifier
AS
    SET NOCOUNT ON;
    UPDATE [dbo].[UserClient]
    SET [DefaultTemplate] = CASE WHEN [ClientID] = @p_ClientId THEN 1 ELSE 0 END
    WHERE [UserID] = @p_UserId AND [TemplateClient] = 1;
GO
CREATE PROCEDURE [dbo].[sp_GetDefaultTemplateClient]
    @p_UserId uniqueidentifier
AS
    SET NOCOUNT ON;
    SELECT c.*
    FROM [dbo].[Clients] c
    JOIN [dbo].[UserClient] uc ON uc.[ClientID] = c.[ClientId]
    WHERE uc.[UserID] = @p_UserId AND uc.[TemplateClient] = 1 AND uc.[DefaultTemplate] = 1;
GO
CREATE PROCEDURE [dbo].[sp_NewTemplateClient]
    @p_UserId uniqueidentifier
AS
    -- 预置模版 of a new account: one template client per client type (Dratezo.Tools.ClientType),
    -- 单身, 双份 (with a spouse) and 有子女 (with a spouse and a child), the last the default.
    SET NOCOUNT ON;
    DECLARE @single uniqueidentifier = NEWID(), @couple uniqueidentifier = NEWID(), @family uniqueidentifier = NEWID();
    INSERT INTO [dbo].[Clients] ([ClientId], [Status], [ClientName], [Gender], [ClientBirth], [Country], [ClientAnnualIncome],
        [ClientIncomeGrowth], [ClientCompanyType], [ClientWorkYears], [ClientHealth], [SponseBirth], [SponseWorkYears], [SavingRate],
        [Child1Birth], [AddLifeYears], [ClientLifeInsureAmount], [GuaranteeYears], [ClientRetireAge], [SponseRetireAge],
        [ClientPension], [ExpendAdjust], [ExpendGrowth], [SampleClient], [SponseCompanyType], [SponseInsureAmount])
    VALUES (@single, 0, N'单身', 1, '1980-12-01', 0, 0, 0, 0, 2002, 0, NULL, NULL, 0, NULL, 0, 0, 0, 60, NULL, 0, 0, 0, 0, NULL, 0),
        (@couple, 0, N'双份', 1, '1980-12-01', 0, 0, 0, 0, 2002, 0, '1980-12-01', 2002, 0, NULL, 0, 0, 0, 60, 55, 0, 0, 0, 0, 0, 0),
        (@family, 0, N'有子女', 1, '1980-12-01', 0, 0, 0, 0, 2002, 0, '1980-12-01', 2002, 0, '2010-09-01', 0, 0, 0, 60, 55, 0, 0, 0, 0, 0, 0);
    INSERT INTO [dbo].[UserClient] ([UserID], [ClientID], [TemplateClient], [DefaultTemplate])
    VALUES (@p_UserId, @single, 1, 0), (@p_UserId, @couple, 1, 0), (@p_UserId, @family, 1, 1);
GO
CREATE PROCEDURE [dbo].[sp_DeleteClient]
    @p_UserId uniqueidentifier,
    @p_ClientId uniqueidentifier
AS
    -- Only a client that the user owns is deleted, with all of its rows.
    SET NOCOUNT ON;
    DECLARE @owned int;
    SET @owned = (SELECT COUNT(*) FROM [dbo].[UserClient] WHERE [UserID] = @p_UserId AND [ClientID] = @p_ClientId);
    DELETE FROM [dbo].[Plans] WHERE @owned > 0 AND [PlanId] IN
        (SELECT pp.[PlanId] FROM [dbo].[ProjectPlans] pp JOIN [dbo].[Projects] p ON p.[ProjectId] = pp.[ProjectId] WHERE p.[ClientId] = @p_ClientId);
    DELETE FROM [dbo].[ProjectPlans] WHERE @owned > 0 AND [ProjectId] IN (SELECT [ProjectId] FROM [dbo].[Projects] WHERE [ClientId] = @p_ClientId);
    DELETE FROM [dbo].[Projects] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[Asset] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[Liability] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[Income] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[Outcome] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[ClientComment] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[QuestionResult] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[RiskResult] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
    DELETE FROM [dbo].[UserClient] WHERE [UserID] = @p_UserId AND [ClientID] = @p_ClientId;
    DELETE FROM [dbo].[Clients] WHERE @owned > 0 AND [ClientId] = @p_ClientId;
GO
CREATE PROCEDURE [dbo].[sp_GetSystemParam]
    @p_UserId uniqueidentifier,
    @p_ParamType tinyint,
    @p_UpdateDate varbinary(8)
AS
    -- The user's own parameters of this type, else the default row (UserId NULL).
    -- @p_UpdateDate is taken as sent; the rows carry no version to compare it with.
    SET NOCOUNT ON;
    SELECT TOP 1 [ParamId], [ParamType], [UserId], [ParamContent]
    FROM [dbo].[SystemParam]
    WHERE [ParamType] = @p_ParamType AND ([UserId] = @p_UserId OR [UserId] IS NULL)
    ORDER BY CASE WHEN [UserId] IS NULL THEN 1 ELSE 0 END;
GO
CREATE PROCEDURE [dbo].[sp_UpdateSystemParam]
    @p_UserId uniqueidentifier,
    @p_ParamType tinyint,
    @p_ParamContent xml,
    @p_ParamId int OUTPUT
AS
    -- Saves the user's own copy of the parameters; the default row is left as it is.
    SET NOCOUNT ON;
    UPDATE [dbo].[SystemParam] SET [ParamContent] = @p_ParamContent
    WHERE [ParamType] = @p_ParamType AND [UserId] = @p_UserId;
    INSERT INTO [dbo].[SystemParam] ([ParamType], [UserId], [ParamContent])
    SELECT @p_ParamType, @p_UserId, @p_ParamContent
    WHERE NOT EXISTS (SELECT 1 FROM [dbo].[SystemParam] WHERE [ParamType] = @p_ParamType AND [UserId] = @p_UserId);
    SELECT @p_ParamId = [ParamId] FROM [dbo].[SystemParam] WHERE [ParamType] = @p_ParamType AND [UserId] = @p_UserId;
GO
CREATE PROCEDURE [dbo].[sp_NewProject]
    @p_ClientId uniqueidentifier,
    @p_ProjectName nvarchar(1000),
    @p_ActivityModel tinyint,
    @p_ProjectId int OUTPUT
AS
    SET NOCOUNT ON;
    INSERT INTO [dbo].[Projects] ([ClientId], [ProjectName], [ActivityModel])
    VALUES (@p_ClientId, @p_ProjectName, @p_ActivityModel);
    SET @p_ProjectId = SCOPE_IDENTITY();
GO
CREATE PROCEDURE [dbo].[sp_GetClientPlanIds]
    @p_ClientId uniqueidentifier
AS
    -- The plans of the client's newest project, which a new save carries over.
    SET NOCOUNT ON;
    SELECT pp.[PlanId]
    FROM [dbo].[ProjectPlans] pp
    WHERE pp.[ProjectId] = (SELECT TOP 1 p.[ProjectId] FROM [dbo].[Projects] p WHERE p.[ClientId] = @p_ClientId ORDER BY p.[ProjectId] DESC);
GO
CREATE PROCEDURE [dbo].[sp_GetClientPlans]
    @p_ClientId uniqueidentifier,
    @p_PlanGroupId int
AS
    -- The plans of the client's newest project; a NULL group means every group.
    SET NOCOUNT ON;
    SELECT pl.[PlanId], pl.[PlanName], pl.[PlanGroupId], pl.[PlanTypeId], pl.[FamilyMember], pl.[Priority], pl.[CashItem], pl.[UIData], pl.[Memo], pl.[CreateDate]
    FROM [dbo].[Plans] pl
    JOIN [dbo].[ProjectPlans] pp ON pp.[PlanId] = pl.[PlanId]
    WHERE pp.[ProjectId] = (SELECT TOP 1 p.[ProjectId] FROM [dbo].[Projects] p WHERE p.[ClientId] = @p_ClientId ORDER BY p.[ProjectId] DESC)
      AND (@p_PlanGroupId IS NULL OR pl.[PlanGroupId] = @p_PlanGroupId)
    ORDER BY pl.[Priority], pl.[PlanId];
GO
CREATE PROCEDURE [dbo].[sp_GetPlansByProjectId]
    @p_ProjectId int
AS
    SET NOCOUNT ON;
    SELECT pl.[PlanId], pl.[PlanName], pl.[PlanGroupId], pl.[PlanTypeId], pl.[FamilyMember], pl.[Priority], pl.[CashItem], pl.[UIData], pl.[Memo], pl.[CreateDate]
    FROM [dbo].[Plans] pl
    JOIN [dbo].[ProjectPlans] pp ON pp.[PlanId] = pl.[PlanId]
    WHERE pp.[ProjectId] = @p_ProjectId
    ORDER BY pl.[Priority], pl.[PlanId];
GO
CREATE PROCEDURE [dbo].[sp_DeleteProject]
    @p_ProjectId int
AS
    -- Plans that no other project links go with the project.
    SET NOCOUNT ON;
    DELETE FROM [dbo].[Plans]
    WHERE [PlanId] IN (SELECT [PlanId] FROM [dbo].[ProjectPlans] WHERE [ProjectId] = @p_ProjectId)
      AND [PlanId] NOT IN (SELECT [PlanId] FROM [dbo].[ProjectPlans] WHERE [ProjectId] <> @p_ProjectId);
    DELETE FROM [dbo].[ProjectPlans] WHERE [ProjectId] = @p_ProjectId;
    DELETE FROM [dbo].[Projects] WHERE [ProjectId] = @p_ProjectId;
GO
CREATE PROCEDURE [dbo].[sp_SetFinalProject]
    @p_ProjectId int
AS
    -- One final project per client.
    SET NOCOUNT ON;
    UPDATE [dbo].[Projects]
    SET [ProjectStatus] = CASE WHEN [ProjectId] = @p_ProjectId THEN 1 ELSE 0 END
    WHERE [ClientId] = (SELECT [ClientId] FROM [dbo].[Projects] WHERE [ProjectId] = @p_ProjectId);
GO
CREATE PROCEDURE [dbo].[sp_UpdateIncome]
    @p_ClientId uniqueidentifier,
    @p_WSalary int,
    @p_HSalary int,
    @p_FamilySalary int,
    @p_WRental int,
    @p_HRental int,
    @p_FamilyRental int,
    @p_WLabor int,
    @p_HLabor int,
    @p_FamilyLabor int,
    @p_WInvest int,
    @p_HInvest int,
    @p_FamilyInvest int
AS
    SET NOCOUNT ON;
    UPDATE [dbo].[Income] SET
    [WSalary] = @p_WSalary,
    [HSalary] = @p_HSalary,
    [FamilySalary] = @p_FamilySalary,
    [WRental] = @p_WRental,
    [HRental] = @p_HRental,
    [FamilyRental] = @p_FamilyRental,
    [WLabor] = @p_WLabor,
    [HLabor] = @p_HLabor,
    [FamilyLabor] = @p_FamilyLabor,
    [WInvest] = @p_WInvest,
    [HInvest] = @p_HInvest,
    [FamilyInvest] = @p_FamilyInvest
    WHERE [ClientId] = @p_ClientId;
GO
CREATE PROCEDURE [dbo].[sp_UpdateOutcome]
    @p_ClientId uniqueidentifier,
    @p_WBank int,
    @p_HBank int,
    @p_FamilyBank int,
    @p_WInsurance int,
    @p_HInsurance int,
    @p_FamilyInsurance int,
    @p_WMInsurance int,
    @p_HMInsurance int,
    @p_FamilyMInsurance int,
    @p_WPInsurance int,
    @p_HPInsurance int,
    @p_FamilyPInsurance int,
    @p_WParenting int,
    @p_HParenting int,
    @p_FamilyParenting int,
    @p_WElder int,
    @p_HElder int,
    @p_FamilyElder int,
    @p_WEducation int,
    @p_HEducation int,
    @p_FamilyEducation int,
    @p_WGift int,
    @p_HGift int,
    @p_FamilyGift int,
    @p_WCloth int,
    @p_HCloth int,
    @p_FamilyCloth int,
    @p_WEntertainment int,
    @p_HEntertainment int,
    @p_FamilyEntertainment int,
    @p_WTourism int,
    @p_HTourism int,
    @p_FamilyTourism int,
    @p_WEat int,
    @p_HEat int,
    @p_FamilyEat int,
    @p_WDiet int,
    @p_HDiet int,
    @p_FamilyDiet int,
    @p_WTel int,
    @p_HTel int,
    @p_FamilyTel int,
    @p_WParking int,
    @p_HParking int,
    @p_FamilyParking int,
    @p_WBusGas int,
    @p_HBusGas int,
    @p_FamilyBusGas int,
    @p_WMaintanance int,
    @p_HMaintanance int,
    @p_FamilyMaintanance int,
    @p_WHomeSupply int,
    @p_HHomeSupply int,
    @p_FamilyHomeSupply int
AS
    SET NOCOUNT ON;
    UPDATE [dbo].[Outcome] SET
    [WBank] = @p_WBank,
    [HBank] = @p_HBank,
    [FamilyBank] = @p_FamilyBank,
    [WInsurance] = @p_WInsurance,
    [HInsurance] = @p_HInsurance,
    [FamilyInsurance] = @p_FamilyInsurance,
    [WMInsurance] = @p_WMInsurance,
    [HMInsurance] = @p_HMInsurance,
    [FamilyMInsurance] = @p_FamilyMInsurance,
    [WPInsurance] = @p_WPInsurance,
    [HPInsurance] = @p_HPInsurance,
    [FamilyPInsurance] = @p_FamilyPInsurance,
    [WParenting] = @p_WParenting,
    [HParenting] = @p_HParenting,
    [FamilyParenting] = @p_FamilyParenting,
    [WElder] = @p_WElder,
    [HElder] = @p_HElder,
    [FamilyElder] = @p_FamilyElder,
    [WEducation] = @p_WEducation,
    [HEducation] = @p_HEducation,
    [FamilyEducation] = @p_FamilyEducation,
    [WGift] = @p_WGift,
    [HGift] = @p_HGift,
    [FamilyGift] = @p_FamilyGift,
    [WCloth] = @p_WCloth,
    [HCloth] = @p_HCloth,
    [FamilyCloth] = @p_FamilyCloth,
    [WEntertainment] = @p_WEntertainment,
    [HEntertainment] = @p_HEntertainment,
    [FamilyEntertainment] = @p_FamilyEntertainment,
    [WTourism] = @p_WTourism,
    [HTourism] = @p_HTourism,
    [FamilyTourism] = @p_FamilyTourism,
    [WEat] = @p_WEat,
    [HEat] = @p_HEat,
    [FamilyEat] = @p_FamilyEat,
    [WDiet] = @p_WDiet,
    [HDiet] = @p_HDiet,
    [FamilyDiet] = @p_FamilyDiet,
    [WTel] = @p_WTel,
    [HTel] = @p_HTel,
    [FamilyTel] = @p_FamilyTel,
    [WParking] = @p_WParking,
    [HParking] = @p_HParking,
    [FamilyParking] = @p_FamilyParking,
    [WBusGas] = @p_WBusGas,
    [HBusGas] = @p_HBusGas,
    [FamilyBusGas] = @p_FamilyBusGas,
    [WMaintanance] = @p_WMaintanance,
    [HMaintanance] = @p_HMaintanance,
    [FamilyMaintanance] = @p_FamilyMaintanance,
    [WHomeSupply] = @p_WHomeSupply,
    [HHomeSupply] = @p_HHomeSupply,
    [FamilyHomeSupply] = @p_FamilyHomeSupply
    WHERE [ClientId] = @p_ClientId;
GO
