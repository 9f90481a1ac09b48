/*
 * Stores and reads a client's asset and liability records with LINQ to SQL. Each method opens its
 * own PlanDataContext from DbFactory and disposes it before returning, so no object stays tracked
 * between calls and callers pass detached entities. Inserts, updates and deletes are each
 * submitted at once. NewAssetLiabilitiy writes both records inside one explicit transaction.
 * GetAssetLiability returns the first matching row of each kind through its ref parameters, or
 * null when a client has none.
 */
using System;
using System.Linq;

namespace Dratezo.Entity
{
    public class AssetLiabilityDAL
    {
        #region   资产和负债
        //添加 修改 删除 对应的 资产 与负债
        public static void NewAsset(Asset asset)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.Assets.InsertOnSubmit(asset);
                db.SubmitChanges();
            }
        }
        public static void UpdateAsset(Asset asset)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // Attaching with asModified true marks every column as changed, so SubmitChanges
                // issues an UPDATE for the row matched by the entity's key. A fresh context has no
                // record of the object, so without Attach there would be nothing to update.
                db.Assets.Attach(asset, true);
                db.SubmitChanges();
            }
        }
        private static void DeleteAsset(Asset asset)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // The object comes from outside this context and must be attached before
                // DeleteOnSubmit can remove it.
                db.Assets.Attach(asset);
                db.Assets.DeleteOnSubmit(asset);
                db.SubmitChanges();
            }
        }

        private static void DeleteLiability(Liability liability)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.Liabilities.Attach(liability);
                db.Liabilities.DeleteOnSubmit(liability);
                db.SubmitChanges();
            }
        }

        public static void NewLiabilitiy(Liability liability)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.Liabilities.InsertOnSubmit(liability);
                db.SubmitChanges();
            }
        }
        public static void UpdateLiabilitiy(Liability liabilitiy)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.Liabilities.Attach(liabilitiy, true);
                db.SubmitChanges();
            }
        }

        public static void NewAssetLiabilitiy(Asset asset, Liability liability)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // The connection is opened by hand and the transaction is assigned to
                // db.Transaction, so the single SubmitChanges below runs both inserts under it. If
                // the liability insert fails, the asset insert is rolled back with it.
                System.Data.Common.DbTransaction transaction = null;
                try
                {
				  db.Connection.Open();
				  transaction = db.Connection.BeginTransaction();
				  db.Transaction = transaction;
				  db.Assets.InsertOnSubmit(asset);
				  db.Liabilities.InsertOnSubmit(liability);
				  db.SubmitChanges();
				  transaction.Commit();
				}
				catch (Exception e)
				{
				  // transaction is still null when Open or BeginTransaction threw, and then there
				  // is nothing to roll back.
				  if (transaction != null)
					transaction.Rollback();
				  throw e;
				}
				finally
				{
				  // Runs on success and on failure, releasing the connection opened above.
				  db.Connection.Close();
				}
            }
        }

        public static void GetAssetLiability(Guid clientId, ref Asset asset, ref Liability liability)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                // The query is deferred: Count and First each send their own query. No order is
                // given, so with several rows First returns whichever row the database yields
                // first.
                var assets = from a in db.Assets
                             where a.ClientId == clientId
                             select a;
                if (assets.Count() == 0)
                    asset = null;
                else
                    asset = assets.First<Asset>();


                var liabilities = from lia in db.Liabilities
                                  where lia.ClientId == clientId
                                  select lia;
                if (liabilities.Count() == 0)
                    liability = null;
                else
                    liability = liabilities.First<Liability>();
            }
        }
        #endregion
    }
}
