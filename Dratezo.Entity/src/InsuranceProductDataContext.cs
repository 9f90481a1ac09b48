/*
 * Maps the InsuranceProduct database for LINQ to SQL through attributes. Two tables are exposed as
 * typed sets: dbo.LifeFee as LifeFee and dbo.ProductList as InsuranceProduct. Six fee stored
 * procedures are wrapped, and one more returns LifeFee-shaped rows. Each fee wrapper hands its
 * arguments to ExecuteMethodCall, copies the procedure's output fee back into the caller's ref
 * parameter and returns the procedure's integer return code. Both entity classes raise
 * PropertyChanging before and PropertyChanged after every real value change, and the context's
 * change tracker relies on that order to detect edits.
 */
namespace Dratezo.Entity {
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Reflection;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	
	
	/// <summary>
	/// Gives the database name tied to this mapping; the actual server and catalog still come from
	/// whatever connection the constructor receives.
	/// </summary>
	[global::System.Data.Linq.Mapping.DatabaseAttribute(Name="InsuranceProduct")]
	public class InsuranceProductDataContext : System.Data.Linq.DataContext {
		
		/// <summary>
		/// One attribute mapping source is shared by every instance built through the first three
		/// constructors, so the model read from the attributes on this class and its entity types
		/// is built once rather than per context.
		/// </summary>
		private static System.Data.Linq.Mapping.MappingSource mappingSource = new AttributeMappingSource();
		
		/// <summary>
		/// The parameterless form takes InsuranceProductConnectionString from the application
		/// settings, so deployment configuration decides which server is used.
		/// </summary>
		public InsuranceProductDataContext() : 
				base(global::Dratezo.Entity.Properties.Settings.Default.InsuranceProductConnectionString, mappingSource) {
		}
		
		public InsuranceProductDataContext(string connection) : 
				base(connection, mappingSource) {
		}
		
		public InsuranceProductDataContext(System.Data.IDbConnection connection) : 
				base(connection, mappingSource) {
		}
		
		/// <summary>
		/// The mappingSource parameter shadows the static field, so a caller-supplied mapping
		/// replaces the shared attribute mapping for this instance only.
		/// </summary>
		public InsuranceProductDataContext(string connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) {
		}
		
		public InsuranceProductDataContext(System.Data.IDbConnection connection, System.Data.Linq.Mapping.MappingSource mappingSource) : 
				base(connection, mappingSource) {
		}
		
		/// <summary>
		/// Declared internal because LifeFee is internal; C# rejects a more visible member whose
		/// type is less visible.
		/// </summary>
		internal System.Data.Linq.Table<LifeFee> LifeFees {
			get {
				// GetTable only returns the queryable set; SQL runs when a query over it is
				// enumerated.
				return this.GetTable<LifeFee>();
			}
		}
		
		public System.Data.Linq.Table<InsuranceProduct> InsuranceProducts {
			get {
				return this.GetTable<InsuranceProduct>();
			}
		}
		
