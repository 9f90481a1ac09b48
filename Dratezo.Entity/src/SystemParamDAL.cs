/*
 * Reads, updates and deletes per-user system parameters. Reads and updates go through stored
 * procedures, and deletion attaches the given object to a new context.
 */
using System;
using System.Linq;

using   Dratezo.Tools.DataDictionary;
using   System.Data.Linq;
using Dratezo.Tools;

namespace Dratezo.Entity
{
  public class SystemParamDAL
  {
    public static SystemParam GetParam(Guid userId, ParamType paramType, string updatedate)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {

        // The date string is converted with StringToTimestamp before being passed in. Only the
        // first returned row is used, and null is returned when there are none.
        var ps = db.sp_GetSystemParam(userId, (byte)paramType, updatedate.StringToTimestamp()).ToList<SystemParam>();
        if (ps.Count == 0)
          return null;
        else
          return ps[0];
      }
    }

    //@param是SystemParam对象，函数返回影响的行数
    public static int UpdateParam(SystemParam para)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        var result = new Nullable<Int32>();
        db.sp_UpdateSystemParam(para.UserId, para.ParamType, para.ParamContent, ref result);
        // .Value throws InvalidOperationException if the procedure left the count null.
        return result.Value;
      }
    }
    public static void DeleteParam(SystemParam para)
    {
      // Returns without touching the database when UserId is null.
      if (para.UserId == null)
        return;
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        db.SystemParams.Attach(para);
        db.SystemParams.DeleteOnSubmit(para);
        db.SubmitChanges();
      }
    }
  }
}
