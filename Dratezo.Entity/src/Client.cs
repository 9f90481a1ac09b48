using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Dratezo.Entity
{
	/// <summary>
	/// A client of the planner (dbo.Clients). ClientId and CreateDate are filled in by the
	/// database on insert; ClientDAL.UpdateClient attaches the whole row, so every column skips
	/// the update check.
	/// </summary>
	[DataContract]
	[Table(Name="dbo.Clients")]
	public partial class Client : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// One shared instance with an empty name serves every PropertyChanging event, so nothing
		/// is allocated per change. Handlers cannot tell which property is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
				/// <summary>
				/// LINQ to SQL reads and writes these fields directly through each column's Storage
				/// name, bypassing the setters when loading rows. Renaming a field means updating
				/// its Storage string as well.
				/// </summary>
				private System.Guid _ClientId;
				private byte _Status;
				private string _ClientName;
				private bool _Gender;
				private System.DateTime _ClientBirth;
				private string _ClientIDCard;
				private string _Tel;
				private string _Address;
				private string _Email;
				private byte _Country;
				private int _ClientAnnualIncome;
				private decimal _ClientIncomeGrowth;
				private byte _ClientCompanyType;
				private System.Nullable<short> _ClientWorkYears;
				private byte _ClientHealth;
				private string _SponseName;
				private string _SponseIDCard;
				private System.Nullable<System.DateTime> _SponseBirth;
				private System.Nullable<int> _SponseAnnualIncome;
				private System.Nullable<decimal> _SponseIncomeGrowth;
				private System.Nullable<byte> _SponseCompanyType;
				private System.Nullable<short> _SponseWorkYears;
				private System.Nullable<byte> _SponseHealth;
				private System.Nullable<System.DateTime> _WeddingDate;
				private byte _SavingRate;
				private System.Nullable<System.DateTime> _Child1Birth;
				private System.Nullable<byte> _Child1Age;
				private System.Nullable<byte> _Child1AbroadAge;
				private System.Nullable<System.DateTime> _Child2Birth;
				private System.Nullable<byte> _Child2Age;
				private System.Nullable<byte> _Child2AbroadAge;
				private System.Nullable<System.DateTime> _Child3Birth;
				private System.Nullable<byte> _Child3Age;
				private System.Nullable<byte> _Child3AbroadAge;
				private System.Nullable<System.DateTime> _Child4Birth;
				private System.Nullable<byte> _Child4Age;
				private System.Nullable<byte> _Child4AbroadAge;
				private System.Nullable<System.DateTime> _Child5Birth;
				private System.Nullable<byte> _Child5Age;
				private System.Nullable<byte> _Child5AbroadAge;
				private System.Nullable<System.DateTime> _Child6Birth;
				private System.Nullable<byte> _Child6Age;
				private System.Nullable<byte> _Child6AbroadAge;
				private byte _AddLifeYears;
				private decimal _ClientLifeInsureAmount;
				private System.Nullable<decimal> _SponseInsureAmount;
				private byte _GuaranteeYears;
				private byte _ClientRetireAge;
				private System.Nullable<byte> _SponseRetireAge;
				private int _ClientPension;
				private System.Nullable<int> _SpousePension;
				private decimal _ExpendAdjust;
				private decimal _ExpendGrowth;
				private bool _SampleClient;
				private System.DateTime _CreateDate;
		
		/// <summary>
		/// The constructor runs Initialize, and the deserialization path calls it as well.
		/// </summary>
		public Client()
		{
			Initialize();
		}
		
		/// <summary>
		/// The primary key is generated by the database. It is left out of the INSERT and read back
		/// afterwards (AutoSync.OnInsert), so a value set before inserting is replaced. Updates and
		/// deletes locate the row by this key alone, and changing it on a tracked row makes
		/// SubmitChanges throw.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", AutoSync=AutoSync.OnInsert, DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public System.Guid ClientId
		{
			get
			{
				return this._ClientId;
			}
			set
			{
				// Comparing first means that reassigning an equal value raises neither event.
				if ((this._ClientId != value))
				{
					// PropertyChanging fires before the field changes so the change tracker can
					// copy the original values while they are still unmodified. Every setter keeps
					// this order.
					this.SendPropertyChanging();
					this._ClientId = value;
					// The name passed must match the property name for bound views to refresh.
					this.SendPropertyChanged("ClientId");
				}
			}
		}
		
		/// <summary>
		/// DataMember Order sets the element order DataContractSerializer writes and expects, so
		/// renumbering changes the serialized form. TinyInt holds 0 to 255, matching byte.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		public byte Status
		{
			get
			{
				return this._Status;
			}
			set
			{
				if ((this._Status != value))
				{
					this.SendPropertyChanging();
					this._Status = value;
					this.SendPropertyChanged("Status");
				}
			}
		}
		
		/// <summary>
		/// CanBeNull=false matches the NOT NULL column, so a null name cannot be stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientName", DbType="NVarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		public string ClientName
		{
			get
			{
				return this._ClientName;
			}
			set
			{
				if ((this._ClientName != value))
				{
					this.SendPropertyChanging();
					this._ClientName = value;
					this.SendPropertyChanged("ClientName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Gender", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		public bool Gender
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
		/// SmallDateTime keeps only minutes and covers a far narrower range than DateTime. An unset
		/// birth (DateTime.MinValue) cannot be stored, and seconds are rounded away.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientBirth", DbType="SmallDateTime NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		public System.DateTime ClientBirth
		{
			get
			{
				return this._ClientBirth;
			}
			set
			{
				if ((this._ClientBirth != value))
				{
					this.SendPropertyChanging();
					this._ClientBirth = value;
					this.SendPropertyChanged("ClientBirth");
				}
			}
		}
		
		/// <summary>
		/// Text columns have fixed maximum lengths: 50 here, 200 for Tel, 2000 for Address and 100
		/// for Email. Longer strings are rejected by the database when changes are submitted, not
		/// by this class.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientIDCard", DbType="NVarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		public string ClientIDCard
		{
			get
			{
				return this._ClientIDCard;
			}
			set
			{
				if ((this._ClientIDCard != value))
				{
					this.SendPropertyChanging();
					this._ClientIDCard = value;
					this.SendPropertyChanged("ClientIDCard");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tel", DbType="NVarChar(200)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		public string Tel
		{
			get
			{
				return this._Tel;
			}
			set
			{
				if ((this._Tel != value))
				{
					this.SendPropertyChanging();
					this._Tel = value;
					this.SendPropertyChanged("Tel");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(2000)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		public string Address
		{
			get
			{
				return this._Address;
			}
			set
			{
				if ((this._Address != value))
				{
					this.SendPropertyChanging();
					this._Address = value;
					this.SendPropertyChanged("Address");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(100)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		public string Email
		{
			get
			{
				return this._Email;
			}
			set
			{
				if ((this._Email != value))
				{
					this.SendPropertyChanging();
					this._Email = value;
					this.SendPropertyChanged("Email");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Country", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public byte Country
		{
			get
			{
				return this._Country;
			}
			set
			{
				if ((this._Country != value))
				{
					this.SendPropertyChanging();
					this._Country = value;
					this.SendPropertyChanged("Country");
				}
			}
		}
		
		/// <summary>
		/// Int NOT NULL maps to int, so only whole amounts are held.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientAnnualIncome", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		public int ClientAnnualIncome
		{
			get
			{
				return this._ClientAnnualIncome;
			}
			set
			{
				if ((this._ClientAnnualIncome != value))
				{
					this.SendPropertyChanging();
					this._ClientAnnualIncome = value;
					this.SendPropertyChanged("ClientAnnualIncome");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,4) keeps four decimal places, so extra precision does not survive a round
		/// trip.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientIncomeGrowth", DbType="Decimal(18,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		public decimal ClientIncomeGrowth
		{
			get
			{
				return this._ClientIncomeGrowth;
			}
			set
			{
				if ((this._ClientIncomeGrowth != value))
				{
					this.SendPropertyChanging();
					this._ClientIncomeGrowth = value;
					this.SendPropertyChanged("ClientIncomeGrowth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientCompanyType", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
		public byte ClientCompanyType
		{
			get
			{
				return this._ClientCompanyType;
			}
			set
			{
				if ((this._ClientCompanyType != value))
				{
					this.SendPropertyChanging();
					this._ClientCompanyType = value;
					this.SendPropertyChanged("ClientCompanyType");
				}
			}
		}
		
		/// <summary>
		/// A nullable column maps to a nullable property, and null means no value is stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientWorkYears", DbType="SmallInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
		public System.Nullable<short> ClientWorkYears
		{
			get
			{
				return this._ClientWorkYears;
			}
			set
			{
				// The lifted comparison treats null to null as equal and null to a value as a
				// change, so only real changes raise events.
				if ((this._ClientWorkYears != value))
				{
					this.SendPropertyChanging();
					this._ClientWorkYears = value;
					this.SendPropertyChanged("ClientWorkYears");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientHealth", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
		public byte ClientHealth
		{
			get
			{
				return this._ClientHealth;
			}
			set
			{
				if ((this._ClientHealth != value))
				{
					this.SendPropertyChanging();
					this._ClientHealth = value;
					this.SendPropertyChanged("ClientHealth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseName", DbType="NVarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
		public string SponseName
		{
			get
			{
				return this._SponseName;
			}
			set
			{
				if ((this._SponseName != value))
				{
					this.SendPropertyChanging();
					this._SponseName = value;
					this.SendPropertyChanged("SponseName");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseIDCard", DbType="NVarChar(50)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
		public string SponseIDCard
		{
			get
			{
				return this._SponseIDCard;
			}
			set
			{
				if ((this._SponseIDCard != value))
				{
					this.SendPropertyChanging();
					this._SponseIDCard = value;
					this.SendPropertyChanged("SponseIDCard");
				}
			}
		}
		
		/// <summary>
		/// All spouse columns are nullable, so a client without spouse data keeps them null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseBirth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
		public System.Nullable<System.DateTime> SponseBirth
		{
			get
			{
				return this._SponseBirth;
			}
			set
			{
				if ((this._SponseBirth != value))
				{
					this.SendPropertyChanging();
					this._SponseBirth = value;
					this.SendPropertyChanged("SponseBirth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseAnnualIncome", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
		public System.Nullable<int> SponseAnnualIncome
		{
			get
			{
				return this._SponseAnnualIncome;
			}
			set
			{
				if ((this._SponseAnnualIncome != value))
				{
					this.SendPropertyChanging();
					this._SponseAnnualIncome = value;
					this.SendPropertyChanged("SponseAnnualIncome");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseIncomeGrowth", DbType="Decimal(18,4)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
		public System.Nullable<decimal> SponseIncomeGrowth
		{
			get
			{
				return this._SponseIncomeGrowth;
			}
			set
			{
				if ((this._SponseIncomeGrowth != value))
				{
					this.SendPropertyChanging();
					this._SponseIncomeGrowth = value;
					this.SendPropertyChanged("SponseIncomeGrowth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseCompanyType", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=21)]
		public System.Nullable<byte> SponseCompanyType
		{
			get
			{
				return this._SponseCompanyType;
			}
			set
			{
				if ((this._SponseCompanyType != value))
				{
					this.SendPropertyChanging();
					this._SponseCompanyType = value;
					this.SendPropertyChanged("SponseCompanyType");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseWorkYears", DbType="SmallInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=22)]
		public System.Nullable<short> SponseWorkYears
		{
			get
			{
				return this._SponseWorkYears;
			}
			set
			{
				if ((this._SponseWorkYears != value))
				{
					this.SendPropertyChanging();
					this._SponseWorkYears = value;
					this.SendPropertyChanged("SponseWorkYears");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseHealth", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=23)]
		public System.Nullable<byte> SponseHealth
		{
			get
			{
				return this._SponseHealth;
			}
			set
			{
				if ((this._SponseHealth != value))
				{
					this.SendPropertyChanging();
					this._SponseHealth = value;
					this.SendPropertyChanged("SponseHealth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WeddingDate", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=24)]
		public System.Nullable<System.DateTime> WeddingDate
		{
			get
			{
				return this._WeddingDate;
			}
			set
			{
				if ((this._WeddingDate != value))
				{
					this.SendPropertyChanging();
					this._WeddingDate = value;
					this.SendPropertyChanged("WeddingDate");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SavingRate", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=25)]
		public byte SavingRate
		{
			get
			{
				return this._SavingRate;
			}
			set
			{
				if ((this._SavingRate != value))
				{
					this.SendPropertyChanging();
					this._SavingRate = value;
					this.SendPropertyChanged("SavingRate");
				}
			}
		}
		
		/// <summary>
		/// There are six fixed child slots, each with a birth date and two ages. Unused slots stay
		/// null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child1Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=26)]
		public System.Nullable<System.DateTime> Child1Birth
		{
			get
			{
				return this._Child1Birth;
			}
			set
			{
				if ((this._Child1Birth != value))
				{
					this.SendPropertyChanging();
					this._Child1Birth = value;
					this.SendPropertyChanged("Child1Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child1Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=27)]
		public System.Nullable<byte> Child1Age
		{
			get
			{
				return this._Child1Age;
			}
			set
			{
				if ((this._Child1Age != value))
				{
					this.SendPropertyChanging();
					this._Child1Age = value;
					this.SendPropertyChanged("Child1Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child1AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=28)]
		public System.Nullable<byte> Child1AbroadAge
		{
			get
			{
				return this._Child1AbroadAge;
			}
			set
			{
				if ((this._Child1AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child1AbroadAge = value;
					this.SendPropertyChanged("Child1AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child2Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=29)]
		public System.Nullable<System.DateTime> Child2Birth
		{
			get
			{
				return this._Child2Birth;
			}
			set
			{
				if ((this._Child2Birth != value))
				{
					this.SendPropertyChanging();
					this._Child2Birth = value;
					this.SendPropertyChanged("Child2Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child2Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=30)]
		public System.Nullable<byte> Child2Age
		{
			get
			{
				return this._Child2Age;
			}
			set
			{
				if ((this._Child2Age != value))
				{
					this.SendPropertyChanging();
					this._Child2Age = value;
					this.SendPropertyChanged("Child2Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child2AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=31)]
		public System.Nullable<byte> Child2AbroadAge
		{
			get
			{
				return this._Child2AbroadAge;
			}
			set
			{
				if ((this._Child2AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child2AbroadAge = value;
					this.SendPropertyChanged("Child2AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child3Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=32)]
		public System.Nullable<System.DateTime> Child3Birth
		{
			get
			{
				return this._Child3Birth;
			}
			set
			{
				if ((this._Child3Birth != value))
				{
					this.SendPropertyChanging();
					this._Child3Birth = value;
					this.SendPropertyChanged("Child3Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child3Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=33)]
		public System.Nullable<byte> Child3Age
		{
			get
			{
				return this._Child3Age;
			}
			set
			{
				if ((this._Child3Age != value))
				{
					this.SendPropertyChanging();
					this._Child3Age = value;
					this.SendPropertyChanged("Child3Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child3AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=34)]
		public System.Nullable<byte> Child3AbroadAge
		{
			get
			{
				return this._Child3AbroadAge;
			}
			set
			{
				if ((this._Child3AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child3AbroadAge = value;
					this.SendPropertyChanged("Child3AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child4Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=35)]
		public System.Nullable<System.DateTime> Child4Birth
		{
			get
			{
				return this._Child4Birth;
			}
			set
			{
				if ((this._Child4Birth != value))
				{
					this.SendPropertyChanging();
					this._Child4Birth = value;
					this.SendPropertyChanged("Child4Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child4Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=36)]
		public System.Nullable<byte> Child4Age
		{
			get
			{
				return this._Child4Age;
			}
			set
			{
				if ((this._Child4Age != value))
				{
					this.SendPropertyChanging();
					this._Child4Age = value;
					this.SendPropertyChanged("Child4Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child4AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=37)]
		public System.Nullable<byte> Child4AbroadAge
		{
			get
			{
				return this._Child4AbroadAge;
			}
			set
			{
				if ((this._Child4AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child4AbroadAge = value;
					this.SendPropertyChanged("Child4AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child5Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=38)]
		public System.Nullable<System.DateTime> Child5Birth
		{
			get
			{
				return this._Child5Birth;
			}
			set
			{
				if ((this._Child5Birth != value))
				{
					this.SendPropertyChanging();
					this._Child5Birth = value;
					this.SendPropertyChanged("Child5Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child5Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=39)]
		public System.Nullable<byte> Child5Age
		{
			get
			{
				return this._Child5Age;
			}
			set
			{
				if ((this._Child5Age != value))
				{
					this.SendPropertyChanging();
					this._Child5Age = value;
					this.SendPropertyChanged("Child5Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child5AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=40)]
		public System.Nullable<byte> Child5AbroadAge
		{
			get
			{
				return this._Child5AbroadAge;
			}
			set
			{
				if ((this._Child5AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child5AbroadAge = value;
					this.SendPropertyChanged("Child5AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child6Birth", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=41)]
		public System.Nullable<System.DateTime> Child6Birth
		{
			get
			{
				return this._Child6Birth;
			}
			set
			{
				if ((this._Child6Birth != value))
				{
					this.SendPropertyChanging();
					this._Child6Birth = value;
					this.SendPropertyChanged("Child6Birth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child6Age", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=42)]
		public System.Nullable<byte> Child6Age
		{
			get
			{
				return this._Child6Age;
			}
			set
			{
				if ((this._Child6Age != value))
				{
					this.SendPropertyChanging();
					this._Child6Age = value;
					this.SendPropertyChanged("Child6Age");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Child6AbroadAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=43)]
		public System.Nullable<byte> Child6AbroadAge
		{
			get
			{
				return this._Child6AbroadAge;
			}
			set
			{
				if ((this._Child6AbroadAge != value))
				{
					this.SendPropertyChanging();
					this._Child6AbroadAge = value;
					this.SendPropertyChanged("Child6AbroadAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_AddLifeYears", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=44)]
		public byte AddLifeYears
		{
			get
			{
				return this._AddLifeYears;
			}
			set
			{
				if ((this._AddLifeYears != value))
				{
					this.SendPropertyChanging();
					this._AddLifeYears = value;
					this.SendPropertyChanged("AddLifeYears");
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,2) keeps two decimal places.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientLifeInsureAmount", DbType="Decimal(18,2) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=45)]
		public decimal ClientLifeInsureAmount
		{
			get
			{
				return this._ClientLifeInsureAmount;
			}
			set
			{
				if ((this._ClientLifeInsureAmount != value))
				{
					this.SendPropertyChanging();
					this._ClientLifeInsureAmount = value;
					this.SendPropertyChanged("ClientLifeInsureAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseInsureAmount", DbType="Decimal(18,2)", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=46)]
		public System.Nullable<decimal> SponseInsureAmount
		{
			get
			{
				return this._SponseInsureAmount;
			}
			set
			{
				if ((this._SponseInsureAmount != value))
				{
					this.SendPropertyChanging();
					this._SponseInsureAmount = value;
					this.SendPropertyChanged("SponseInsureAmount");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_GuaranteeYears", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=47)]
		public byte GuaranteeYears
		{
			get
			{
				return this._GuaranteeYears;
			}
			set
			{
				if ((this._GuaranteeYears != value))
				{
					this.SendPropertyChanging();
					this._GuaranteeYears = value;
					this.SendPropertyChanged("GuaranteeYears");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientRetireAge", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=48)]
		public byte ClientRetireAge
		{
			get
			{
				return this._ClientRetireAge;
			}
			set
			{
				if ((this._ClientRetireAge != value))
				{
					this.SendPropertyChanging();
					this._ClientRetireAge = value;
					this.SendPropertyChanged("ClientRetireAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SponseRetireAge", DbType="TinyInt", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=49)]
		public System.Nullable<byte> SponseRetireAge
		{
			get
			{
				return this._SponseRetireAge;
			}
			set
			{
				if ((this._SponseRetireAge != value))
				{
					this.SendPropertyChanging();
					this._SponseRetireAge = value;
					this.SendPropertyChanged("SponseRetireAge");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientPension", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=50)]
		public int ClientPension
		{
			get
			{
				return this._ClientPension;
			}
			set
			{
				if ((this._ClientPension != value))
				{
					this.SendPropertyChanging();
					this._ClientPension = value;
					this.SendPropertyChanged("ClientPension");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SpousePension", DbType="Int", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=51)]
		public System.Nullable<int> SpousePension
		{
			get
			{
				return this._SpousePension;
			}
			set
			{
				if ((this._SpousePension != value))
				{
					this.SendPropertyChanging();
					this._SpousePension = value;
					this.SendPropertyChanged("SpousePension");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpendAdjust", DbType="Decimal(18,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=52)]
		public decimal ExpendAdjust
		{
			get
			{
				return this._ExpendAdjust;
			}
			set
			{
				if ((this._ExpendAdjust != value))
				{
					this.SendPropertyChanging();
					this._ExpendAdjust = value;
					this.SendPropertyChanged("ExpendAdjust");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpendGrowth", DbType="Decimal(18,4) NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=53)]
		public decimal ExpendGrowth
		{
			get
			{
				return this._ExpendGrowth;
			}
			set
			{
				if ((this._ExpendGrowth != value))
				{
					this.SendPropertyChanging();
					this._ExpendGrowth = value;
					this.SendPropertyChanged("ExpendGrowth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_SampleClient", DbType="Bit NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=54)]
		public bool SampleClient
		{
			get
			{
				return this._SampleClient;
			}
			set
			{
				if ((this._SampleClient != value))
				{
					this.SendPropertyChanging();
					this._SampleClient = value;
					this.SendPropertyChanged("SampleClient");
				}
			}
		}
		
		/// <summary>
		/// CreateDate is database-generated, so it is not sent on insert. Changing it on a tracked
		/// row makes SubmitChanges throw, since generated members cannot be modified.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="SmallDateTime NOT NULL", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=55)]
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
					this.SendPropertyChanging();
					this._CreateDate = value;
					this.SendPropertyChanged("CreateDate");
				}
			}
		}
		
		/// <summary>
		/// Because the class implements INotifyPropertyChanging, LINQ to SQL relies on
		/// PropertyChanging to learn that a tracked row is modified rather than comparing copies. A
		/// setter that skipped the event would let its change go unsaved.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// The method is virtual, so a derived class can intercept notifications.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			// With no subscriber, such as an entity that no context tracks, nothing is raised.
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// A new args object is created per call to carry the property name, unlike the shared
		/// changing args.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		/// <summary>
		/// Initialize is shared by the constructor and OnDeserializing, so any setup placed here
		/// runs on both paths.
		/// </summary>
		private void Initialize()
		{
		}
		
		/// <summary>
		/// DataContractSerializer creates instances without running constructors, so this callback
		/// is the only place Initialize runs for deserialized objects. EditorBrowsable Never only
		/// hides it from IntelliSense.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