		/// <summary>
		/// The fee is both sent to and read back from the procedure through the ref p_Fee; the
		/// method's return value is the procedure's return code, not the fee.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetAccidentFee")]
		public int sp_GetAccidentFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Amount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			// GetCurrentMethod supplies this method's own MethodInfo, so ExecuteMethodCall can
			// read the FunctionAttribute and ParameterAttribute metadata and bind the arguments by
			// their declared order.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Amount, p_Fee);
			// Index 1 is p_Fee's position in the argument list (p_Amount is 0); reordering the
			// parameters without changing this index would read the wrong value.
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(1)));
			// The cast assumes the procedure returns an integer code.
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetEndowmentFee")]
		public int sp_GetEndowmentFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_RetireAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Amount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_CurrAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string p_PayMethod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			// The five arguments bind in order to the five declared parameters; p_PayMethod is
			// sent as VarChar(10).
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_RetireAge, p_Amount, p_CurrAge, p_PayMethod, p_Fee);
			// p_Fee is the fifth argument, hence index 4.
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// Same shape as sp_GetEndowmentFee except the first argument is a Bit gender flag instead
		/// of a retirement age; a null bool is sent as database NULL.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetFixedTimeFee")]
		public int sp_GetFixedTimeFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> p_Gender, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Amount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_CurrAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string p_PayMethod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Gender, p_Amount, p_CurrAge, p_PayMethod, p_Fee);
			// Index 4 again points at p_Fee, the last of the five arguments.
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetGuaranteeInvestFee")]
		public int sp_GetGuaranteeInvestFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_RetireAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Amount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_CurrAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string p_PayMethod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_RetireAge, p_Amount, p_CurrAge, p_PayMethod, p_Fee);
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetLifeTimeFee")]
		public int sp_GetLifeTimeFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> p_Gender, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Amount, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_CurrAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="VarChar(10)")] string p_PayMethod, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Gender, p_Amount, p_CurrAge, p_PayMethod, p_Fee);
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(4)));
			return ((int)(result.ReturnValue));
		}
		
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetMedicalFee")]
		public int sp_GetMedicalFee([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Bit")] System.Nullable<bool> p_Gender, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_CurrAge, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_Copies, [global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Decimal")] ref System.Nullable<decimal> p_Fee) {
			// Four arguments only, with p_Copies in third place and no payment method.
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_Gender, p_CurrAge, p_Copies, p_Fee);
			// p_Fee is fourth here, so it is read at index 3, not 4.
			p_Fee = ((System.Nullable<decimal>)(result.GetParameterValue(3)));
			return ((int)(result.ReturnValue));
		}
		
		/// <summary>
		/// The procedure's result columns are materialised onto LifeFee by column name. The method
		/// is internal because LifeFee is internal.
		/// </summary>
		[global::System.Data.Linq.Mapping.FunctionAttribute(Name="dbo.sp_GetPayMethod")]
		internal ISingleResult<LifeFee> sp_GetPayMethod([global::System.Data.Linq.Mapping.ParameterAttribute(DbType="Int")] System.Nullable<int> p_InsuranceType) {
			IExecuteResult result = this.ExecuteMethodCall(this, ((MethodInfo)(MethodInfo.GetCurrentMethod())), p_InsuranceType);
			// The ISingleResult is a forward-only result from a single execution and can be
			// enumerated only once, so callers should buffer it if they need to read it twice.
			return ((ISingleResult<LifeFee>)(result.ReturnValue));
		}
	}
	
	/// <summary>
	/// One row of dbo.LifeFee: a key, a product reference, a starting age and seven nullable
	/// Decimal(18,2) amount columns from OneTime through UntillRetire.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.LifeFee")]
	internal class LifeFee : INotifyPropertyChanging, INotifyPropertyChanged {
		
		/// <summary>
		/// A single shared instance with an empty property name is raised for every property, so no
		/// allocation occurs per change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _FeeId;
		
		private int _ProductId;
		
		private int _BeginAge;
		
		private System.Nullable<decimal> _OneTime;
		
		private System.Nullable<decimal> _Pay3Year;
		
		private System.Nullable<decimal> _Pay5Year;
		
		private System.Nullable<decimal> _Pay10Year;
		
		private System.Nullable<decimal> _Pay15Year;
		
		private System.Nullable<decimal> _Pay20Year;
		
		private System.Nullable<decimal> _UntillRetire;
		
		public LifeFee() {
		}
		
		/// <summary>
		/// The database assigns FeeId on insert (IDENTITY), and AutoSync.OnInsert copies the
		/// generated value back into the object after SubmitChanges.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FeeId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int FeeId {
			get {
				return this._FeeId;
			}
			set {
				// Skipping equal values keeps the change tracker from treating a property as
				// modified when the same value is written back.
				if ((this._FeeId != value)) {
                    // PropertyChanging must fire before the field changes so the tracker can
                    // capture the original value; calling it after the assignment would lose that
                    // value.
                    this.SendPropertyChanging();
					this._FeeId = value;
					this.SendPropertyChanged("FeeId");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never on this column, as on every column of this class, leaves the value out
		/// of any optimistic concurrency WHERE clause on update or delete.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ProductId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int ProductId {
			get {
				return this._ProductId;
			}
			set {
				if ((this._ProductId != value)) {
                    this.SendPropertyChanging();
					this._ProductId = value;
					this.SendPropertyChanged("ProductId");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_BeginAge", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int BeginAge {
			get {
				return this._BeginAge;
			}
			set {
				if ((this._BeginAge != value)) {
                    this.SendPropertyChanging();
					this._BeginAge = value;
					this.SendPropertyChanged("BeginAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_OneTime", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> OneTime {
			get {
				return this._OneTime;
			}
			set {
				// Nullable comparison treats null and null as equal, but null and 0 as different,
				// so switching between them raises the events.
				if ((this._OneTime != value)) {
                    this.SendPropertyChanging();
					this._OneTime = value;
					this.SendPropertyChanged("OneTime");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pay3Year", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> Pay3Year {
			get {
				return this._Pay3Year;
			}
			set {
				if ((this._Pay3Year != value)) {
                    this.SendPropertyChanging();
					this._Pay3Year = value;
					this.SendPropertyChanged("Pay3Year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pay5Year", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> Pay5Year {
			get {
				return this._Pay5Year;
			}
			set {
				if ((this._Pay5Year != value)) {
                    this.SendPropertyChanging();
					this._Pay5Year = value;
					this.SendPropertyChanged("Pay5Year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pay10Year", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> Pay10Year {
			get {
				return this._Pay10Year;
			}
			set {
				if ((this._Pay10Year != value)) {
                    this.SendPropertyChanging();
					this._Pay10Year = value;
					this.SendPropertyChanged("Pay10Year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pay15Year", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> Pay15Year {
			get {
				return this._Pay15Year;
			}
			set {
				if ((this._Pay15Year != value)) {
                    this.SendPropertyChanging();
					this._Pay15Year = value;
					this.SendPropertyChanged("Pay15Year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Pay20Year", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> Pay20Year {
			get {
				return this._Pay20Year;
			}
			set {
				if ((this._Pay20Year != value)) {
                    this.SendPropertyChanging();
					this._Pay20Year = value;
					this.SendPropertyChanged("Pay20Year");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UntillRetire", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<decimal> UntillRetire {
			get {
				return this._UntillRetire;
			}
			set {
				if ((this._UntillRetire != value)) {
                    this.SendPropertyChanging();
					this._UntillRetire = value;
					this.SendPropertyChanged("UntillRetire");
				}
			}
		}
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a subclass can intercept notifications. The property name is always empty
		/// here, and only PropertyChanged carries it.
		/// </summary>
		protected virtual void SendPropertyChanging() {
			if ((this.PropertyChanging != null)) {
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName) {
			if ((this.PropertyChanged != null)) {
				// A fresh args object is made on each call because the property name varies.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}

    /// <summary>
    /// The class name differs from its table; queries through InsuranceProducts read
    /// dbo.ProductList.
    /// </summary>
    [global::System.Data.Linq.Mapping.TableAttribute(Name = "dbo.ProductList")]
    public class InsuranceProduct : INotifyPropertyChanging, INotifyPropertyChanged
    {

        /// <summary>
        /// Shared empty-name args reused for every PropertyChanging, as in LifeFee.
        /// </summary>
        private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

        private int _ProductId;

        private string _CompanyName;

        private string _ProductName;

        private byte _ProductTypeId;

        private int _InsureLimit;

        private System.Nullable<bool> _Gender;

        private System.Nullable<byte> _RetireAge;

        private short _Multiple;

        private string _Description;

        public InsuranceProduct()
        {
        }

        /// <summary>
        /// ProductId is generated by the database (IDENTITY) and synced back after insert through
        /// AutoSync.OnInsert.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ProductId", AutoSync = AutoSync.OnInsert, DbType = "Int NOT NULL IDENTITY", IsPrimaryKey = true, IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
        public int ProductId
        {
            get
            {
                return this._ProductId;
            }
            set
            {
                if ((this._ProductId != value))
                {
                    this.SendPropertyChanging();
                    this._ProductId = value;
                    this.SendPropertyChanged("ProductId");
                }
            }
        }

        /// <summary>
        /// CanBeNull = false marks the member as non-nullable in the mapping, matching the NOT NULL
        /// NVarChar(100) column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_CompanyName", DbType = "NVarChar(100) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string CompanyName
        {
            get
            {
                return this._CompanyName;
            }
            set
            {
                // For strings, != compares contents, so assigning an equal but distinct string
                // instance raises no events.
                if ((this._CompanyName != value))
                {
                    this.SendPropertyChanging();
                    this._CompanyName = value;
                    this.SendPropertyChanged("CompanyName");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ProductName", DbType = "NVarChar(200) NOT NULL", CanBeNull = false, UpdateCheck = UpdateCheck.Never)]
        public string ProductName
        {
            get
            {
                return this._ProductName;
            }
            set
            {
                if ((this._ProductName != value))
                {
                    this.SendPropertyChanging();
                    this._ProductName = value;
                    this.SendPropertyChanged("ProductName");
                }
            }
        }

        /// <summary>
        /// A TinyInt column maps to byte, so the range is 0 to 255.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_ProductTypeId", DbType = "TinyInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public byte ProductTypeId
        {
            get
            {
                return this._ProductTypeId;
            }
            set
            {
                if ((this._ProductTypeId != value))
                {
                    this.SendPropertyChanging();
                    this._ProductTypeId = value;
                    this.SendPropertyChanged("ProductTypeId");
                }
            }
        }

        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_InsureLimit", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public int InsureLimit
        {
            get
            {
                return this._InsureLimit;
            }
            set
            {
                if ((this._InsureLimit != value))
                {
                    this.SendPropertyChanging();
                    this._InsureLimit = value;
                    this.SendPropertyChanged("InsureLimit");
                }
            }
        }

        /// <summary>
        /// A null value stores NULL in the Bit column.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Gender", DbType = "Bit", UpdateCheck = UpdateCheck.Never)]
        public System.Nullable<bool> Gender
        {
            get
            {
                return this._Gender;
            }
            set
            {
                if ((this._Gender != value))
                {
                    this.SendPropertyChanging();
                    this._Gender = value;
                    this.SendPropertyChanged("Gender");
                }
            }
        }

        /// <summary>
        /// Nullable byte over a nullable TinyInt; values above 255 cannot be represented.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_RetireAge", DbType = "TinyInt", UpdateCheck = UpdateCheck.Never)]
        public System.Nullable<byte> RetireAge
        {
            get
            {
                return this._RetireAge;
            }
            set
            {
                if ((this._RetireAge != value))
                {
                    this.SendPropertyChanging();
                    this._RetireAge = value;
                    this.SendPropertyChanged("RetireAge");
                }
            }
        }

        /// <summary>
        /// A SmallInt column maps to short, so the range is -32768 to 32767.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Multiple", DbType = "SmallInt NOT NULL", UpdateCheck = UpdateCheck.Never)]
        public short Multiple
        {
            get
            {
                return this._Multiple;
            }
            set
            {
                if ((this._Multiple != value))
                {
                    this.SendPropertyChanging();
                    this._Multiple = value;
                    this.SendPropertyChanged("Multiple");
                }
            }
        }

        /// <summary>
        /// NText column with no CanBeNull restriction, so a null string is stored as NULL.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_Description", DbType = "NText", UpdateCheck = UpdateCheck.Never)]
        public string Description
        {
            get
            {
                return this._Description;
            }
            set
            {
                if ((this._Description != value))
                {
                    this.SendPropertyChanging();
                    this._Description = value;
                    this.SendPropertyChanged("Description");
                }
            }
        }

        public event PropertyChangingEventHandler PropertyChanging;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises with the shared empty-name args whichever property is changing.
        /// </summary>
        protected virtual void SendPropertyChanging()
        {
            if ((this.PropertyChanging != null))
            {
                this.PropertyChanging(this, emptyChangingEventArgs);
            }
        }

        /// <summary>
        /// Builds new args carrying the changed property's name for PropertyChanged listeners.
        /// </summary>
        protected virtual void SendPropertyChanged(String propertyName)
        {
            if ((this.PropertyChanged != null))
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
