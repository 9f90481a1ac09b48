/*
 * Maps one row of the dbo.Income table to an object that LINQ to SQL can track and that
 * DataContractSerializer can send across a service boundary. Each setter compares the new value
 * with its backing field and, only when they differ, raises PropertyChanging before the write and
 * PropertyChanged after it; a DataContext uses these events to learn that a tracked entity has
 * become dirty. ClientId is the primary key, and FamilyTotal is produced by the database and read
 * back after saves. The constructor and the deserialization hook both route through Initialize,
 * because DataContractSerializer does not run constructors.
 */
using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Dratezo.Entity
{
	/// <summary>
	/// Only members marked DataMember are serialized, and their Order values fix the element
	/// sequence from ClientId (1) through FamilyTotal (14).
	/// </summary>
	[DataContract]
	[Table(Name = "dbo.Income")]
	public class Income : INotifyPropertyChanging, INotifyPropertyChanged
	{
		/// <summary>
		/// One shared instance with an empty property name serves every PropertyChanging event, so
		/// handlers learn that some member is about to change but not which one.
		/// </summary>
		static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);

		/// <summary>
		/// Each int field maps to a NOT NULL column and starts at 0 on a fresh instance until it is
		/// assigned or loaded.
		/// </summary>
		Guid _ClientId;
		int _WSalary;
		int _HSalary;
		int _FamilySalary;
		int _WRental;
		int _HRental;
		int _FamilyRental;
		int _WLabor;
		int _HLabor;
		int _FamilyLabor;
		int _WInvest;
		int _HInvest;
		int _FamilyInvest;
		/// <summary>
		/// Nullable because the column allows NULL; it stays null on a new object until the
		/// database supplies a value.
		/// </summary>
		int? _FamilyTotal;

		public Income()
		{
			Initialize();
		}

		/// <summary>
		/// UpdateCheck.Never keeps this column out of the WHERE clause that LINQ to SQL builds for
		/// updates and deletes. Every column here uses it, so no concurrency conflict is detected
		/// and the last write wins.
		/// </summary>
		[Column(Storage = "_ClientId", DbType = "UniqueIdentifier NOT NULL", IsPrimaryKey = true, UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 1)]
		public Guid ClientId
		{
			get
			{
				return this._ClientId;
			}
			set
			{
				// Assigning the value already held raises no events, so the entity is not marked
				// changed.
				if ((this._ClientId != value))
				{
					// Changing must fire before the field is overwritten so that a tracker can
					// still capture the original state.
					this.SendPropertyChanging();
					this._ClientId = value;
					this.SendPropertyChanged("ClientId");
				}
			}
		}

		[Column(Storage = "_WSalary", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 2)]
		public int WSalary
		{
			get
			{
				return this._WSalary;
			}
			set
			{
				if ((this._WSalary != value))
				{
					this.SendPropertyChanging();
					this._WSalary = value;
					this.SendPropertyChanged("WSalary");
				}
			}
		}

		[Column(Storage = "_HSalary", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 3)]
		public int HSalary
		{
			get
			{
				return this._HSalary;
			}
			set
			{
				if ((this._HSalary != value))
				{
					this.SendPropertyChanging();
					this._HSalary = value;
					this.SendPropertyChanged("HSalary");
				}
			}
		}

		[Column(Storage = "_FamilySalary", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 4)]
		public int FamilySalary
		{
			get
			{
				return this._FamilySalary;
			}
			set
			{
				if ((this._FamilySalary != value))
				{
					this.SendPropertyChanging();
					this._FamilySalary = value;
					this.SendPropertyChanged("FamilySalary");
				}
			}
		}

		[Column(Storage = "_WRental", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 5)]
		public int WRental
		{
			get
			{
				return this._WRental;
			}
			set
			{
				if ((this._WRental != value))
				{
					this.SendPropertyChanging();
					this._WRental = value;
					this.SendPropertyChanged("WRental");
				}
			}
		}

		[Column(Storage = "_HRental", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 6)]
		public int HRental
		{
			get
			{
				return this._HRental;
			}
			set
			{
				if ((this._HRental != value))
				{
					this.SendPropertyChanging();
					this._HRental = value;
					this.SendPropertyChanged("HRental");
				}
			}
		}

		[Column(Storage = "_FamilyRental", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 7)]
		public int FamilyRental
		{
			get
			{
				return this._FamilyRental;
			}
			set
			{
				if ((this._FamilyRental != value))
				{
					this.SendPropertyChanging();
					this._FamilyRental = value;
					this.SendPropertyChanged("FamilyRental");
				}
			}
		}

		[Column(Storage = "_WLabor", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 8)]
		public int WLabor
		{
			get
			{
				return this._WLabor;
			}
			set
			{
				if ((this._WLabor != value))
				{
					this.SendPropertyChanging();
					this._WLabor = value;
					this.SendPropertyChanged("WLabor");
				}
			}
		}

		[Column(Storage = "_HLabor", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 9)]
		public int HLabor
		{
			get
			{
				return this._HLabor;
			}
			set
			{
				if ((this._HLabor != value))
				{
					this.SendPropertyChanging();
					this._HLabor = value;
					this.SendPropertyChanged("HLabor");
				}
			}
		}

		[Column(Storage = "_FamilyLabor", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 10)]
		public int FamilyLabor
		{
			get
			{
				return this._FamilyLabor;
			}
			set
			{
				if ((this._FamilyLabor != value))
				{
					this.SendPropertyChanging();
					this._FamilyLabor = value;
					this.SendPropertyChanged("FamilyLabor");
				}
			}
		}

		[Column(Storage = "_WInvest", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 11)]
		public int WInvest
		{
			get
			{
				return this._WInvest;
			}
			set
			{
				if ((this._WInvest != value))
				{
					this.SendPropertyChanging();
					this._WInvest = value;
					this.SendPropertyChanged("WInvest");
				}
			}
		}

		[Column(Storage = "_HInvest", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 12)]
		public int HInvest
		{
			get
			{
				return this._HInvest;
			}
			set
			{
				if ((this._HInvest != value))
				{
					this.SendPropertyChanging();
					this._HInvest = value;
					this.SendPropertyChanged("HInvest");
				}
			}
		}

		[Column(Storage = "_FamilyInvest", DbType = "Int NOT NULL", UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 13)]
		public int FamilyInvest
		{
			get
			{
				return this._FamilyInvest;
			}
			set
			{
				if ((this._FamilyInvest != value))
				{
					this.SendPropertyChanging();
					this._FamilyInvest = value;
					this.SendPropertyChanged("FamilyInvest");
				}
			}
		}

		/// <summary>
		/// IsDbGenerated keeps this value out of INSERT and UPDATE statements. AutoSync.Always
		/// makes LINQ to SQL re-read it after both operations, so the property reflects whatever
		/// the database computed.
		/// </summary>
		[Column(Storage = "_FamilyTotal", AutoSync = AutoSync.Always, DbType = "Int", IsDbGenerated = true, UpdateCheck = UpdateCheck.Never)]
		[DataMember(Order = 14)]
		public int? FamilyTotal
		{
			get
			{
				return this._FamilyTotal;
			}
			set
			{
				// Lifted comparison on int?: null against 5 counts as a change, while null against
				// null does not.
				if ((this._FamilyTotal != value))
				{
					this.SendPropertyChanging();
					this._FamilyTotal = value;
					this.SendPropertyChanged("FamilyTotal");
				}
			}
		}

		public event PropertyChangingEventHandler PropertyChanging;

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual so that a subclass can intercept or extend notification; a null check skips the
		/// raise when nothing has subscribed.
		/// </summary>
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}

		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				// A new args object is built for each call because it carries the specific
				// property name.
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// Shared setup point reached both from the constructor and from OnDeserializing; its body
		/// is empty, so neither path sets any field here.
		/// </summary>
		void Initialize()
		{
		}

		/// <summary>
		/// Runs before any member values are read from the stream, which is the only setup a
		/// deserialized instance receives, since its constructor is skipped.
		/// </summary>
		[OnDeserializing]
		[System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
