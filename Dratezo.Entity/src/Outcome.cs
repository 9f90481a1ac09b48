/*
 * Maps one row of the dbo.Outcome table to an object that LINQ to SQL can load, track and save,
 * and that DataContractSerializer can carry in a fixed member order. Apart from the Guid key
 * ClientId, every column is an int kept as a W, H and Family triple per category, plus a nullable
 * FamilyTotal that the database fills in. Every setter follows the same path: it compares the new
 * value with the backing field and returns silently when they match. Otherwise it raises
 * PropertyChanging, stores the value and raises PropertyChanged with the property's name. The
 * constructor and the OnDeserializing hook both run Initialize, so constructed and deserialized
 * instances go through the same setup.
 */
namespace Dratezo.Entity
{
	using System.Data.Linq;
	using System.Data.Linq.Mapping;
	using System.Data;
	using System.Linq.Expressions;
	using System.ComponentModel;
	using System;
	using System.Runtime.Serialization;

	/// <summary>
	/// LINQ to SQL maps this class to dbo.Outcome. No column attribute sets a Name, so each column
	/// name comes from the property name, and renaming a property changes the column it binds to.
	/// DataContract means only members marked DataMember travel in serialized form. The two
	/// change-notification interfaces let a DataContext learn of edits through events instead of by
	/// comparing snapshots.
	/// </summary>
	[global::System.Data.Linq.Mapping.TableAttribute(Name="dbo.Outcome")]
    [DataContract]
	public class Outcome : INotifyPropertyChanging, INotifyPropertyChanged
	{
		
		/// <summary>
		/// Every setter shares this one args instance, so a change costs no allocation on this
		/// side. Because it names no property, a PropertyChanging listener only learns that this
		/// object is about to change, and must wait for the PropertyChanged that follows to see
		/// which member it was.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Backing field for the primary key column. LINQ to SQL writes it directly when it loads a
		/// row, because the Storage setting on ClientId names this field.
		/// </summary>
		private System.Guid _ClientId;
		
		/// <summary>
		/// Backing fields for the NOT NULL int columns. Each starts at 0 in a new object, so any
		/// column left unassigned before insert is stored as 0 rather than rejected.
		/// </summary>
		private int _WBank;

		private int _HBank;

        private int _FamilyBank;

        private int _WInsurance;

        private int _HInsurance;

        private int _FamilyInsurance;

        private int _WMInsurance;

        private int _HMInsurance;

        private int _FamilyMInsurance;

        private int _WPInsurance;

        private int _HPInsurance;

        private int _FamilyPInsurance;

        private int _WParenting;

        private int _HParenting;

        private int _FamilyParenting;

        private int _WElder;

        private int _HElder;

        private int _FamilyElder;

        private int _WEducation;

        private int _HEducation;

        private int _FamilyEducation;

        private int _WGift;

        private int _HGift;

        private int _FamilyGift;

        private int _WCloth;

        private int _HCloth;

        private int _FamilyCloth;

        private int _WEntertainment;

        private int _HEntertainment;

        private int _FamilyEntertainment;

        private int _WTourism;

        private int _HTourism;

        private int _FamilyTourism;

        private int _WEat;

        private int _HEat;

        private int _FamilyEat;

        private int _WDiet;

        private int _HDiet;

        private int _FamilyDiet;

        private int _WTel;

        private int _HTel;

        private int _FamilyTel;

        private int _WParking;

        private int _HParking;

        private int _FamilyParking;

        private int _WBusGas;

        private int _HBusGas;

        private int _FamilyBusGas;

        private int _WMaintanance;

        private int _HMaintanance;

        private int _FamilyMaintanance;

        private int _WHomeSupply;

        private int _HHomeSupply;

        private int _FamilyHomeSupply;
        
        /// <summary>
        /// Nullable because the mapped column allows NULL and its value comes from the database. It
        /// stays null on a new object until a submit or a query fills it.
        /// </summary>
        private System.Nullable<int> _FamilyTotal;
		
		/// <summary>
		/// Runs the same Initialize step that OnDeserializing runs, so both ways of creating an
		/// Outcome end in the same state.
		/// </summary>
		public Outcome()
		{
			this.Initialize();
		}
		
