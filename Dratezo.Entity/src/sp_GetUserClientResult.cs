namespace Dratezo.Entity
{
	using System;
	using System.Data.Linq.Mapping;
	
	/// <summary>
	/// Row of dbo.sp_GetUserClient: one of the user's own clients with its net and financial assets and the date of its newest project.
	/// Columns are matched to the result set by name.
	/// </summary>
	public partial class sp_GetUserClientResult
	{
		
		/// <summary>
		/// Setters only assign; there is no change notification, so nothing tracks edits to these
		/// rows.
		/// </summary>
		private System.Guid _ClientId;
		
		private string _ClientName;
		
		/// <summary>
		/// Nullable: a missing value stays null and is distinct from 0.
		/// </summary>
		private System.Nullable<decimal> _TNA;
		
		private System.Nullable<decimal> _TotalFinancialAsset;
		
		private string _Tel;
		
		private string _Email;
		
		private System.Nullable<System.DateTime> _LastPlanDate;
		
		private System.DateTime _CreateDate;
		
		public sp_GetUserClientResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientId", DbType="UniqueIdentifier NOT NULL")]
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
					this._ClientId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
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
					this._ClientName = value;
				}
			}
		}
		
		/// <summary>
		/// Decimal(18,2): amounts carry two decimal places, e.g. 1234.5 comes back as 1234.50.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TNA", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> TNA
		{
			get
			{
				return this._TNA;
			}
			set
			{
				if ((this._TNA != value))
				{
					this._TNA = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_TotalFinancialAsset", DbType="Decimal(18,2)")]
		public System.Nullable<decimal> TotalFinancialAsset
		{
			get
			{
				return this._TotalFinancialAsset;
			}
			set
			{
				if ((this._TotalFinancialAsset != value))
				{
					this._TotalFinancialAsset = value;
				}
			}
		}
		
		/// <summary>
		/// Tel and Email may be null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Tel", DbType="NVarChar(200)")]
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
					this._Tel = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Email", DbType="NVarChar(100)")]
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
					this._Email = value;
				}
			}
		}
		
		/// <summary>
		/// SmallDateTime keeps minutes only, and its range is 1900 to 2079. Null when the procedure
		/// returns no date.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_LastPlanDate", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> LastPlanDate
		{
			get
			{
				return this._LastPlanDate;
			}
			set
			{
				if ((this._LastPlanDate != value))
				{
					this._LastPlanDate = value;
				}
			}
		}
		
		/// <summary>
		/// Non-nullable, unlike LastPlanDate: a NULL here cannot be held by DateTime.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CreateDate", DbType="SmallDateTime NOT NULL")]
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
					this._CreateDate = value;
				}
			}
		}
		
	}
}
