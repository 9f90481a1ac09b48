namespace Dratezo.Entity
{
    using System.Data.Linq;
    using System.Data.Linq.Mapping;
    using System.Data;
    using System.Reflection;
    using System.Linq.Expressions;
    using System;
    using System.Xml.Linq;
    
    
    [global::System.Data.Linq.Mapping.DatabaseAttribute(Name="FinancialPlan")]
    public partial class PlanDataContext : System.Data.Linq.DataContext
    {
        
        /// <summary>
        /// Built once and shared by every context through this static field. AttributeMappingSource
        /// reads the Table, Column, Function and Parameter attributes by reflection, so the mapping
        /// metadata is not rebuilt for each new context. The constructors that take a MappingSource
        /// bypass this shared instance.
        /// </summary>
        private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
        
        #region 可扩展性方法定义
        /// <summary>
        /// Every constructor calls this hook last. If no partial declaration gives it a body, the
        /// C# compiler removes the call, so it costs nothing.
        /// </summary>
        partial void OnCreated();
        #endregion
        
        /// <summary>
        /// Reads the connection string from application settings. A missing or empty setting only
        /// surfaces when the first query or procedure call opens the connection.
        /// </summary>
        public PlanDataContext() : 
                base(global::Dratezo.Entity.Properties.Settings.Default.FinancialPlanConnectionString1, mappingSource)
        {
            // OnCreated runs only after the base DataContext constructor has finished, so any hook
            // body sees a context whose connection and mapping are already assigned.
            OnCreated();
        }
        
        /// <summary>
        /// The string is passed to DataContext as it is; here it is not checked until first use.
        /// </summary>
        public PlanDataContext(string connection) : 
                base(connection, mappingSource)
        {
            // The same shared mappingSource field is used here, so a context built from a plain
            // connection string maps entities exactly like one built by the parameterless
            // constructor.
            OnCreated();
        }
        
        /// <summary>
        /// Lets several contexts, or other ADO.NET code, share one connection and its transaction.
        /// </summary>
        public PlanDataContext(System.Data.IDbConnection connection) : 
                base(connection, mappingSource)
        {
            // A context built on an IDbConnection also keeps the shared static mapping; of the
            // constructors here, only the two below take a different MappingSource.
            OnCreated();
        }
        
        /// <summary>
        /// The caller's mappingSource replaces the shared static one for this instance only.
        /// </summary>
        public PlanDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
            // Inside this constructor the parameter named mappingSource hides the static field of
            // the same name, so the base call receives the caller's argument. Renaming the
            // parameter would silently switch the base call to the shared static field.
            OnCreated();
        }
        
        /// <summary>
        /// The caller owns the IDbConnection. If it is already open when passed in, the context
        /// leaves it open.
        /// </summary>
        public PlanDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
                base(connection, mappingSource)
        {
            // The same name hiding applies here: the base call gets the mappingSource argument,
            // not the static field. OnCreated still runs for contexts built this way.
            OnCreated();
        }

        /// <summary>
        /// GetTable returns the same Table instance for the lifetime of this context. Queries built
        /// on it are deferred until enumerated. The table properties that follow behave the same
        /// way.
        /// </summary>
        public System.Data.Linq.Table<Income> Incomes
        {
            // Modified Income objects read from this table are written on SubmitChanges through
            // UpdateIncome and sp_UpdateIncome, not through generated UPDATE SQL; that hook is
            // reached only for updates, not for new or deleted rows.
            get
            {
                // GetTable throws if Income has no table mapping in the MappingSource this context
                // uses, which matters for contexts built with a caller-supplied mapping.
                return this.GetTable<Income>();
            }
        }
        
        /// <summary>
        /// Modified Outcome objects from this table go through UpdateOutcome and sp_UpdateOutcome
        /// on SubmitChanges; new and deleted Outcome rows are not routed through that hook.
        /// </summary>
        public System.Data.Linq.Table<Outcome> Outcomes
        {
            get
            {
                return this.GetTable<Outcome>();
            }
        }
        
        /// <summary>
        /// sp_GetSystemParam returns SystemParam rows too, while sp_UpdateSystemParam writes
        /// outside change tracking; a SystemParam already loaded by this context keeps its old
        /// values until it is refreshed or read through a new context.
        /// </summary>
        public System.Data.Linq.Table<SystemParam> SystemParams
        {
            get
            {
                return this.GetTable<SystemParam>();
            }
        }
        
        /// <summary>
        /// sp_NewProject, sp_DeleteProject and sp_SetFinalProject run at once and outside change
        /// tracking, so nothing they do in the database is reflected in Project objects this
        /// context already holds.
        /// </summary>
        public System.Data.Linq.Table<Project> Projects
        {
            get
            {
                return this.GetTable<Project>();
            }
        }
        
        /// <summary>
        /// Rows loaded here are tracked like the other tables, and their edits are saved by
        /// SubmitChanges with the SQL that LINQ to SQL generates from the mapping, since neither
        /// update hook here takes a ProjectPlan.
        /// </summary>
        public System.Data.Linq.Table<ProjectPlan> ProjectPlans
        {
            get
            {
                return this.GetTable<ProjectPlan>();
            }
        }
        
        /// <summary>
        /// sp_UpdateAsset takes each amount as an argument and runs at once; it neither reads nor
        /// updates the Asset objects held by this context.
        /// </summary>
        public System.Data.Linq.Table<Asset> Assets
        {
            get
            {
                return this.GetTable<Asset>();
            }
        }
        
        /// <summary>
        /// sp_GetClientPlans and sp_GetPlansByProjectId return this same Plan type, so their rows
        /// go through the same identity tracking as rows queried from this table.
        /// </summary>
        public System.Data.Linq.Table<Plan> Plans
        {
            get
            {
                return this.GetTable<Plan>();
            }
        }
        
        /// <summary>
        /// sp_GetUserClient returns its own sp_GetUserClientResult type rather than UserClient, so
        /// rows from that procedure are plain objects and are not tracked through this table.
        /// </summary>
        public System.Data.Linq.Table<UserClient> UserClients
        {
            get
            {
                return this.GetTable<UserClient>();
            }
        }
        
        /// <summary>
        /// sp_UserLogin returns sp_UserLoginResult, not User, so a login call neither reads into
        /// nor changes the User objects this context tracks.
        /// </summary>
        public System.Data.Linq.Table<User> Users
        {
            get
            {
                return this.GetTable<User>();
            }
        }
        
        /// <summary>
        /// When QuestionResult has a mapped primary key, reading the same row twice through this
        /// context returns the same object, and any unsaved edits on it are kept.
        /// </summary>
        public System.Data.Linq.Table<QuestionResult> QuestionResults
        {
            get
            {
                return this.GetTable<QuestionResult>();
            }
        }
        
        /// <summary>
        /// An object added with InsertOnSubmit on this table is written only when SubmitChanges
        /// runs; until then queries sent to the database do not see it.
        /// </summary>
        public System.Data.Linq.Table<ClientComment> ClientComments
        {
            get
            {
                return this.GetTable<ClientComment>();
            }
        }
        
        /// <summary>
        /// sp_UpdateLiability writes liability amounts from its arguments and at once, so Liability
        /// objects loaded here do not pick up those values; reload them or use a fresh context
        /// after the call.
        /// </summary>
        public System.Data.Linq.Table<Liability> Liabilities
        {
            get
            {
                return this.GetTable<Liability>();
            }
        }
        
        /// <summary>
        /// A DeleteOnSubmit on this table takes effect at SubmitChanges, where all pending inserts,
        /// updates and deletes run in one transaction unless one is already set on the context.
        /// </summary>
        public System.Data.Linq.Table<RiskResult> RiskResults
        {
            get
            {
                return this.GetTable<RiskResult>();
            }
        }
        
        /// <summary>
        /// sp_GetDefaultTemplateClient returns this Client type, so its rows join identity
        /// tracking, while sp_UpdateClient, sp_DeleteClient and sp_SetDefaultTemplateClient run
        /// outside it.
        /// </summary>
        public System.Data.Linq.Table<Client> Clients
        {
            get
            {
                return this.GetTable<Client>();
            }
        }
        
        /// <summary>
        /// This private method follows the LINQ to SQL naming rule Update&lt;Entity&gt;(entity). On
        /// SubmitChanges, a modified Income is saved through sp_UpdateIncome instead of a generated
        /// UPDATE statement. The arguments are matched to the procedure by position, so their order
        /// must match the parameter list of sp_UpdateIncome. The procedure's return status is
        /// discarded here, so a non-zero status does not stop SubmitChanges.
        /// </summary>
        private void UpdateIncome(Income obj)
        {
            // ClientId goes first as p_ClientId, and every other argument is the entity's current
            // property value, so the whole set of 12 amounts is sent even when one field changed.
            // No original values are passed, so this call makes no comparison with the row as it
            // was read.
            this.sp_UpdateIncome(obj.ClientId, obj.WSalary, obj.HSalary, obj.FamilySalary, obj.WRental, obj.HRental, obj.FamilyRental, obj.WLabor, obj.HLabor, obj.FamilyLabor, obj.WInvest, obj.HInvest, obj.FamilyInvest);
        }
        
        /// <summary>
        /// Same convention as UpdateIncome: modified Outcome rows are written through
        /// sp_UpdateOutcome on SubmitChanges. The 54 amounts come in W, H and Family triplets after
        /// ClientId. A slip in the order would store a value in a neighbouring column without any
        /// error, because all of them are Int.
        /// </summary>
        private void UpdateOutcome(Outcome obj)
        {
            // Like UpdateIncome, this forwards current values only and makes no comparison with
            // the stored row. The argument count is 1 + 18 × 3 = 55, matching the 55 parameters of
            // sp_UpdateOutcome.
            this.sp_UpdateOutcome(obj.ClientId, obj.WBank, obj.HBank, obj.FamilyBank, obj.WInsurance, obj.HInsurance, obj.FamilyInsurance, obj.WMInsurance, obj.HMInsurance, obj.FamilyMInsurance, obj.WPInsurance, obj.HPInsurance, obj.FamilyPInsurance, obj.WParenting, obj.HParenting, obj.FamilyParenting, obj.WElder, obj.HElder, obj.FamilyElder, obj.WEducation, obj.HEducation, obj.FamilyEducation, obj.WGift, obj.HGift, obj.FamilyGift, obj.WCloth, obj.HCloth, obj.FamilyCloth, obj.WEntertainment, obj.HEntertainment, obj.FamilyEntertainment, obj.WTourism, obj.HTourism, obj.FamilyTourism, obj.WEat, obj.HEat, obj.FamilyEat, obj.WDiet, obj.HDiet, obj.FamilyDiet, obj.WTel, obj.HTel, obj.FamilyTel, obj.WParking, obj.HParking, obj.FamilyParking, obj.WBusGas, obj.HBusGas, obj.FamilyBusGas, obj.WMaintanance, obj.HMaintanance, obj.FamilyMaintanance, obj.WHomeSupply, obj.HHomeSupply, obj.FamilyHomeSupply);
        }
        /// <summary>
        /// p_UpdateDate is a System.Data.Linq.Binary, which a byte array converts to implicitly,
        /// and its DbType is VarBinary(8). A null value for any of the three arguments is sent as
        /// SQL NULL rather than skipped.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetSystemParam")]
        public ISingleResult<SystemParam> sp_GetSystemParam([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ParamType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarBinary(8)")] System.Data.Linq.Binary p_UpdateDate)
        {
            // ExecuteMethodCall looks up this method through GetCurrentMethod and reads its
            // Function and Parameter attributes to build the stored procedure call. The arguments
            // must follow the declared parameter order. Renaming this method or moving it into a
            // helper would break the lookup.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId, p_ParamType, p_UpdateDate);
            // The procedure's rows are read through a forward-only result that can be enumerated
            // only once. Materialise it with ToList before iterating a second time or disposing
            // the context.
            return ((ISingleResult<SystemParam>)(result.ReturnValue));
        }
        
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetClientPlanIds")]
        public ISingleResult<sp_GetClientPlanIdsResult> sp_GetClientPlanIds([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId)
        {
            // With p_ClientId null the procedure is still called and receives NULL; whatever rows
            // it returns in that case arrive as sp_GetClientPlanIdsResult objects.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId);
            // sp_GetClientPlanIdsResult is a plain result type, so these rows are not tracked and
            // two calls give separate objects.
            return ((ISingleResult<sp_GetClientPlanIdsResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// The delete runs when this method is called, not at SubmitChanges, and it joins a
        /// transaction only if the caller has set one on the context.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_DeleteProject")]
        public int sp_DeleteProject([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ProjectId)
        {
            // A SQL error raised by the procedure surfaces here as an exception from
            // ExecuteMethodCall, so no status is returned in that case.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ProjectId);
            // The return value is the procedure's RETURN status, not a count of affected rows.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes ClientId and 25 decimal amounts, 26 arguments in all. Nothing here ties it to
        /// Asset objects, so the caller builds the argument list from whatever values it holds.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateAsset")]
        public int sp_UpdateAsset([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Cash, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Cash1Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_MoneyFund, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Cash1YearForeign, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Deposit1Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Deposit2Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Deposit3Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Deposit5Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_DepositG1Year, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Bond, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_BondFund, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_BalanceFund, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_EquityFund, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Stock, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Future, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Gold, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_InsuranceCash, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_SocialSecurity, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseInvest, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Company, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_House, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Car, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ValuableCollection, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_Other, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_OtherClaims)
        {
            // All 25 amounts share the type decimal?, so passing two of them in swapped places
            // compiles and runs, and each value reaches the other's parameter.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_Cash, p_Cash1Year, p_MoneyFund, p_Cash1YearForeign, p_Deposit1Year, p_Deposit2Year, p_Deposit3Year, p_Deposit5Year, p_DepositG1Year, p_Bond, p_BondFund, p_BalanceFund, p_EquityFund, p_Stock, p_Future, p_Gold, p_InsuranceCash, p_SocialSecurity, p_HouseInvest, p_Company, p_House, p_Car, p_ValuableCollection, p_Other, p_OtherClaims);
            // The unboxing cast needs an int. SQL Server gives a procedure with no RETURN
            // statement, or with RETURN and no value, a status of 0, so 0 arrives here in that
            // case.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// SmallDateTime has a much narrower range than DateTime, so a default DateTime in
        /// p_ClientBirth or p_SponseBirth fails at SQL Server instead of being passed on, while
        /// null sends NULL. The TinyInt and SmallInt parameters use byte and short, so ages, years
        /// and counts cannot leave 0 to 255 or the short range before the call is made.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateClient")]
        public int sp_UpdateClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Status, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(50)")] string p_ClientName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallDateTime")] System.Nullable<System.DateTime> p_ClientBirth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(200)")] string p_Tel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(2000)")] string p_Address, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(100)")] string p_Email, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Country, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ClientAnnualIncome, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ClientIncomeGrowth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ClientCompanyType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallInt")] System.Nullable<short> p_ClientWorkYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ClientHealth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(50)")] string p_SponseName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallDateTime")] System.Nullable<System.DateTime> p_SponseBirth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_SponseAnnualIncome, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_SponseIncomeGrowth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_SponseCompanyType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallInt")] System.Nullable<short> p_SponseWorkYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_SponseHealth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_SavingRate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child1Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child2Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child3Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child4Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child5Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child6Age, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child1AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child2AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child3AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child4AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child5AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_Child6AbroadAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallInt")] System.Nullable<short> p_ClientLifeInsureAmount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallInt")] System.Nullable<short> p_SponseInsureAmount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_GuaranteeYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ClientRetireAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_SponseRetireAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ClientPension, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_SpousePension, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ExpendAdjust, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ExpendGrowth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> p_SampleClient)
        {
            // There are 43 arguments, passed by position. p_SampleClient is a Bit, so null is sent
            // as SQL NULL rather than false.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_Status, p_ClientName, p_ClientBirth, p_Tel, p_Address, p_Email, p_Country, p_ClientAnnualIncome, p_ClientIncomeGrowth, p_ClientCompanyType, p_ClientWorkYears, p_ClientHealth, p_SponseName, p_SponseBirth, p_SponseAnnualIncome, p_SponseIncomeGrowth, p_SponseCompanyType, p_SponseWorkYears, p_SponseHealth, p_SavingRate, p_Child1Age, p_Child2Age, p_Child3Age, p_Child4Age, p_Child5Age, p_Child6Age, p_Child1AbroadAge, p_Child2AbroadAge, p_Child3AbroadAge, p_Child4AbroadAge, p_Child5AbroadAge, p_Child6AbroadAge, p_ClientLifeInsureAmount, p_SponseInsureAmount, p_GuaranteeYears, p_ClientRetireAge, p_SponseRetireAge, p_ClientPension, p_SpousePension, p_ExpendAdjust, p_ExpendGrowth, p_SampleClient);
            // Callers decide what a non-zero status means; this method only passes it on.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// UpdateIncome calls this during SubmitChanges, but it is also public; a direct call
        /// writes the 12 amounts at once and does not mark or refresh any tracked Income object.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateIncome")]
        public int sp_UpdateIncome([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WSalary, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HSalary, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilySalary, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WRental, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HRental, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyRental, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WLabor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HLabor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyLabor, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WInvest, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HInvest, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyInvest)
        {
            // This parameter order is the one UpdateIncome relies on: ClientId, then Salary,
            // Rental, Labor and Invest, each as W, H and Family.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_WSalary, p_HSalary, p_FamilySalary, p_WRental, p_HRental, p_FamilyRental, p_WLabor, p_HLabor, p_FamilyLabor, p_WInvest, p_HInvest, p_FamilyInvest);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// There are 49 arguments: ClientId, then 24 pairs of a decimal amount and a TinyInt Years
        /// value, for the provident fund, ten house loans, ten consumer loans, the credit card
        /// loan, the other loan and the other debt. A Years value is a byte, so only 0 to 255 can
        /// be sent; a larger count must be checked before the call, because an unchecked cast to
        /// byte wraps, turning 300 into 44.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateLiability")]
        public int sp_UpdateLiability([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ProvidentFund, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ProvidentFundYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan1Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan2Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan3, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan3Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan4, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan4Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan5, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan5Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan6, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan6Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan7, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan7Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan8, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan8Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan9, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan9Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_HouseLoan10, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_HouseLoan10Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan1, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan1Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan2, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan2Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan3, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan3Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan4, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan4Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan5, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan5Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan6, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan6Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan7, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan7Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan8, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan8Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan9, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan9Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_ConsumerLoan10, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ConsumerLoan10Years, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_CreditCardLoan, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_CreditCardLoanYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_OtherLoan, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_OtherLoanYears, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] System.Nullable<decimal> p_OtherDebt, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_OtherDebtYears)
        {
            // The arguments are amount and years pairs in declared order. Swapping a pair would
            // send the term as the amount.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_ProvidentFund, p_ProvidentFundYears, p_HouseLoan1, p_HouseLoan1Years, p_HouseLoan2, p_HouseLoan2Years, p_HouseLoan3, p_HouseLoan3Years, p_HouseLoan4, p_HouseLoan4Years, p_HouseLoan5, p_HouseLoan5Years, p_HouseLoan6, p_HouseLoan6Years, p_HouseLoan7, p_HouseLoan7Years, p_HouseLoan8, p_HouseLoan8Years, p_HouseLoan9, p_HouseLoan9Years, p_HouseLoan10, p_HouseLoan10Years, p_ConsumerLoan1, p_ConsumerLoan1Years, p_ConsumerLoan2, p_ConsumerLoan2Years, p_ConsumerLoan3, p_ConsumerLoan3Years, p_ConsumerLoan4, p_ConsumerLoan4Years, p_ConsumerLoan5, p_ConsumerLoan5Years, p_ConsumerLoan6, p_ConsumerLoan6Years, p_ConsumerLoan7, p_ConsumerLoan7Years, p_ConsumerLoan8, p_ConsumerLoan8Years, p_ConsumerLoan9, p_ConsumerLoan9Years, p_ConsumerLoan10, p_ConsumerLoan10Years, p_CreditCardLoan, p_CreditCardLoanYears, p_OtherLoan, p_OtherLoanYears, p_OtherDebt, p_OtherDebtYears);
            // As with the other update wrappers, only the RETURN status comes back; no count of
            // changed rows is read from the call.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// UpdateOutcome reaches the procedure through this method on SubmitChanges. A direct call
        /// writes all 54 amounts at once; an amount passed as null is sent as SQL NULL, and this
        /// method does not fill it in from stored values.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateOutcome")]
        public int sp_UpdateOutcome([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WBank, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HBank, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyBank, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WMInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HMInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyMInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WPInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HPInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyPInsurance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WParenting, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HParenting, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyParenting, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WElder, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HElder, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyElder, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WEducation, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HEducation, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyEducation, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WGift, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HGift, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyGift, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WCloth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HCloth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyCloth, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WEntertainment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HEntertainment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyEntertainment, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WTourism, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HTourism, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyTourism, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WEat, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HEat, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyEat, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WDiet, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HDiet, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyDiet, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WTel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HTel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyTel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WParking, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HParking, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyParking, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WBusGas, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HBusGas, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyBusGas, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WMaintanance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HMaintanance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyMaintanance, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_WHomeSupply, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_HHomeSupply, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_FamilyHomeSupply)
        {
            // The order is ClientId, then 18 categories from Bank to HomeSupply, each as W, H and
            // Family; UpdateOutcome passes properties in exactly this sequence.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_WBank, p_HBank, p_FamilyBank, p_WInsurance, p_HInsurance, p_FamilyInsurance, p_WMInsurance, p_HMInsurance, p_FamilyMInsurance, p_WPInsurance, p_HPInsurance, p_FamilyPInsurance, p_WParenting, p_HParenting, p_FamilyParenting, p_WElder, p_HElder, p_FamilyElder, p_WEducation, p_HEducation, p_FamilyEducation, p_WGift, p_HGift, p_FamilyGift, p_WCloth, p_HCloth, p_FamilyCloth, p_WEntertainment, p_HEntertainment, p_FamilyEntertainment, p_WTourism, p_HTourism, p_FamilyTourism, p_WEat, p_HEat, p_FamilyEat, p_WDiet, p_HDiet, p_FamilyDiet, p_WTel, p_HTel, p_FamilyTel, p_WParking, p_HParking, p_FamilyParking, p_WBusGas, p_HBusGas, p_FamilyBusGas, p_WMaintanance, p_HMaintanance, p_FamilyMaintanance, p_WHomeSupply, p_HHomeSupply, p_FamilyHomeSupply);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// p_ProjectId is declared ref, so LINQ to SQL sends it as an input-output parameter. A
        /// typical call is int? id = null; sp_NewProject(clientId, name, model, ref id); after it,
        /// id holds the value read back from that parameter, and the int result is the RETURN
        /// status.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_NewProject")]
        public int sp_NewProject([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(1000)")] string p_ProjectName, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ActivityModel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> p_ProjectId)
        {
            // The argument order must match the declared parameters, because GetParameterValue
            // below reads by that same position.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_ProjectName, p_ActivityModel, p_ProjectId);
            // Output values are read back by position. Index 3 is p_ProjectId, the fourth declared
            // parameter. Adding or reordering parameters shifts this index, and the wrong value
            // would then be copied back without any error. Because p_ProjectId is ref, the
            // caller's value is also sent in.
            p_ProjectId = ((System.Nullable<int>)(result.GetParameterValue(3)));
            // The RETURN status and the output value are separate, so a caller that needs the
            // value read back must use p_ProjectId, not this result.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Rows come back as untracked sp_GetUserClientResult objects; editing them and then
        /// calling SubmitChanges writes nothing.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetUserClient")]
        public ISingleResult<sp_GetUserClientResult> sp_GetUserClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId)
        {
            // A null p_UserId is sent as SQL NULL; the procedure, not this method, decides whether
            // that yields rows.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId);
            return ((ISingleResult<sp_GetUserClientResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// p_ParamContent is sent as SQL Xml from an XElement, which is serialized with its
        /// descendants, and null sends NULL. p_ParamId works as the ref parameter of sp_NewProject
        /// does.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UpdateSystemParam")]
        public int sp_UpdateSystemParam([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="TinyInt")] System.Nullable<byte> p_ParamType, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Xml")] System.Xml.Linq.XElement p_ParamContent, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] ref System.Nullable<int> p_ParamId)
        {
            // The order UserId, ParamType, ParamContent, ParamId fixes index 3 for the read below,
            // so the two must be kept in step.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId, p_ParamType, p_ParamContent, p_ParamId);
            // Same positional rule as in sp_NewProject: index 3 is p_ParamId. Whatever p_ParamId
            // held on entry is sent, and the value the procedure returns overwrites it.
            p_ParamId = ((System.Nullable<int>)(result.GetParameterValue(3)));
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes a single Int project key and runs at once, returning the RETURN status; no Project
        /// or ProjectPlan object held by this context is refreshed by it.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_SetFinalProject")]
        public int sp_SetFinalProject([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ProjectId)
        {
            // A null p_ProjectId is sent as SQL NULL rather than rejected here.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ProjectId);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Results are materialised as Plan entities. With object tracking on, a row whose key
        /// matches a Plan this context already holds yields that existing object, which keeps its
        /// in-memory values rather than the procedure's.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetClientPlans")]
        public ISingleResult<Plan> sp_GetClientPlans([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_PlanGroupId)
        {
            // p_ClientId comes first and p_PlanGroupId second; both are nullable, and null is sent
            // as SQL NULL.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ClientId, p_PlanGroupId);
            return ((ISingleResult<Plan>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Plan rows are materialised the same way as in sp_GetClientPlans, so a Plan returned by
        /// both calls on one context is the same object.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetPlansByProjectId")]
        public ISingleResult<Plan> sp_GetPlansByProjectId([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_ProjectId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_ProjectId);
            return ((ISingleResult<Plan>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Returns untracked sp_GetTemplateClientResult rows, unlike sp_GetDefaultTemplateClient,
        /// which returns tracked Client entities.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetTemplateClient")]
        public ISingleResult<sp_GetTemplateClientResult> sp_GetTemplateClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId);
            return ((ISingleResult<sp_GetTemplateClientResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Both parameters are Guid?, with p_UserId first and p_ClientId second; swapping them
        /// compiles and sends each id in the other's place.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_SetDefaultTemplateClient")]
        public int sp_SetDefaultTemplateClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId, p_ClientId);
            // The RETURN status is the only result of this call.
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// The argument order is the same as in sp_SetDefaultTemplateClient, p_UserId then
        /// p_ClientId, both Guid?. The call runs at once, so a Client object already tracked here
        /// stays in the context after it.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_DeleteClient")]
        public int sp_DeleteClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_ClientId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId, p_ClientId);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// Materialises Client entities, so a Client already held by this context comes back as
        /// that same object, and a returned client with a mapped key can be edited and saved with
        /// SubmitChanges like one read from the Clients table.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetDefaultTemplateClient")]
        public ISingleResult<Client> sp_GetDefaultTemplateClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId);
            return ((ISingleResult<Client>)(result.ReturnValue));
        }
        
        /// <summary>
        /// Takes only p_UserId and has no output parameter, so the int RETURN status is all it
        /// reports; anything the procedure produces must be read afterwards with another call such
        /// as sp_GetTemplateClient.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_NewTemplateClient")]
        public int sp_NewTemplateClient([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId)
        {
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId);
            return ((int)(result.ReturnValue));
        }
        
        /// <summary>
        /// p_Email is VarChar(100), a non-Unicode type, while p_Password is NVarChar(50);
        /// characters in p_Email that the database code page cannot hold are converted before they
        /// reach the procedure.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_UserLogin")]
        public ISingleResult<sp_UserLoginResult> sp_UserLogin([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(100)")] string p_Email, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NVarChar(50)")] string p_Password)
        {
            // Rows come back as sp_UserLoginResult objects; an empty sequence is a normal result,
            // not an exception, so callers test for rows rather than catch errors.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Email, p_Password);
            return ((ISingleResult<sp_UserLoginResult>)(result.ReturnValue));
        }
        
        /// <summary>
        /// p_PostDate is SmallDateTime, which keeps whole minutes: seconds up to 29.998 round down
        /// and 29.999 or more round up, so 12:00:29 reaches the procedure as 12:00 and 12:00:30 as
        /// 12:01. p_Message is NText, so the parameter type puts no cap on its length.
        /// </summary>
        [global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_LogMessage")]
        public int sp_LogMessage([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="UniqueIdentifier")] System.Nullable<System.Guid> p_UserId, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="SmallDateTime")] System.Nullable<System.DateTime> p_PostDate, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(50)")] string p_LogLevel, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="NText")] string p_Message)
        {
            // The log call runs on this context's connection. A failure here throws to the caller
            // like any other procedure call.
            IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_UserId, p_PostDate, p_LogLevel, p_Message);
            return ((int)(result.ReturnValue));
        }
    }
}