		/// <summary>
		/// Marks the row identity: LINQ to SQL uses ClientId to identify a loaded Outcome and to
		/// key its UPDATE and DELETE statements. It does not accept a change to the identity member
		/// of an object it already tracks. UpdateCheck.Never keeps this column out of the
		/// optimistic concurrency check. Every column here has the same setting, so no column
		/// values besides the key are compared when saving.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 1)]
		public System.Guid ClientId
		{
			get
			{
				return this._ClientId;
			}
			set
			{
				// Guid is a value type, so this compares by value. Assigning an equal Guid raises
				// neither event and leaves the object unmarked as changed.
				if ((this._ClientId != value))
				{
					// Raised before the field changes, so a listener such as a DataContext's
					// change tracker can still read the old value and record it as the original.
					this.SendPropertyChanging();
					this._ClientId = value;
					// The string must match the property name exactly. The compiler does not check
					// it, and a listener that maps names to members would not find a misspelled
					// one.
					this.SendPropertyChanged("ClientId");
				}
			}
		}
		
		/// <summary>
		/// Storage points LINQ to SQL at _WBank, so rows read from the database fill the field
		/// directly and skip this setter and its events. Only code that assigns the property
		/// triggers change notification.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WBank", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 2)]
		public int WBank
		{
			get
			{
				return this._WBank;
			}
			set
			{
				// Example: with _WBank at 0, setting 500 raises PropertyChanging, stores 500 and
				// raises PropertyChanged("WBank"). Setting 500 again fails this test and does
				// nothing.
				if ((this._WBank != value))
				{
					this.SendPropertyChanging();
					this._WBank = value;
					this.SendPropertyChanged("WBank");
				}
			}
		}
		
		/// <summary>
		/// DataMember Order values run from 1 for ClientId to 56 for FamilyTotal, in declaration
		/// order, and DataContractSerializer writes members in that order. A new member given an
		/// order after 56 leaves the existing layout as it is.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HBank", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 3)]
		public int HBank
		{
			get
			{
				return this._HBank;
			}
			set
			{
				if ((this._HBank != value))
				{
					this.SendPropertyChanging();
					this._HBank = value;
					this.SendPropertyChanged("HBank");
				}
			}
		}
		
		/// <summary>
		/// Family values are stored columns in their own right. Nothing in this class derives them
		/// from the W and H members, so the caller must set each one.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyBank", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 4)]
		public int FamilyBank
		{
			get
			{
				return this._FamilyBank;
			}
			set
			{
				if ((this._FamilyBank != value))
				{
					this.SendPropertyChanging();
					this._FamilyBank = value;
					this.SendPropertyChanged("FamilyBank");
				}
			}
		}
		
