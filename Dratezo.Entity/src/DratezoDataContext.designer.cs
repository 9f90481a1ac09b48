#pragma warning disable 1591

namespace Dratezo.Entity
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Collections.Generic;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Xml.Linq;
	using System.Runtime.Serialization;
	using Dratezo.Tools;
	
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.SystemParam")]
	[DataContract]
	public partial class SystemParam : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ParamId;
		
		private byte _ParamType;
		
		private System.Nullable<System.Guid> _UserId;
		
		private System.Xml.Linq.XElement _ParamContent;
		
		private PropertyChangingEventHandler _propertyChanging;
		
		private PropertyChangedEventHandler _propertyChanged;
		
		public SystemParam()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParamId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=1)]
		public int ParamId
		{
			get
			{
				return this._ParamId;
			}
			set
			{
				if ((this._ParamId != value))
				{
					this.OnParamIdChanging(value);
					this.SendPropertyChanging();
					this._ParamId = value;
					this.SendPropertyChanged("ParamId");
					this.OnParamIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParamType", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=2)]
		public byte ParamType
		{
			get
			{
				return this._ParamType;
			}
			set
			{
				if ((this._ParamType != value))
				{
					this.OnParamTypeChanging(value);
					this.SendPropertyChanging();
					this._ParamType = value;
					this.SendPropertyChanged("ParamType");
					this.OnParamTypeChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="UniqueIdentifier", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=3)]
		public System.Nullable<System.Guid> UserId
		{
			get
			{
				return this._UserId;
			}
			set
			{
				if ((this._UserId != value))
				{
					this.OnUserIdChanging(value);
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
					this.OnUserIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ParamContent", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=4)]
		public System.Xml.Linq.XElement ParamContent
		{
			get
			{
				return this._ParamContent;
			}
			set
			{
				if ((this._ParamContent != value))
				{
					this.OnParamContentChanging(value);
					this.SendPropertyChanging();
					this._ParamContent = value;
					this.SendPropertyChanged("ParamContent");
					this.OnParamContentChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Combine(this._propertyChanging, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Remove(this._propertyChanging, value)));
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Combine(this._propertyChanged, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Remove(this._propertyChanged, value)));
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this._propertyChanging != null))
			{
				this._propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this._propertyChanged != null))
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}


        #region Extensibility Method Definitions
        partial void OnParamIdChanging(int value);
        partial void OnParamIdChanged();
        partial void OnParamTypeChanging(byte value);
        partial void OnParamTypeChanged();
        partial void OnUserIdChanging(System.Nullable<System.Guid> value);
        partial void OnUserIdChanged();
        partial void OnParamContentChanging(System.Xml.Linq.XElement value);
        partial void OnParamContentChanged();
        #endregion
    }
	
	[DataContract]
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Projects")]
	public partial class Project : INotifyPropertyChanging, INotifyPropertyChanged
    {
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ProjectId;
		
		private System.Guid _ClientId;
		
		private string _ProjectName;
		
		private bool _ProjectStatus;

		private System.DateTime _CreateDate = default(System.DateTime);
		
		private string _Comment;
		
		private string _Memo;

        private System.Nullable<byte> _ActivityModel;

        private PropertyChangingEventHandler _propertyChanging;
		
		private PropertyChangedEventHandler _propertyChanged;
		
		public Project()
        {
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectId", AutoSync=AutoSync.OnInsert, DbType= "Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=1)]
		public int ProjectId
        {
			get
            {
				return this._ProjectId;
			}
			set
            {
				if ((this._ProjectId != value))
                {
					this.OnProjectIdChanging(value);
					this.SendPropertyChanging();
					this._ProjectId = value;
					this.SendPropertyChanged("ProjectId");
					this.OnProjectIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=2)]
		public System.Guid ClientId
        {
			get
            {
				return this._ClientId;
			}
			set
            {
				if ((this._ClientId != value))
                {
					this.OnClientIdChanging(value);
					this.SendPropertyChanging();
					this._ClientId = value;
					this.SendPropertyChanged("ClientId");
					this.OnClientIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectName", DbType="NVarChar(1000) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=3)]
		public string ProjectName
        {
			get
            {
				return this._ProjectName;
			}
			set
            {
				if ((this._ProjectName != value))
                {
					this.OnProjectNameChanging(value);
					this.SendPropertyChanging();
					this._ProjectName = value;
					this.SendPropertyChanged("ProjectName");
					this.OnProjectNameChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectStatus", DbType="Bit NOT NULL", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=4)]
		public bool ProjectStatus
        {
			get
            {
				return this._ProjectStatus;
			}
			set
            {
				if ((this._ProjectStatus != value))
                {
					this.OnProjectStatusChanging(value);
					this.SendPropertyChanging();
					this._ProjectStatus = value;
					this.SendPropertyChanged("ProjectStatus");
					this.OnProjectStatusChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Comment", DbType="NText", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=5)]
		public string Comment
        {
			get
            {
				return this._Comment;
			}
			set
            {
				if ((this._Comment != value))
                {
					this.OnCommentChanging(value);
					this.SendPropertyChanging();
					this._Comment = value;
					this.SendPropertyChanged("Comment");
					this.OnCommentChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Memo", DbType="NVarChar(4000)", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=6)]
		public string Memo
        {
			get
            {
				return this._Memo;
			}
			set
            {
				if ((this._Memo != value))
                {
					this.OnMemoChanging(value);
					this.SendPropertyChanging();
					this._Memo = value;
					this.SendPropertyChanged("Memo");
					this.OnMemoChanged();
				}
			}
		}

		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ActivityModel", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=7)]
		public System.Nullable<byte> ActivityModel
        {
			get
            {
				return this._ActivityModel;
			}
			set
            {
				if ((this._ActivityModel != value))
                {
					this.OnActivityModelChanging(value);
					this.SendPropertyChanging();
					this._ActivityModel = value;
					this.SendPropertyChanged("ActivityModel");
					this.OnActivityModelChanged();
                }
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="SmallDateTime NOT NULL", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=8)]
		public System.DateTime CreateDate
        {
			get
            {
				return this._CreateDate;
			}
			set
            {
				if ((this._CreateDate != value))
                {
					this.OnCreateDateChanging(value);
					this.SendPropertyChanging();
					this._CreateDate = value;
					this.SendPropertyChanged("CreateDate");
					this.OnCreateDateChanged();
				}
			}
		}

        public event PropertyChangingEventHandler PropertyChanging
        {
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Combine(this._propertyChanging, value)));
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Remove(this._propertyChanging, value)));
            }
        }
        
        public event PropertyChangedEventHandler PropertyChanged
        {
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
            {
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Combine(this._propertyChanged, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
            {
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Remove(this._propertyChanged, value)));
			}
		}
		
		protected virtual void SendPropertyChanging()
        {
			if ((this._propertyChanging != null))
            {
				this._propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
        {
			if ((this._propertyChanged != null))
            {
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
        {
		}

        [global::System.Runtime.Serialization.OnDeserializingAttribute()]
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
        public void OnDeserializing(StreamingContext context)
        {
            this.Initialize();
        }

        #region Extensibility Method Definitions
        partial void OnProjectIdChanging(int value);
		partial void OnProjectIdChanged();
		partial void OnClientIdChanging(System.Guid value);
		partial void OnClientIdChanged();
		partial void OnProjectNameChanging(string value);
		partial void OnProjectNameChanged();
		partial void OnProjectStatusChanging(bool value);
		partial void OnProjectStatusChanged();
        partial void OnCreateDateChanging(System.DateTime value);
        partial void OnCreateDateChanged();
        partial void OnCommentChanging(string value);
		partial void OnCommentChanged();
		partial void OnMemoChanging(string value);
		partial void OnMemoChanged();
        partial void OnActivityModelChanging(System.Nullable<byte> value);
        partial void OnActivityModelChanged();
        #endregion
    }
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.ProjectPlans")]
	[DataContract]
	public partial class ProjectPlan : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _id;
		
		private int _ProjectId;
		
		private int _PlanId;
		
		private PropertyChangingEventHandler _propertyChanging;
		
		private PropertyChangedEventHandler _propertyChanged;
		
		public ProjectPlan()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_id", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true)]
		[DataMember(Order=1)]
		public int id
		{
			get
			{
				return this._id;
			}
			set
			{
				if ((this._id != value))
				{
					this.OnidChanging(value);
					this.SendPropertyChanging();
					this._id = value;
					this.SendPropertyChanged("id");
					this.OnidChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProjectId", DbType="Int NOT NULL")]
		[DataMember(Order=2)]
		public int ProjectId
		{
			get
			{
				return this._ProjectId;
			}
			set
			{
				if ((this._ProjectId != value))
				{
					this.OnProjectIdChanging(value);
					this.SendPropertyChanging();
					this._ProjectId = value;
					this.SendPropertyChanged("ProjectId");
					this.OnProjectIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanId", DbType="Int NOT NULL")]
		[DataMember(Order=3)]
		public int PlanId
		{
			get
			{
				return this._PlanId;
			}
			set
			{
				if ((this._PlanId != value))
				{
					this.OnPlanIdChanging(value);
					this.SendPropertyChanging();
					this._PlanId = value;
					this.SendPropertyChanged("PlanId");
					this.OnPlanIdChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Combine(this._propertyChanging, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Remove(this._propertyChanging, value)));
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Combine(this._propertyChanged, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Remove(this._propertyChanged, value)));
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this._propertyChanging != null))
			{
				this._propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this._propertyChanged != null))
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
        #region Extensibility Method Definitions
        partial void OnidChanging(int value);
        partial void OnidChanged();
        partial void OnProjectIdChanging(int value);
        partial void OnProjectIdChanged();
        partial void OnPlanIdChanging(int value);
        partial void OnPlanIdChanged();
        #endregion
    }
	
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Asset")]
	[DataContract]
	public partial class Asset : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _ClientId;
		
		private decimal _Cash;
		
		private decimal _Cash1Year;
		
		private decimal _MoneyFund;
		
		private decimal _Cash1YearForeign;
		
		private decimal _Deposit1Year;
		
		private decimal _Deposit2Year;
		
		private decimal _Deposit3Year;
		
		private decimal _Deposit5Year;
		
		private decimal _DepositG1Year;
		
		private decimal _Bond;
		
		private decimal _BondFund;
		
		private decimal _BalanceFund;
		
		private decimal _EquityFund;
		
		private decimal _Stock;
		
		private decimal _Future;
		
		private decimal _Gold;
		
		private decimal _InsuranceCash;
		
		private decimal _SocialSecurity;
		
		private decimal _HouseInvest;
		
		private decimal _Company;
		
		private decimal _House;
		
		private decimal _Car;
		
		private decimal _ValuableCollection;
		
		private decimal _Other;
		
		private decimal _OtherClaims;
		
		private PropertyChangingEventHandler _propertyChanging;
		
		private PropertyChangedEventHandler _propertyChanged;
		
		public Asset()
		{
			this.Initialize();
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=1)]
		public System.Guid ClientId
		{
			get
			{
				return this._ClientId;
			}
			set
			{
				if ((this._ClientId != value))
				{
					this.OnClientIdChanging(value);
					this.SendPropertyChanging();
					this._ClientId = value;
					this.SendPropertyChanged("ClientId");
					this.OnClientIdChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cash", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=2)]
		public decimal Cash
		{
			get
			{
				return this._Cash;
			}
			set
			{
				if ((this._Cash != value))
				{
					this.OnCashChanging(value);
					this.SendPropertyChanging();
					this._Cash = value;
					this.SendPropertyChanged("Cash");
					this.OnCashChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cash1Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=3)]
		public decimal Cash1Year
		{
			get
			{
				return this._Cash1Year;
			}
			set
			{
				if ((this._Cash1Year != value))
				{
					this.OnCash1YearChanging(value);
					this.SendPropertyChanging();
					this._Cash1Year = value;
					this.SendPropertyChanged("Cash1Year");
					this.OnCash1YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_MoneyFund", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=4)]
		public decimal MoneyFund
		{
			get
			{
				return this._MoneyFund;
			}
			set
			{
				if ((this._MoneyFund != value))
				{
					this.OnMoneyFundChanging(value);
					this.SendPropertyChanging();
					this._MoneyFund = value;
					this.SendPropertyChanged("MoneyFund");
					this.OnMoneyFundChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Cash1YearForeign", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=5)]
		public decimal Cash1YearForeign
		{
			get
			{
				return this._Cash1YearForeign;
			}
			set
			{
				if ((this._Cash1YearForeign != value))
				{
					this.OnCash1YearForeignChanging(value);
					this.SendPropertyChanging();
					this._Cash1YearForeign = value;
					this.SendPropertyChanged("Cash1YearForeign");
					this.OnCash1YearForeignChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deposit1Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=6)]
		public decimal Deposit1Year
		{
			get
			{
				return this._Deposit1Year;
			}
			set
			{
				if ((this._Deposit1Year != value))
				{
					this.OnDeposit1YearChanging(value);
					this.SendPropertyChanging();
					this._Deposit1Year = value;
					this.SendPropertyChanged("Deposit1Year");
					this.OnDeposit1YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deposit2Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=7)]
		public decimal Deposit2Year
		{
			get
			{
				return this._Deposit2Year;
			}
			set
			{
				if ((this._Deposit2Year != value))
				{
					this.OnDeposit2YearChanging(value);
					this.SendPropertyChanging();
					this._Deposit2Year = value;
					this.SendPropertyChanged("Deposit2Year");
					this.OnDeposit2YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deposit3Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=8)]
		public decimal Deposit3Year
		{
			get
			{
				return this._Deposit3Year;
			}
			set
			{
				if ((this._Deposit3Year != value))
				{
					this.OnDeposit3YearChanging(value);
					this.SendPropertyChanging();
					this._Deposit3Year = value;
					this.SendPropertyChanged("Deposit3Year");
					this.OnDeposit3YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Deposit5Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=9)]
		public decimal Deposit5Year
		{
			get
			{
				return this._Deposit5Year;
			}
			set
			{
				if ((this._Deposit5Year != value))
				{
					this.OnDeposit5YearChanging(value);
					this.SendPropertyChanging();
					this._Deposit5Year = value;
					this.SendPropertyChanged("Deposit5Year");
					this.OnDeposit5YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DepositG1Year", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=10)]
		public decimal DepositG1Year
		{
			get
			{
				return this._DepositG1Year;
			}
			set
			{
				if ((this._DepositG1Year != value))
				{
					this.OnDepositG1YearChanging(value);
					this.SendPropertyChanging();
					this._DepositG1Year = value;
					this.SendPropertyChanged("DepositG1Year");
					this.OnDepositG1YearChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Bond", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=11)]
		public decimal Bond
		{
			get
			{
				return this._Bond;
			}
			set
			{
				if ((this._Bond != value))
				{
					this.OnBondChanging(value);
					this.SendPropertyChanging();
					this._Bond = value;
					this.SendPropertyChanged("Bond");
					this.OnBondChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BondFund", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=12)]
		public decimal BondFund
		{
			get
			{
				return this._BondFund;
			}
			set
			{
				if ((this._BondFund != value))
				{
					this.OnBondFundChanging(value);
					this.SendPropertyChanging();
					this._BondFund = value;
					this.SendPropertyChanged("BondFund");
					this.OnBondFundChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BalanceFund", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=13)]
		public decimal BalanceFund
		{
			get
			{
				return this._BalanceFund;
			}
			set
			{
				if ((this._BalanceFund != value))
				{
					this.OnBalanceFundChanging(value);
					this.SendPropertyChanging();
					this._BalanceFund = value;
					this.SendPropertyChanged("BalanceFund");
					this.OnBalanceFundChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_EquityFund", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=14)]
		public decimal EquityFund
		{
			get
			{
				return this._EquityFund;
			}
			set
			{
				if ((this._EquityFund != value))
				{
					this.OnEquityFundChanging(value);
					this.SendPropertyChanging();
					this._EquityFund = value;
					this.SendPropertyChanged("EquityFund");
					this.OnEquityFundChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Stock", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=15)]
		public decimal Stock
		{
			get
			{
				return this._Stock;
			}
			set
			{
				if ((this._Stock != value))
				{
					this.OnStockChanging(value);
					this.SendPropertyChanging();
					this._Stock = value;
					this.SendPropertyChanged("Stock");
					this.OnStockChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Future", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=16)]
		public decimal Future
		{
			get
			{
				return this._Future;
			}
			set
			{
				if ((this._Future != value))
				{
					this.OnFutureChanging(value);
					this.SendPropertyChanging();
					this._Future = value;
					this.SendPropertyChanged("Future");
					this.OnFutureChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gold", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=17)]
		public decimal Gold
		{
			get
			{
				return this._Gold;
			}
			set
			{
				if ((this._Gold != value))
				{
					this.OnGoldChanging(value);
					this.SendPropertyChanging();
					this._Gold = value;
					this.SendPropertyChanged("Gold");
					this.OnGoldChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_InsuranceCash", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=18)]
		public decimal InsuranceCash
		{
			get
			{
				return this._InsuranceCash;
			}
			set
			{
				if ((this._InsuranceCash != value))
				{
					this.OnInsuranceCashChanging(value);
					this.SendPropertyChanging();
					this._InsuranceCash = value;
					this.SendPropertyChanged("InsuranceCash");
					this.OnInsuranceCashChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SocialSecurity", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=19)]
		public decimal SocialSecurity
		{
			get
			{
				return this._SocialSecurity;
			}
			set
			{
				if ((this._SocialSecurity != value))
				{
					this.OnSocialSecurityChanging(value);
					this.SendPropertyChanging();
					this._SocialSecurity = value;
					this.SendPropertyChanged("SocialSecurity");
					this.OnSocialSecurityChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HouseInvest", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=20)]
		public decimal HouseInvest
		{
			get
			{
				return this._HouseInvest;
			}
			set
			{
				if ((this._HouseInvest != value))
				{
					this.OnHouseInvestChanging(value);
					this.SendPropertyChanging();
					this._HouseInvest = value;
					this.SendPropertyChanged("HouseInvest");
					this.OnHouseInvestChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=21)]
		public decimal Company
		{
			get
			{
				return this._Company;
			}
			set
			{
				if ((this._Company != value))
				{
					this.OnCompanyChanging(value);
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
					this.OnCompanyChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_House", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=22)]
		public decimal House
		{
			get
			{
				return this._House;
			}
			set
			{
				if ((this._House != value))
				{
					this.OnHouseChanging(value);
					this.SendPropertyChanging();
					this._House = value;
					this.SendPropertyChanged("House");
					this.OnHouseChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Car", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=23)]
		public decimal Car
		{
			get
			{
				return this._Car;
			}
			set
			{
				if ((this._Car != value))
				{
					this.OnCarChanging(value);
					this.SendPropertyChanging();
					this._Car = value;
					this.SendPropertyChanged("Car");
					this.OnCarChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ValuableCollection", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=24)]
		public decimal ValuableCollection
		{
			get
			{
				return this._ValuableCollection;
			}
			set
			{
				if ((this._ValuableCollection != value))
				{
					this.OnValuableCollectionChanging(value);
					this.SendPropertyChanging();
					this._ValuableCollection = value;
					this.SendPropertyChanged("ValuableCollection");
					this.OnValuableCollectionChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Other", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=25)]
		public decimal Other
		{
			get
			{
				return this._Other;
			}
			set
			{
				if ((this._Other != value))
				{
					this.OnOtherChanging(value);
					this.SendPropertyChanging();
					this._Other = value;
					this.SendPropertyChanged("Other");
					this.OnOtherChanged();
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OtherClaims", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[DataMember(Order=26)]
		public decimal OtherClaims
		{
			get
			{
				return this._OtherClaims;
			}
			set
			{
				if ((this._OtherClaims != value))
				{
					this.OnOtherClaimsChanging(value);
					this.SendPropertyChanging();
					this._OtherClaims = value;
					this.SendPropertyChanged("OtherClaims");
					this.OnOtherClaimsChanged();
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Combine(this._propertyChanging, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanging = ((PropertyChangingEventHandler)(global::System.Delegate.Remove(this._propertyChanging, value)));
			}
		}
		
		public event PropertyChangedEventHandler PropertyChanged
		{
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Combine(this._propertyChanged, value)));
			}
			[global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove
			{
				this._propertyChanged = ((PropertyChangedEventHandler)(global::System.Delegate.Remove(this._propertyChanged, value)));
			}
		}
		
		protected virtual void SendPropertyChanging()
		{
			if ((this._propertyChanging != null))
			{
				this._propertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this._propertyChanged != null))
			{
				this._propertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
		}
		
		[global::System.Runtime.Serialization.OnDeserializingAttribute()]
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
        #region Extensibility Method Definitions
        partial void OnClientIdChanging(System.Guid value);
        partial void OnClientIdChanged();
        partial void OnCashChanging(decimal value);
        partial void OnCashChanged();
        partial void OnCash1YearChanging(decimal value);
        partial void OnCash1YearChanged();
        partial void OnMoneyFundChanging(decimal value);
        partial void OnMoneyFundChanged();
        partial void OnCash1YearForeignChanging(decimal value);
        partial void OnCash1YearForeignChanged();
        partial void OnDeposit1YearChanging(decimal value);
        partial void OnDeposit1YearChanged();
        partial void OnDeposit2YearChanging(decimal value);
        partial void OnDeposit2YearChanged();
        partial void OnDeposit3YearChanging(decimal value);
        partial void OnDeposit3YearChanged();
        partial void OnDeposit5YearChanging(decimal value);
        partial void OnDeposit5YearChanged();
        partial void OnDepositG1YearChanging(decimal value);
        partial void OnDepositG1YearChanged();
        partial void OnBondChanging(decimal value);
        partial void OnBondChanged();
        partial void OnBondFundChanging(decimal value);
        partial void OnBondFundChanged();
        partial void OnBalanceFundChanging(decimal value);
        partial void OnBalanceFundChanged();
        partial void OnEquityFundChanging(decimal value);
        partial void OnEquityFundChanged();
        partial void OnStockChanging(decimal value);
        partial void OnStockChanged();
        partial void OnFutureChanging(decimal value);
        partial void OnFutureChanged();
        partial void OnGoldChanging(decimal value);
        partial void OnGoldChanged();
        partial void OnInsuranceCashChanging(decimal value);
        partial void OnInsuranceCashChanged();
        partial void OnSocialSecurityChanging(decimal value);
        partial void OnSocialSecurityChanged();
        partial void OnHouseInvestChanging(decimal value);
        partial void OnHouseInvestChanged();
        partial void OnCompanyChanging(decimal value);
        partial void OnCompanyChanged();
        partial void OnHouseChanging(decimal value);
        partial void OnHouseChanged();
        partial void OnCarChanging(decimal value);
        partial void OnCarChanged();
        partial void OnValuableCollectionChanging(decimal value);
        partial void OnValuableCollectionChanged();
        partial void OnOtherChanging(decimal value);
        partial void OnOtherChanged();
        partial void OnOtherClaimsChanging(decimal value);
        partial void OnOtherClaimsChanged();
        #endregion
    }
}
#pragma warning restore 1591
