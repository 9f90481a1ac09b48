/*
 * Maps one row of the dbo.Plans table for LINQ to SQL and lets the same object be serialized as a
 * data contract. Each property wraps the private field named in its Column Storage setting, so
 * LINQ to SQL fills the fields directly when loading rows. A setter that receives a different
 * value raises PropertyChanging, writes the field, then raises PropertyChanged with the property's
 * name. That is how a change tracker learns the object was modified. Initialize is called from
 * both the constructor and OnDeserializing, because the data contract serializer creates instances
 * without running the constructor.
 */
using System;
using System.ComponentModel;
using System.Xml.Linq;
using System.Data;
using System.Data.Linq;
using System.Data.Linq.Mapping;
using System.Runtime.Serialization;

namespace Dratezo.Entity
{
	[Table(Name="dbo.Plans")]
	[DataContract]
	public class Plan : INotifyPropertyChanged, INotifyPropertyChanging
	{
		
		/// <summary>
		/// One shared instance with an empty property name is reused for every PropertyChanging
		/// event, so raising it allocates nothing, and listeners learn only that something on this
		/// object is about to change.
		/// </summary>
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _PlanId;
		
		private string _PlanName;
		
		private int _PlanGroupId;
		
		private int _PlanTypeId;
		
		private byte _FamilyMember;
		
		private byte _Priority;
		
		private byte _CashItem;
		
		private XElement _UIData;
		
		private string _Memo;
		
		private System.DateTime _CreateDate;
		
		public Plan()
		{
			Initialize();
		}

		/// <summary>
		/// PlanId is an identity column: the database assigns it on insert and AutoSync.OnInsert
		/// copies the new value back into _PlanId, so a value set before insert is not what gets
		/// stored.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int PlanId
		{
			get
			{
				return this._PlanId;
			}
			set
			{
				// The inequality guard stops events when the same value is assigned again, so
				// writing 5 over 5 does not mark the object as changed.
				if ((this._PlanId != value))
				{
					// Changing is raised before the field is overwritten so a listener can still
					// read the old value; swapping these two lines would hand it the new one.
					this.SendPropertyChanging();
					this._PlanId = value;
					this.SendPropertyChanged("PlanId");
				}
			}
		}
		
		/// <summary>
		/// The mapping declares a NOT NULL column of at most 1000 characters, but the setter checks
		/// neither, so nothing here stops a null or longer string from being assigned.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanName", DbType="NVarChar(1000) NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public string PlanName
		{
			get
			{
				return this._PlanName;
			}
			set
			{
				if ((this._PlanName != value))
				{
					this.SendPropertyChanging();
					this._PlanName = value;
					this.SendPropertyChanged("PlanName");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanGroupId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int PlanGroupId
		{
			get
			{
				return this._PlanGroupId;
			}
			set
			{
				if ((this._PlanGroupId != value))
				{
					this.SendPropertyChanging();
					this._PlanGroupId = value;
					this.SendPropertyChanged("PlanGroupId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanTypeId", DbType="Int NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public int PlanTypeId
		{
			get
			{
				return this._PlanTypeId;
			}
			set
			{
				if ((this._PlanTypeId != value))
				{
					this.SendPropertyChanging();
					this._PlanTypeId = value;
					this.SendPropertyChanged("PlanTypeId");
				}
			}
		}
		
		/// <summary>
		/// FamilyMember, Priority and CashItemId are bytes matching TinyInt, so each holds 0 to
		/// 255; an unchecked cast from a larger int wraps, for example 300 becomes 44.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_FamilyMember", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte FamilyMember
		{
			get
			{
				return this._FamilyMember;
			}
			set
			{
				if ((this._FamilyMember != value))
				{
					this.SendPropertyChanging();
					this._FamilyMember = value;
					this.SendPropertyChanged("FamilyMember");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Priority", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte Priority
		{
			get
			{
				return this._Priority;
			}
			set
			{
				if ((this._Priority != value))
				{
					this.SendPropertyChanging();
					this._Priority = value;
					this.SendPropertyChanged("Priority");
				}
			}
		}
		
		/// <summary>
		/// Name maps this property to the CashItem column, while the change event carries the
		/// property name CashItemId, which is what bindings subscribe to.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Name="CashItem", Storage="_CashItem", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte CashItemId
		{
			get
			{
				return this._CashItem;
			}
			set
			{
				if ((this._CashItem != value))
				{
					this.SendPropertyChanging();
					this._CashItem = value;
					this.SendPropertyChanged("CashItemId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UIData", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public XElement UIData
		{
			get
			{
				return this._UIData;
			}
			set
			{
				// XElement does not overload the equality operators, so this compares references:
				// assigning a new element with identical content still raises both events, while
				// editing the current element in place raises none.
				if ((this._UIData != value))
				{
					this.SendPropertyChanging();
					this._UIData = value;
					this.SendPropertyChanged("UIData");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Memo", DbType="NVarChar(1000)", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._Memo = value;
					this.SendPropertyChanged("Memo");
				}
			}
		}
		
		/// <summary>
		/// IsDbGenerated keeps CreateDate out of inserts so the database supplies it, and
		/// SmallDateTime stores it to the minute, so a value read back can differ in seconds from
		/// one set here.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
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
		
		/// <summary>
		/// Empty, but it is the single hook called from both the constructor and OnDeserializing,
		/// so setup added here runs however an instance is created.
		/// </summary>
		private void Initialize()
		{
		}

		/// <summary>
		/// OnDeserializing makes the serializer call this before it fills the fields, and
		/// EditorBrowsable hides the method from IntelliSense.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