		/// <summary>
		/// DbType Int NOT NULL matches the non-nullable int property. A NULL in this column has no
		/// representation here, and loading such a row fails.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 5)]
		public int WInsurance
		{
			get
			{
				return this._WInsurance;
			}
			set
			{
				if ((this._WInsurance != value))
				{
					this.SendPropertyChanging();
					this._WInsurance = value;
					this.SendPropertyChanged("WInsurance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 6)]
		public int HInsurance
		{
			get
			{
				return this._HInsurance;
			}
			// Because DataMember sits on the property, DataContractSerializer reads through the
			// getter and writes through this setter when deserializing. A freshly deserialized
			// object has no handlers yet, so the events are skipped.
			set
			{
				if ((this._HInsurance != value))
				{
					this.SendPropertyChanging();
					this._HInsurance = value;
					this.SendPropertyChanged("HInsurance");
				}
			}
		}
		
		/// <summary>
		/// UpdateCheck.Never on a value column means a concurrent edit by another context is not
		/// detected at save. The last SubmitChanges to write this column wins.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 7)]
		public int FamilyInsurance
		{
			get
			{
				return this._FamilyInsurance;
			}
			set
			{
				if ((this._FamilyInsurance != value))
				{
					this.SendPropertyChanging();
					this._FamilyInsurance = value;
					this.SendPropertyChanged("FamilyInsurance");
				}
			}
		}
		
		/// <summary>
		/// Neither the setter nor the mapping limits the range, so negative or very large ints are
		/// stored and compared as given.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WMInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 8)]
		public int WMInsurance
		{
			get
			{
				return this._WMInsurance;
			}
			set
			{
				if ((this._WMInsurance != value))
				{
					this.SendPropertyChanging();
					this._WMInsurance = value;
					this.SendPropertyChanged("WMInsurance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HMInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 9)]
		public int HMInsurance
		{
			get
			{
				return this._HMInsurance;
			}
			set
			{
				if ((this._HMInsurance != value))
				{
					this.SendPropertyChanging();
					this._HMInsurance = value;
					this.SendPropertyChanged("HMInsurance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyMInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 10)]
		public int FamilyMInsurance
		{
			get
			{
				return this._FamilyMInsurance;
			}
			set
			{
				if ((this._FamilyMInsurance != value))
				{
					this.SendPropertyChanging();
					this._FamilyMInsurance = value;
					this.SendPropertyChanged("FamilyMInsurance");
				}
			}
		}
		
		/// <summary>
		/// The column is addressed in SQL by the property name and in serialized form by its order,
		/// 11. Both are fixed in the attributes, so moving the declaration changes neither.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WPInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 11)]
		public int WPInsurance
		{
			get
			{
				return this._WPInsurance;
			}
			set
			{
				if ((this._WPInsurance != value))
				{
					this.SendPropertyChanging();
					this._WPInsurance = value;
					this.SendPropertyChanged("WPInsurance");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HPInsurance", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 12)]
		public int HPInsurance
		{
			get
			{
				return this._HPInsurance;
			}
			set
			{
				if ((this._HPInsurance != value))
				{
					this.SendPropertyChanging();
					this._HPInsurance = value;
					this.SendPropertyChanged("HPInsurance");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyPInsurance", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 13)]
        public int FamilyPInsurance
        {
            get
            {
                return this._FamilyPInsurance;
            }
            set
            {
                if ((this._FamilyPInsurance != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyPInsurance = value;
                    this.SendPropertyChanged("FamilyPInsurance");
                }
            }
        }
		
		/// <summary>
		/// Changing a value only marks the tracked object. Nothing reaches the table until the
		/// owning DataContext submits its changes.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WParenting", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 14)]
		public int WParenting
		{
			get
			{
				return this._WParenting;
			}
			set
			{
				if ((this._WParenting != value))
				{
					this.SendPropertyChanging();
					this._WParenting = value;
					this.SendPropertyChanged("WParenting");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HParenting", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 15)]
		public int HParenting
		{
			get
			{
				return this._HParenting;
			}
			set
			{
				if ((this._HParenting != value))
				{
					this.SendPropertyChanging();
					this._HParenting = value;
					this.SendPropertyChanged("HParenting");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyParenting", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 16)]
        public int FamilyParenting
        {
            get
            {
                return this._FamilyParenting;
            }
            set
            {
                if ((this._FamilyParenting != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyParenting = value;
                    this.SendPropertyChanged("FamilyParenting");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WElder", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 17)]
		public int WElder
		{
			get
			{
				return this._WElder;
			}
			set
			{
				if ((this._WElder != value))
				{
					this.SendPropertyChanging();
					this._WElder = value;
					this.SendPropertyChanged("WElder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HElder", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 18)]
		public int HElder
		{
			get
			{
				return this._HElder;
			}
			set
			{
				if ((this._HElder != value))
				{
					this.SendPropertyChanging();
					this._HElder = value;
					this.SendPropertyChanged("HElder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyElder", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 19)]
		public int FamilyElder
		{
			get
			{
				return this._FamilyElder;
			}
			set
			{
				if ((this._FamilyElder != value))
				{
					this.SendPropertyChanging();
					this._FamilyElder = value;
					this.SendPropertyChanged("FamilyElder");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WEducation", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 20)]
		public int WEducation
		{
			// The getter returns the field unchanged. None of the int properties compute or load
			// anything on read.
			get
			{
				return this._WEducation;
			}
			set
			{
				if ((this._WEducation != value))
				{
					this.SendPropertyChanging();
					this._WEducation = value;
					this.SendPropertyChanged("WEducation");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HEducation", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 21)]
		public int HEducation
		{
			get
			{
				return this._HEducation;
			}
			set
			{
				if ((this._HEducation != value))
				{
					this.SendPropertyChanging();
					this._HEducation = value;
					this.SendPropertyChanged("HEducation");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyEducation", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 22)]
        public int FamilyEducation
        {
            get
            {
                return this._FamilyEducation;
            }
            set
            {
                if ((this._FamilyEducation != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyEducation = value;
                    this.SendPropertyChanged("FamilyEducation");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WGift", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 23)]
		public int WGift
		{
			get
			{
				return this._WGift;
			}
			set
			{
				if ((this._WGift != value))
				{
					this.SendPropertyChanging();
					this._WGift = value;
					this.SendPropertyChanged("WGift");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HGift", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 24)]
		public int HGift
		{
			get
			{
				return this._HGift;
			}
			set
			{
				if ((this._HGift != value))
				{
					this.SendPropertyChanging();
					this._HGift = value;
					this.SendPropertyChanged("HGift");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyGift", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 25)]
        public int FamilyGift
        {
            get
            {
                return this._FamilyGift;
            }
            set
            {
                if ((this._FamilyGift != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyGift = value;
                    this.SendPropertyChanged("FamilyGift");
                }
            }
        }
		
		/// <summary>
		/// INotifyPropertyChanged consumers refresh only the member named in PropertyChanged, which
		/// is why each setter passes its own literal and not a shared one.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WCloth", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 26)]
		public int WCloth
		{
			get
			{
				return this._WCloth;
			}
			set
			{
				if ((this._WCloth != value))
				{
					this.SendPropertyChanging();
					this._WCloth = value;
					this.SendPropertyChanged("WCloth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HCloth", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 27)]
		public int HCloth
		{
			get
			{
				return this._HCloth;
			}
			set
			{
				if ((this._HCloth != value))
				{
					this.SendPropertyChanging();
					this._HCloth = value;
					this.SendPropertyChanged("HCloth");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyCloth", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 28)]
		public int FamilyCloth
		{
			get
			{
				return this._FamilyCloth;
			}
			set
			{
				if ((this._FamilyCloth != value))
				{
					this.SendPropertyChanging();
					this._FamilyCloth = value;
					this.SendPropertyChanged("FamilyCloth");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WEntertainment", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 29)]
        public int WEntertainment
        {
            get
            {
                return this._WEntertainment;
            }
            set
            {
                if ((this._WEntertainment != value))
                {
                    this.SendPropertyChanging();
                    this._WEntertainment = value;
                    this.SendPropertyChanged("WEntertainment");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HEntertainment", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 30)]
		public int HEntertainment
		{
			get
			{
				return this._HEntertainment;
			}
			set
			{
				if ((this._HEntertainment != value))
				{
					this.SendPropertyChanging();
					this._HEntertainment = value;
					this.SendPropertyChanged("HEntertainment");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyEntertainment", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 31)]
        public int FamilyEntertainment
        {
            get
            {
                return this._FamilyEntertainment;
            }
            set
            {
                if ((this._FamilyEntertainment != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyEntertainment = value;
                    this.SendPropertyChanged("FamilyEntertainment");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WTourism", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 32)]
		public int WTourism
		{
			get
			{
				return this._WTourism;
			}
			set
			{
				if ((this._WTourism != value))
				{
					this.SendPropertyChanging();
					this._WTourism = value;
					this.SendPropertyChanged("WTourism");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HTourism", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 33)]
		public int HTourism
		{
			get
			{
				return this._HTourism;
			}
			set
			{
				if ((this._HTourism != value))
				{
					this.SendPropertyChanging();
					this._HTourism = value;
					this.SendPropertyChanged("HTourism");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyTourism", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 34)]
        public int FamilyTourism
        {
            get
            {
                return this._FamilyTourism;
            }
            set
            {
                if ((this._FamilyTourism != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyTourism = value;
                    this.SendPropertyChanged("FamilyTourism");
                }
            }
        }
		
		/// <summary>
		/// Events fire per changed member, not per batch. Setting WEat, HEat and FamilyEat to three
		/// new values raises six events in all; setting one of them to its current value drops that
		/// pair.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WEat", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 35)]
		public int WEat
		{
			get
			{
				return this._WEat;
			}
			set
			{
				if ((this._WEat != value))
				{
					this.SendPropertyChanging();
					this._WEat = value;
					this.SendPropertyChanged("WEat");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HEat", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 36)]
		public int HEat
		{
			get
			{
				return this._HEat;
			}
			set
			{
				if ((this._HEat != value))
				{
					this.SendPropertyChanging();
					this._HEat = value;
					this.SendPropertyChanged("HEat");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyEat", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 37)]
        public int FamilyEat
        {
            get
            {
                return this._FamilyEat;
            }
            set
            {
                if ((this._FamilyEat != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyEat = value;
                    this.SendPropertyChanged("FamilyEat");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WDiet", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 38)]
		public int WDiet
		{
			get
			{
				return this._WDiet;
			}
			set
			{
				if ((this._WDiet != value))
				{
					this.SendPropertyChanging();
					this._WDiet = value;
					this.SendPropertyChanged("WDiet");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HDiet", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 39)]
		public int HDiet
		{
			get
			{
				return this._HDiet;
			}
			set
			{
				if ((this._HDiet != value))
				{
					this.SendPropertyChanging();
					this._HDiet = value;
					this.SendPropertyChanged("HDiet");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyDiet", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 40)]
        public int FamilyDiet
        {
            get
            {
                return this._FamilyDiet;
            }
            set
            {
                if ((this._FamilyDiet != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyDiet = value;
                    this.SendPropertyChanged("FamilyDiet");
                }
            }
        }
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WTel", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 41)]
        public int WTel
        {
            get
            {
                return this._WTel;
            }
            set
            {
                if ((this._WTel != value))
                {
                    this.SendPropertyChanging();
                    this._WTel = value;
                    this.SendPropertyChanged("WTel");
                }
            }
        }
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HTel", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 42)]
        public int HTel
        {
            get
            {
                return this._HTel;
            }
            set
            {
                if ((this._HTel != value))
                {
                    this.SendPropertyChanging();
                    this._HTel = value;
                    this.SendPropertyChanged("HTel");
                }
            }
        }
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyTel", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 43)]
        public int FamilyTel
        {
            get
            {
                return this._FamilyTel;
            }
            set
            {
                if ((this._FamilyTel != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyTel = value;
                    this.SendPropertyChanged("FamilyTel");
                }
            }
        }
		
		/// <summary>
		/// A handler that throws from PropertyChanging stops the setter before the field is
		/// written, so the old value stays. One that throws from PropertyChanged leaves the new
		/// value already stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WParking", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 44)]
		public int WParking
		{
			get
			{
				return this._WParking;
			}
			set
			{
				if ((this._WParking != value))
				{
					this.SendPropertyChanging();
					this._WParking = value;
					this.SendPropertyChanged("WParking");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HParking", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 45)]
		public int HParking
		{
			get
			{
				return this._HParking;
			}
			set
			{
				if ((this._HParking != value))
				{
					this.SendPropertyChanging();
					this._HParking = value;
					this.SendPropertyChanged("HParking");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyParking", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 46)]
        public int FamilyParking
        {
            get
            {
                return this._FamilyParking;
            }
            set
            {
                if ((this._FamilyParking != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyParking = value;
                    this.SendPropertyChanged("FamilyParking");
                }
            }
        }
		
		/// <summary>
		/// DataMember without a Name serializes under the property name. The same identifier
		/// therefore names the column, the serialized element and the PropertyChanged argument, and
		/// all three shift if it is renamed.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WBusGas", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 47)]
		public int WBusGas
		{
			get
			{
				return this._WBusGas;
			}
			set
			{
				if ((this._WBusGas != value))
				{
					this.SendPropertyChanging();
					this._WBusGas = value;
					this.SendPropertyChanged("WBusGas");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HBusGas", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 48)]
		public int HBusGas
		{
			get
			{
				return this._HBusGas;
			}
			set
			{
				if ((this._HBusGas != value))
				{
					this.SendPropertyChanging();
					this._HBusGas = value;
					this.SendPropertyChanged("HBusGas");
				}
			}
		}
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyBusGas", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 49)]
        public int FamilyBusGas
        {
            get
            {
                return this._FamilyBusGas;
            }
            set
            {
                if ((this._FamilyBusGas != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyBusGas = value;
                    this.SendPropertyChanged("FamilyBusGas");
                }
            }
        }
		
        /// <summary>
        /// The property name is also the column name, so any other spelling would bind to a
        /// different column. The Storage string, the field and the PropertyChanged literal must all
        /// change together with it.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_WMaintanance", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 50)]
        public int WMaintanance
        {
            get
            {
                return this._WMaintanance;
            }
            set
            {
                if ((this._WMaintanance != value))
                {
                    this.SendPropertyChanging();
                    this._WMaintanance = value;
                    this.SendPropertyChanged("WMaintanance");
                }
            }
        }
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_HMaintanance", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 51)]
        public int HMaintanance
        {
            get
            {
                return this._HMaintanance;
            }
            set
            {
                if ((this._HMaintanance != value))
                {
                    this.SendPropertyChanging();
                    this._HMaintanance = value;
                    this.SendPropertyChanged("HMaintanance");
                }
            }
        }
		
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyMaintanance", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 52)]
        public int FamilyMaintanance
        {
            get
            {
                return this._FamilyMaintanance;
            }
            set
            {
                if ((this._FamilyMaintanance != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyMaintanance = value;
                    this.SendPropertyChanged("FamilyMaintanance");
                }
            }
        }
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_WHomeSupply", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 53)]
		public int WHomeSupply
		{
			get
			{
				return this._WHomeSupply;
			}
			set
			{
				if ((this._WHomeSupply != value))
				{
					this.SendPropertyChanging();
					this._WHomeSupply = value;
					this.SendPropertyChanged("WHomeSupply");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_HHomeSupply", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
        [DataMember(Order = 54)]
		public int HHomeSupply
		{
			get
			{
				return this._HHomeSupply;
			}
			set
			{
				if ((this._HHomeSupply != value))
				{
					this.SendPropertyChanging();
					this._HHomeSupply = value;
					this.SendPropertyChanged("HHomeSupply");
				}
			}
		}
		
        /// <summary>
        /// Last of the stored int columns, at order 55. FamilyTotal after it is the only member
        /// whose value the database supplies.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyHomeSupply", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 55)]
        public int FamilyHomeSupply
        {
            get
            {
                return this._FamilyHomeSupply;
            }
            set
            {
                if ((this._FamilyHomeSupply != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyHomeSupply = value;
                    this.SendPropertyChanged("FamilyHomeSupply");
                }
            }
        }

        /// <summary>
        /// IsDbGenerated makes LINQ to SQL leave this column out of the INSERT it builds.
        /// AutoSync.Always makes it read the value back after every insert and update, so the
        /// property shows what the database holds. A value assigned in code is replaced by that
        /// read-back at the next submit.
        /// </summary>
        [global::System.Data.Linq.Mapping.ColumnAttribute(Storage = "_FamilyTotal", AutoSync = AutoSync.Always, DbType = "Int", IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
        [DataMember(Order = 56)]
        public System.Nullable<int> FamilyTotal
        {
            get
            {
                return this._FamilyTotal;
            }
            // The read-back after a submit writes _FamilyTotal through Storage, so it bypasses
            // this setter and raises no events. Only code that assigns the property runs it.
            set
            {
                // This is a lifted nullable comparison: null to 5 counts as a change, 5 to null
                // does too, and null to null raises nothing.
                if ((this._FamilyTotal != value))
                {
                    this.SendPropertyChanging();
                    this._FamilyTotal = value;
                    this.SendPropertyChanged("FamilyTotal");
                }
            }
        }
		
		/// <summary>
		/// A DataContext that tracks an Outcome subscribes here. Before the first edit it learns
		/// that it must record the object's original state.
		/// </summary>
		public event PropertyChangingEventHandler PropertyChanging;
		
		/// <summary>
		/// Raised after the field has been updated, so a handler that reads the property sees the
		/// new value.
		/// </summary>
		public event PropertyChangedEventHandler PropertyChanged;
		
		/// <summary>
		/// Virtual so a derived class can add to or replace the notification every setter triggers.
		/// The setters only call these two methods and never raise the events directly.
		/// </summary>
		protected virtual void SendPropertyChanging() 
		{
			// With no subscriber the event field is null and the call is skipped. That is the
			// normal state for an object created in code and not yet attached to a context.
			if ((this.PropertyChanging != null))
			{
				// The sender is this object and the args are the static instance, so a handler
				// cannot use PropertyName to learn which member is changing.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		/// <summary>
		/// Receives the literal each setter passes, with no check. A name that matches no property
		/// of Outcome is still forwarded.
		/// </summary>
		protected virtual void SendPropertyChanged(String propertyName) 
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object per call, unlike the changing side, because each one carries a
				// different property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Holds no statements, so both callers leave every field at its type default: zero for the
		/// ints and null for FamilyTotal.
		/// </summary>
		private void Initialize()
		{
		}

		/// <summary>
		/// Runs before DataContractSerializer fills any member. That serializer creates the object
		/// without calling the constructor, so this hook is the only way to run the setup on that
		/// path. EditorBrowsable Never hides the method from IntelliSense listings while it stays
		/// public.
		/// </summary>
		[global::System.Runtime.Serialization.OnDeserializing, global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			// Gives a deserialized Outcome the same setup the constructor gives a new one, before
			// member values arrive through the setters.
			Initialize();
		}
	}
}
