/*
 * Creates, updates, deletes and looks up clients. NewClient inserts the client and its UserClient
 * link to the owning user in one transaction, so a client is never left without that link.
 * Deletion and the per-user client list go through stored procedures, and each method uses its own
 * short-lived context.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Linq;
using System.Data.Common;
using Dratezo.Tools.DataDictionary;
namespace Dratezo.Entity
{
    public class ClientDAL
    {
      public static Guid NewClient(Guid userid,Client client)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                DbTransaction tran = null;
                try
                {
					// Both SubmitChanges calls run under this transaction. If the link insert
					// fails, the client row is rolled back too.
					db.Connection.Open();
					tran = db.Connection.BeginTransaction();
					db.Transaction = tran;
					db.Clients.InsertOnSubmit(client);
					db.SubmitChanges();
					// The link row is built only after the client insert has been submitted, so it
					// reads client.ClientId as it stands after that insert.
					UserClient uc = new UserClient();
					uc.ClientID = client.ClientId;
					uc.UserID = userid;
					uc.TemplateClient = false;
					db.UserClients.InsertOnSubmit(uc);
					db.SubmitChanges();
					tran.Commit();
					// The return happens inside try, and the finally block still closes the
					// connection afterwards.
					return client.ClientId;
                }
                catch (Exception e)
                {
                    if (tran != null)
                        tran.Rollback();
                    throw e;
                }
                finally
                {
                        db.Connection.Close();
                }
            }
        }
        public static void UpdateClient(Client client)
        {
            using (PlanDataContext dataContext = DbFactory.GetDbContext())
            {
                dataContext.Clients.Attach(client, true);
                dataContext.SubmitChanges();
            }
        }


        public static void DeleteClient(Guid userId, Guid clientId)
        {
            using (PlanDataContext dataContext = DbFactory.GetDbContext())
            {
                // The stored procedure call runs straight away, so no SubmitChanges is needed.
                dataContext.sp_DeleteClient(userId,clientId);
            }
        }
        public static Client GetClientById(Guid id)
        {
            using (PlanDataContext dataContext = DbFactory.GetDbContext())
            {
                var clients = from client in dataContext.Clients
                            where client.ClientId == id
                            select client;

                if (clients.Count() == 0)
                    return null;
                else
                    return clients.First<Client>();
            }
        }

        public static List<sp_GetUserClientResult> GetUserClients(Guid userId)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // ToList runs the procedure and buffers its rows before the context is disposed at
                // the end of the using block.
                return db.sp_GetUserClient(userId).ToList<sp_GetUserClientResult>();
            }
        }
    }
}
