/*
 * Maps one row of dbo.Users for LINQ to SQL and data contract serialization, with the same
 * change-notification pattern as the other entities. A setter that sees a different value raises
 * PropertyChanging, writes its Storage field, then raises PropertyChanged with its own name.
 * UserId is a Guid key produced by the database. String columns carry their length and nullability
 * rules only in the mapping, and ExpireDate is the one nullable date. Initialize is shared by the
 * constructor and the OnDeserializing callback, so both creation paths run the same setup.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Dratezo.Entity
{
	[DataContract]
	[Table(Name="dbo.Users")]
	public class User : INotifyPropertyChanged, INotifyPropertyChanging
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private System.Guid _UserId;
		
		/// <summary>
		/// Status and UserType are plain bytes whose meanings are not defined in this class; the
		/// TinyInt mapping bounds them to 0 to 255.
		/// </summary>
		private byte _Status;
		
		/// <summary>
		/// UserName is NVarChar(50) while Email and Password are VarChar(50), so only UserName is
		/// declared as Unicode; no setter checks length, so a 60-character string is accepted here.
		/// </summary>
		private string _UserName;
		
		private string _Email;
		
		private string _Password;
		
		/// <summary>
		/// Tel, Address and Company map to nullable NVarChar(255) columns and are the only strings
		/// in this class that may be null.
		/// </summary>
		private string _Tel;
		
		/// <summary>
		/// CityId is a non-nullable int mapped to a NOT NULL column, so it is always written, as 0
		/// if never assigned.
		/// </summary>
		private int _CityId;
		
		private string _Address;
		
		private string _Company;
		
		private byte _UserType;
		
		/// <summary>
		/// ExpireDate is Nullable to match the nullable SmallDateTime column; null means no date is
		/// stored.
		/// </summary>
		private System.Nullable<System.DateTime> _ExpireDate;
		
		private System.DateTime _CreateDate;
		
		public User()
		{
			Initialize();
		}

		/// <summary>
		/// IsDbGenerated with AutoSync.OnInsert means the database supplies the key on insert and
		/// LINQ to SQL reads it back into _UserId, so any Guid assigned beforehand is not what gets
		/// stored.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", AutoSync=AutoSync.OnInsert, DbType="UniqueIdentifier NOT NULL", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		public System.Guid UserId
		{
			get
			{
				return this._UserId;
			}
			set
			{
				if ((this._UserId != value))
				{
					this.SendPropertyChanging();
					this._UserId = value;
					this.SendPropertyChanged("UserId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Status", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				// String inequality compares contents, so assigning an equal string from a
				// different source raises no events.
				if ((this._UserName != value))
				{
					this.SendPropertyChanging();
					this._UserName = value;
					this.SendPropertyChanged("UserName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="VarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Password", DbType="VarChar(50) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string Password
		{
			get
			{
				return this._Password;
			}
			set
			{
				if ((this._Password != value))
				{
					this.SendPropertyChanging();
					this._Password = value;
					this.SendPropertyChanged("Password");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tel", DbType="NVarChar(255)", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CityId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int CityId
		{
			get
			{
				return this._CityId;
			}
			set
			{
				if ((this._CityId != value))
				{
					this.SendPropertyChanging();
					this._CityId = value;
					this.SendPropertyChanged("CityId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Address", DbType="NVarChar(255)", UpdateCheck=UpdateCheck.Never)]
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
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Company", DbType="NVarChar(255)", UpdateCheck=UpdateCheck.Never)]
		public string Company
		{
			get
			{
				return this._Company;
			}
			set
			{
				if ((this._Company != value))
				{
					this.SendPropertyChanging();
					this._Company = value;
					this.SendPropertyChanged("Company");
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserType", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
		public byte UserType
		{
			get
			{
				return this._UserType;
			}
			set
			{
				if ((this._UserType != value))
				{
					this.SendPropertyChanging();
					this._UserType = value;
					this.SendPropertyChanged("UserType");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpireDate", DbType="SmallDateTime", UpdateCheck=UpdateCheck.Never)]
		public System.Nullable<System.DateTime> ExpireDate
		{
			get
			{
				return this._ExpireDate;
			}
			set
			{
				// The comparison on Nullable values is lifted: null against null counts as equal
				// and raises nothing, while null against any date raises both events.
				if ((this._ExpireDate != value))
				{
					this.SendPropertyChanging();
					this._ExpireDate = value;
					this.SendPropertyChanged("ExpireDate");
				}
			}
		}
		
		/// <summary>
		/// CreateDate is generated by the database and excluded from inserts; SmallDateTime keeps
		/// it only to the minute.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="SmallDateTime NOT NULL", IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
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
		
		public event PropertyChangingEventHandler PropertyChanging;
		
		public event PropertyChangedEventHandler PropertyChanged;
		
		protected virtual void SendPropertyChanging()
		{
			if ((this.PropertyChanging != null))
			{
				// The shared empty-name args tell listeners only that this user is about to
				// change, and it is sent before the field write so old values can still be read.
				this.PropertyChanging(this, emptyChangingEventArgs);
			}
		}
		
		protected virtual void SendPropertyChanged(String propertyName)
		{
			if ((this.PropertyChanged != null))
			{
				this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		
		private void Initialize()
		{
		}

		/// <summary>
		/// The serializer calls this before populating members and skips the constructor, so this
		/// is where deserialized users reach Initialize.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
