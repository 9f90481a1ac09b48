/*
 * Reads and writes a client's comment record, opening a new context from DbFactory for every call
 * and disposing it afterwards. Updates and deletes therefore attach a detached object before
 * submitting.
 */
using System;
using System.Linq;

namespace Dratezo.Entity
{
  public class ClientCommentDAL
  {
    public static ClientComment GetClientComment(Guid clientId)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        var clientComments = from cc in db.ClientComments
                             where cc.ClientId == clientId
                             select cc;
        // Returns null when the client has no comment. Otherwise it returns the first row, with no
        // ordering applied.
        if (clientComments.Count()== 0)
          return null;
        else
          return clientComments.First<ClientComment>();
      }
    }
    public static void UpdateClientComment(ClientComment clientcomment)
    {
      using (PlanDataContext db = DbFactory.GetDbContext())
      {
        // Attached as modified, so SubmitChanges writes an UPDATE for every column of the row
        // matched by its key.
        db.ClientComments.Attach(clientcomment, true);
        db.SubmitChanges();
      }
    }
    public static void NewClientComment(ClientComment clientcomment)
    {
      using (PlanDataContext dataContext = DbFactory.GetDbContext())
      {
        dataContext.ClientComments.InsertOnSubmit(clientcomment);
        dataContext.SubmitChanges();
      }
    }

    internal static void DeleteClientComment(ClientComment clientcomment)
    {
      using (PlanDataContext dataContext = DbFactory.GetDbContext())
      {
        dataContext.ClientComments.Attach(clientcomment);
        dataContext.ClientComments.DeleteOnSubmit(clientcomment);
        dataContext.SubmitChanges();
      }
    }
  }
}
