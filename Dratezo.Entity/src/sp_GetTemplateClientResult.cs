namespace Dratezo.Entity
{
	using System;
	using System.Data.Linq.Mapping;
	
	/// <summary>
	/// Row of dbo.sp_GetTemplateClient: one of the user's template clients and whether it is the default one.
	/// Columns are matched to the result set by name.
	/// </summary>
	public partial class sp_GetTemplateClientResult
	{
		
		private System.Guid _ClientID;
		
		private string _ClientName;
		
		/// <summary>
		/// TinyInt, so values range from 0 to 255.
		/// </summary>
		private byte _CompanyType;
		
		private bool _DefaultTemplate;
		
		/// <summary>
		/// LINQ to SQL builds each row through this constructor. Storage names the field it fills
		/// directly, so the setters are not used then.
		/// </summary>
		public sp_GetTemplateClientResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_ClientID", DbType="UniqueIdentifier NOT NULL")]
		public System.Guid ClientID
		{
			get
			{
				return this._ClientID;
			}
			set
			{
				if ((this._ClientID != value))
				{
					this._ClientID = value;
				}
			}
		}
		
		/// <summary>
		/// Declared non-null, so ClientName is expected to hold a string for every row.
		/// </summary>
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
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_CompanyType", DbType="TinyInt NOT NULL")]
		public byte CompanyType
		{
			get
			{
				return this._CompanyType;
			}
			set
			{
				if ((this._CompanyType != value))
				{
					this._CompanyType = value;
				}
			}
		}
		
		/// <summary>
		/// Bit column, read as false or true, never null.
		/// </summary>
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_DefaultTemplate", DbType="Bit NOT NULL")]
		public bool DefaultTemplate
		{
			get
			{
				return this._DefaultTemplate;
			}
			set
			{
				if ((this._DefaultTemplate != value))
				{
					this._DefaultTemplate = value;
				}
			}
		}
		
	}
}
