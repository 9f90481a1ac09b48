/*
 * Stores, reads and removes a client's pair of assessment records, a QuestionResult and a
 * RiskResult. Every method opens its own PlanDataContext from DbFactory and disposes it on exit.
 * Saving writes both records in one explicit transaction, choosing update or insert for each by
 * whether its ResultId is positive. Reading picks the newest record of each kind for a client and
 * version, separately. Deleting attaches both and removes them in one submit.
 */
using System;
using System.Linq;
using System.Data.Common;

namespace Dratezo.Entity
{
    /// <summary>
    /// 风险测评DAL层
    /// </summary>
    public class RiskDAL
    {
        /// <summary>
        /// 保存测评结果
        /// </summary>
        public static void SaveResult(QuestionResult qr, RiskResult rr)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                DbTransaction trans = null;
                try
                {
                    // The connection is opened by hand so a transaction can be started on it; the
                    // context then uses this open connection instead of opening its own.
                    db.Connection.Open();
                    trans = db.Connection.BeginTransaction();
                    // Setting db.Transaction makes SubmitChanges run inside this transaction
                    // rather than creating its own.
                    db.Transaction = trans;

                    // A positive ResultId is taken to mean the row exists. Attach with true marks
                    // the whole object modified, so every mapped column is written. A ResultId of
                    // 0 falls to the insert branch.
                    if (qr.ResultId > 0)
                    {
                        db.QuestionResults.Attach(qr, true);
                    }
                    else
                    {
                        db.QuestionResults.InsertOnSubmit(qr);
                    }

                    if (rr.ResultId > 0)
                    {
                        db.RiskResults.Attach(rr, true);
                    }
                    else
                    {
                        db.RiskResults.InsertOnSubmit(rr);
                    }

                    // Both records go out in one SubmitChanges, and Commit follows only if it
                    // succeeds, so the pair is saved together or not at all.
                    db.SubmitChanges();
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    // trans stays null if Open or BeginTransaction itself failed, and then there
                    // is nothing to roll back.
                    if (trans != null)
                    {
                        trans.Rollback();
                    }
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 获取最新测评结果
        /// </summary>
        public static void GetResult(Guid clientId, int version, ref QuestionResult qr, ref RiskResult rr)
        {
            // Cleared first so the caller gets null for any kind with no matching row.
            qr = null;
            rr = null;
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                try
                {
                    db.Connection.Open();

                    // For the same client and version, the row with the latest CreateDate comes
                    // first; for example, rows dated the 1st and the 5th yield the 5th.
                    var questionQuery = from q in db.QuestionResults
                                        where q.ClientId == clientId && q.Version == version
                                        orderby q.CreateDate descending
                                        select q;
                    // Count runs as its own query before First; when no rows match, qr stays null.
                    if (questionQuery.Count() > 0)
                    {
                        qr = questionQuery.First();
                    }

                    // Chosen independently of the question query, so the two returned records need
                    // not come from the same save.
                    var riskQuery = from r in db.RiskResults
                                    where r.ClientId == clientId && r.Version == version
                                    orderby r.CreateDate descending
                                    select r;
                    if (riskQuery.Count() > 0)
                    {
                        rr = riskQuery.First();
                    }
                }
                catch (Exception ex)
                {
                    // On failure, both outputs are reset so the caller never sees a half-filled
                    // pair.
                    qr = null;
                    rr = null;
                    throw ex;
                }
            }
        }

        /// <summary>
        /// 删除测评结果
        /// </summary>
        public static void DeleteResult(QuestionResult qr, RiskResult rr)
        {
            using (PlanDataContext db = DbFactory.GetDbContext())
            {
                db.Connection.Open();
                // Attach registers the existing objects as unmodified, which DeleteOnSubmit needs
                // because they were loaded by another context.
                db.QuestionResults.Attach(qr);
                db.QuestionResults.DeleteOnSubmit(qr);
                db.RiskResults.Attach(rr);
                db.RiskResults.DeleteOnSubmit(rr);
                // With no explicit transaction here, SubmitChanges wraps both deletes in its own.
                db.SubmitChanges();
            }
        }
    }
}
