namespace Dratezo.Entity
{
	using System;
	using System.Data.Linq.Mapping;
	
	/// <summary>
	/// Row of dbo.sp_GetClientPlanIds: a plan linked to the client's current project.
	/// Columns are matched to the result set by name.
	/// </summary>
	public partial class sp_GetClientPlanIdsResult
	{
		
		private int _PlanId;
		
		public sp_GetClientPlanIdsResult()
		{
		}
		
		[global::System.Data.Linq.Mapping.ColumnAttribute(Storage="_PlanId", DbType="Int NOT NULL")]
		public int PlanId
		{
			get
			{
				return this._PlanId;
			}
			set
			{
				if ((this._PlanId != value))
				{
					this._PlanId = value;
				}
			}
		}
		
	}
}
