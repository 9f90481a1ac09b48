/*
 * Maps one row of dbo.QuestionResult for LINQ to SQL and data contract serialization. It uses the
 * same pattern as Plan: the Storage fields are filled directly on load. Setters raise
 * PropertyChanging and then PropertyChanged only when the value differs. Initialize is called from
 * both the constructor and OnDeserializing.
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
	[DataContract]
	[Table(Name="dbo.QuestionResult")]
	public class QuestionResult : INotifyPropertyChanged, INotifyPropertyChanging
	{
		
		private static PropertyChangingEventArgs emptyChangingEventArgs = new PropertyChangingEventArgs(String.Empty);
		
		private int _ResultId;
		
		/// <summary>
		/// ClientId is supplied by callers, unlike ResultId; as a non-nullable Guid it always holds
		/// some value, so an unassigned one is written rather than rejected as null.
		/// </summary>
		private System.Guid _ClientId;
		
		/// <summary>
		/// Version is a byte mapped to TinyInt, which limits it to 0 to 255.
		/// </summary>
		private byte _Version;
		
		private XElement _Result;
		
		private System.DateTime _CreateDate;
		
		public QuestionResult()
		{
			Initialize();
		}

		/// <summary>
		/// ResultId comes from the database identity on insert and is copied back into _ResultId by
		/// AutoSync.OnInsert.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ResultId", AutoSync=AutoSync.OnInsert, DbType="Int NOT NULL IDENTITY", IsPrimaryKey=true, IsDbGenerated=true, UpdateCheck=UpdateCheck.Never)]
		public int ResultId
		{
			get
			{
				return this._ResultId;
			}
			set
			{
				if ((this._ResultId != value))
				{
					this.SendPropertyChanging();
					this._ResultId = value;
					this.SendPropertyChanged("ResultId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", DbType="UniqueIdentifier NOT NULL", UpdateCheck=UpdateCheck.Never)]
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
					this.SendPropertyChanging();
					this._ClientId = value;
					this.SendPropertyChanged("ClientId");
				}
			}
		}
		
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Version", DbType="TinyInt NOT NULL", UpdateCheck=UpdateCheck.Never)]
		public byte Version
		{
			get
			{
				return this._Version;
			}
			set
			{
				if ((this._Version != value))
				{
					this.SendPropertyChanging();
					this._Version = value;
					this.SendPropertyChanged("Version");
				}
			}
		}
		
		/// <summary>
		/// Result holds the XML payload; the setter compares references, so only replacing the
		/// XElement raises change events, and editing its nodes does not.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Result", DbType="Xml NOT NULL", CanBeNull=false, UpdateCheck=UpdateCheck.Never)]
		public XElement Result
		{
			get
			{
				return this._Result;
			}
			set
			{
				if ((this._Result != value))
				{
					this.SendPropertyChanging();
					this._Result = value;
					this.SendPropertyChanged("Result");
				}
			}
		}
		
		/// <summary>
		/// CreateDate is generated by the database and left out of inserts; SmallDateTime keeps
		/// only minute precision.
		/// </summary>
		[global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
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
				// Every changing notification shares the static empty-name args, so handlers
				// cannot tell which property is about to change.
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
		/// Runs before the serializer populates members, in place of the constructor, which the
		/// serializer does not call.
		/// </summary>
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Never), OnDeserializing]
		public void OnDeserializing(StreamingContext context)
		{
			this.Initialize();
		}
	}
}
