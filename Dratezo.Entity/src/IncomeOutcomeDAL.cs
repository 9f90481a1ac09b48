/*
 * Saves and reads Income and Outcome records through LINQ to SQL, with each method getting its own
 * PlanDataContext from DbFactory and disposing it before it returns, so no tracked state lasts
 * between calls. Single inserts, updates and deletes submit at once, while NewIncomeOutcome writes
 * both records in one explicit transaction.
 */
namespace Dratezo.Entity {
    using System;
    using System.Data.Linq;
    using System.Linq;

    public class IncomeOutcomeDAL {
        public static void NewIncome(Income income) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                db.Incomes.InsertOnSubmit(income);
                db.SubmitChanges();
            }
        }

        public static void UpdateIncome(Income income) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                // Passing true attaches the detached entity as modified, so SubmitChanges writes
                // its current values as an update instead of ignoring it.
                db.Incomes.Attach(income, true);
                db.SubmitChanges();
            }
        }

        private static void DeleteIncome(Income income) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                // DeleteOnSubmit only works on an entity this context tracks, so the object
                // received from the caller is attached first.
                db.Incomes.Attach(income);
                db.Incomes.DeleteOnSubmit(income);
                db.SubmitChanges();
            }
        }

        private static void DeleteOutcome(Outcome outcome) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                db.Outcomes.Attach(outcome);
                db.Outcomes.DeleteOnSubmit(outcome);
                db.SubmitChanges();
            }
        }

        public static void NewOutcome(Outcome outcome) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                db.Outcomes.InsertOnSubmit(outcome);
                db.SubmitChanges();
            }
        }

        public static void UpdateOutcome(Outcome outcome) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                db.Outcomes.Attach(outcome, true);
                db.SubmitChanges();
            }
        }

        public static void NewIncomeOutcome(Income income, Outcome outcome) {
            using (PlanDataContext db = DbFactory.GetDbContext()) {
                try {
                    // Opening the connection here keeps it open through SubmitChanges, so the
                    // transaction set on db.Transaction stays valid and both inserts use it.
                    db.Connection.Open();
                    System.Data.Common.DbTransaction dbTran = db.Connection.BeginTransaction();
                    db.Transaction = dbTran;
                    db.Incomes.InsertOnSubmit(income);
                    db.Outcomes.InsertOnSubmit(outcome);
                    db.SubmitChanges();
                    dbTran.Commit();
                }
                catch {
                    // db.Transaction is still null if Open or BeginTransaction failed, so there is
                    // nothing to roll back and the exception is rethrown unchanged.
                    if (db.Transaction != null) {
                        db.Transaction.Rollback();
                    }
                    throw;
                }
                finally {
                    db.Connection.Close();
                }
            }
        }

        public static void GetIncomeOutcome(Guid clientId, ref Income income, ref Outcome outcome) {
            PlanDataContext db = DbFactory.GetDbContext();
            try {
                var incomeDbSet = db.Incomes.Where(a => a.ClientId == clientId);
                // An empty result sets the ref argument to null instead of letting First throw; if
                // several rows match, the query has no ordering, so which one is returned is not
                // fixed.
                if (incomeDbSet.Count() == 0) {
                    income = null;
                }
                else {
                    income = incomeDbSet.First();
                }
                var outcomeDbSet = db.Outcomes.Where(b => b.ClientId == clientId);
                if (outcomeDbSet.Count() == 0) {
                    outcome = null;
                }
                else {
                    outcome = outcomeDbSet.First();
                }
            }
            finally {
                if (db != null) {
                    db.Dispose();
                }
            }
        }
    }
}
