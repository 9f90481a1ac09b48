using System;
using System.Collections.Generic;
using System.Linq;

namespace Dratezo.PlanAlgorithm.Tax
{
    /// <summary>
    /// A personal strategy edits the person's items in place, writes each item's AfterTax and
    /// returns their sum.
    /// </summary>
    internal abstract class PersonalTaxStrategy
    {
        internal abstract double RunStrategy(List<TaxItem> items, PersonInfo info);

        /// <summary>
        /// What an item can deduct of a partially relieved donation: 30% of its taxable income.
        /// </summary>
        protected static double DonationCap(TaxItem item, PersonInfo info)
        {
            return Math.Max(0, TaxFactory.CreateTax(item, info).GetIncomeTax() * 0.3);
        }

        protected static double AfterTax(TaxItem item, PersonInfo info)
        {
            return TaxFactory.CreateTaxWithDonation(item, info).GetAfterTax(false);
        }
    }

    /// <summary>
    /// 捐款多次化: a donation given at once is deducted from one receipt only, up to 30% of it.
    /// Given in parts with every receipt of the same income type, each part is deducted from its
    /// own receipt; the parts follow what each receipt can deduct.
    /// </summary>
    internal class DonationSplit : PersonalTaxStrategy
    {
        internal override double RunStrategy(List<TaxItem> items, PersonInfo info)
        {
            foreach (var group in items.Where(i => i.DonationType == DonationType.Thirty).GroupBy(i => i.Type))
            {
                double donation = group.Sum(i => i.DonationAmount);
                double caps = group.Sum(i => DonationCap(i, info));
                if (caps <= 0)
                {
                    continue;
                }
                foreach (TaxItem item in group.ToList())
                {
                    item.DonationAmount = donation * DonationCap(item, info) / caps;
                }
            }
            return TaxFactory.GetTotalAfterTax(items, info, false);
        }
    }

    /// <summary>
    /// 捐款来源重分配: the partially relieved donations are paid out of the incomes taxed at the
    /// highest rate first, each up to the 30% it can deduct; what none can deduct stays with the
    /// first of them.
    /// </summary>
    internal class DonationSourceAllocate : PersonalTaxStrategy
    {
        internal override double RunStrategy(List<TaxItem> items, PersonInfo info)
        {
            var relieved = items.Where(i => i.DonationType == DonationType.Thirty)
                                .OrderByDescending(i => TaxFactory.CreateTax(i, info).GetRate()).ToList();
            double donation = relieved.Sum(i => i.DonationAmount);
            foreach (TaxItem item in relieved)
            {
                double part = Math.Min(donation, DonationCap(item, info));
                item.DonationAmount = part;
                donation -= part;
            }
            if (relieved.Count > 0)
            {
                relieved[0].DonationAmount += donation;
            }
            return TaxFactory.GetTotalAfterTax(items, info, false);
        }
    }

    /// <summary>
    /// 劳务报酬多次化: labour remuneration is taxed per payment, so each WorkReward item is taken
    /// as paid in the number of equal monthly parts, 1 to 12, that leaves the most after tax.
    /// </summary>
    internal class WorkRewardSplit : PersonalTaxStrategy
    {
        internal override double RunStrategy(List<TaxItem> items, PersonInfo info)
        {
            double total = 0;
            foreach (TaxItem item in items)
            {
                item.AfterTax = AfterTax(item, info);
                if (item.Type == TaxType.WorkReward)
                {
                    for (int parts = 2; parts <= 12; parts++)
                    {
                        TaxItem part = item.Clone();
                        part.PreTax /= parts;
                        part.DonationAmount /= parts;
                        item.AfterTax = Math.Max(item.AfterTax, AfterTax(part, info) * parts);
                    }
                }
                total += item.AfterTax;
            }
            return total;
        }
    }

    /// <summary>
    /// 劳务报酬和工资最优化: where a person has both a Salary and a WorkReward item, their sum is
    /// split between the two (in steps of 100, or of a thousandth of the sum when larger) so that
    /// the most is left after tax; both PreTax amounts are rewritten.
    /// </summary>
    internal class WorkSalaryOptimize : PersonalTaxStrategy
    {
        internal override double RunStrategy(List<TaxItem> items, PersonInfo info)
        {
            TaxItem salary = items.Find(i => i.Type == TaxType.Salary);
            TaxItem work = items.Find(i => i.Type == TaxType.WorkReward);
            if (salary != null && work != null)
            {
                double sum = salary.PreTax + work.PreTax;
                double step = Math.Max(100, sum / 1000);
                double bestWork = work.PreTax;
                double best = AfterTax(salary, info) + AfterTax(work, info);
                for (int k = 0; k <= Math.Ceiling(sum / step); k++)
                {
                    double amount = Math.Min(k * step, sum);
                    TaxItem s = salary.Clone();
                    TaxItem w = work.Clone();
                    s.PreTax = sum - amount;
                    w.PreTax = amount;
                    double after = AfterTax(s, info) + AfterTax(w, info);
                    if (after > best + 1e-6)
                    {
                        best = after;
                        bestWork = amount;
                    }
                }
                salary.PreTax = sum - bestWork;
                work.PreTax = bestWork;
            }
            return TaxFactory.GetTotalAfterTax(items, info, false);
        }
    }
}
