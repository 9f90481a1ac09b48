namespace Dratezo.Entity
{
	using System;
	using System.Data.Linq.Mapping;
	
	/// <summary>
	/// Row of dbo.sp_UserLogin: the signed-in user, with the newest update package (address and notes) when one is published.
	/// Columns are matched to the result set by name.
	/// </summary>
	public partial class sp_UserLoginResult
	{
		
		private System.Guid _UserId;
		
		private string _UserName;
		
		/// <summary>
		/// Null when the row has no expiry date. SmallDateTime keeps minutes only.
		/// </summary>
		private System.Nullable<System.DateTime> _ExpireDate;
		
		private string _PackageAddress;
		
		private string _Description;
		
		public sp_UserLoginResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserId", DbType="UniqueIdentifier NOT NULL")]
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
					this._UserId = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_UserName", DbType="NVarChar(50) NOT NULL", CanBeNull=false)]
		public string UserName
		{
			get
			{
				return this._UserName;
			}
			set
			{
				if ((this._UserName != value))
				{
					this._UserName = value;
				}
			}
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ExpireDate", DbType="SmallDateTime")]
		public System.Nullable<System.DateTime> ExpireDate
		{
			get
			{
				return this._ExpireDate;
			}
			set
			{
				if ((this._ExpireDate != value))
				{
					this._ExpireDate = value;
				}
			}
		}
		
		/// <summary>
		/// Null, like Description, when the row carries no package.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PackageAddress", DbType="NVarChar(500)")]
		public string PackageAddress
		{
			get
			{
				return this._PackageAddress;
			}
			set
			{
				if ((this._PackageAddress != value))
				{
					this._PackageAddress = value;
				}
			}
		}
		
		/// <summary>
		/// NText has no length limit, unlike the bounded columns above.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_Description", DbType="NText")]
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
					this._Description = value;
				}
			}
		}
		
	}
}
