/*
 * Implements the family tax strategies as FamilyTaxStrategy subclasses; each one changes the two
 * spouses' TaxItem lists through RunStrategy. FamilyIncomeAverage evens out five income types
 * between the spouses, then runs TaxFactory.GetTotalAfterTax for each. The other three give each
 * spouse's list, when that spouse has info and items, to its own PersonIncomeTax running the
 * matching personal strategy. This means they optimise each spouse separately.
 * FamilyTaxStrategyType lists the four strategies, with labels in its Description attributes.
 */
using System;
using System.Collections.Generic;

namespace Dratezo.PlanAlgorithm.Tax
{
    public enum FamilyTaxStrategyType
    {
        [System.ComponentModel.Description("夫妻收入（工资，劳务，租金等）均分")]
        FamilyIncomeAverage,

        [System.ComponentModel.Description("捐款来源重分配")]
        FamilyDonationSourceAllocate,

        [System.ComponentModel.Description("劳务报酬多次化")]
        FamilyWorkRewardSplit,

        [System.ComponentModel.Description("劳务报酬和工资最优化")]
        FamilyWorkSalaryOptimize
    }

    internal abstract class FamilyTaxStrategy
    {
        internal FamilyTaxStrategy()
        { }

        /// <summary>
        /// Implementations modify the passed lists and return nothing, so any result has to be read
        /// from the items afterwards.
        /// </summary>
        internal abstract void RunStrategy(List<TaxItem> myitems, List<TaxItem> sponseitems, PersonInfo myInfo, PersonInfo sponseInfo);
    }

    internal class FamilyIncomeAverage:FamilyTaxStrategy
    {
        internal FamilyIncomeAverage()
        { }
        internal override void RunStrategy(List<TaxItem> myitems, List<TaxItem> sponseitems, PersonInfo myInfo, PersonInfo sponseInfo)
        {
            // Both lists must be non-null for Count to be read; nothing is done only when both are
            // empty.
            if (myitems.Count < 1 && sponseitems.Count < 1)
            {
                return;
            }
            AverageTaxIncome(myitems, sponseitems, myInfo, sponseInfo, TaxType.Salary);
            AverageTaxIncome(myitems, sponseitems, myInfo, sponseInfo, TaxType.WorkReward);
            AverageTaxIncome(myitems, sponseitems, myInfo, sponseInfo, TaxType.LeaseOutProperty);
            AverageTaxIncome(myitems, sponseitems, myInfo, sponseInfo, TaxType.Bonus);
            AverageTaxIncome(myitems, sponseitems, myInfo, sponseInfo, TaxType.AuthorRemuneration);

            TaxFactory.GetTotalAfterTax(myitems,myInfo,false);
            TaxFactory.GetTotalAfterTax(sponseitems,sponseInfo,false);
        }

        private void AverageTaxIncome(List<TaxItem> mTaxList, List<TaxItem> sTaxList, PersonInfo myInfo, PersonInfo sponseInfo, TaxType type)
        {

            TaxItem item1 = mTaxList.Find((TaxItem item) => { return item.Type == type; });

            TaxItem item2 = sTaxList.Find((TaxItem item) => { return item.Type == type; });

            // When only one spouse has this income type, an empty item of that type is added to
            // the other spouse's list so it can take a share.
            if (item1 != null || item2 != null)
            {

                if (item1 == null)
                {
                    item1 = new TaxItem();
                    item1.Type = type;
                    mTaxList.Add(item1);
                }

                if (item2 == null)
                {
                    item2 = new TaxItem();
                    item2.Type = type;
                    sTaxList.Add(item2);
                }

                double fee = 0.0;
                // if tax is Salary,remark just sum item1 and item2's tax.
                // because item amount is diff.
                if (type == TaxType.Salary)
                {

                    // Salary is balanced by tax rather than by amount. Each side's tax comes from
                    // its own PreTax with a null third argument, and each PreTax is shifted by the
                    // gap between its tax and the average tax. Example: taxes of 300 and 100
                    // average 200, so the first PreTax drops by 100 and the second rises by 100.
                    double item1Tax = TaxFactory.GetIncomeTax(item1, myInfo, null);

                    double item2Tax = TaxFactory.GetIncomeTax(item2, sponseInfo, null);

                    fee = (item1Tax + item2Tax) / 2;

                    item1.PreTax = item1.PreTax - (item1Tax - fee);

                    item2.PreTax = item2.PreTax - (item2Tax - fee);

                    return;
                }


                // Other types are split evenly: PreTax values of 8000 and 2000 both become 5000,
                // leaving the family total unchanged.
                fee = (item1.PreTax + item2.PreTax) / 2;
                item1.PreTax = fee;
                item2.PreTax = fee;
            }
        }
    }

    internal class FamilyDonationSourceAllocate : FamilyTaxStrategy
    {
        internal FamilyDonationSourceAllocate()
        { }
        internal override void RunStrategy(List<TaxItem> myitems, List<TaxItem> sponseitems, PersonInfo myInfo, PersonInfo sponseInfo)
        {
            // A spouse is skipped when its info is null or its list is empty; the list itself must
            // not be null. The other two strategies below check the same things.
            if (myInfo != null && myitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(myInfo);
                tax.TaxItems = myitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.DonationSourceAllocate);
            }
            if (sponseInfo != null && sponseitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(sponseInfo);
                tax.TaxItems = sponseitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.DonationSourceAllocate);
            }
        }
    }

    internal class FamilyWorkRewardSplit : FamilyTaxStrategy
    {
        internal FamilyWorkRewardSplit()
        { }
        internal override void RunStrategy(List<TaxItem> myitems, List<TaxItem> sponseitems, PersonInfo myInfo, PersonInfo sponseInfo)
        {
            if (myInfo != null && myitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(myInfo);
                tax.TaxItems = myitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.WorkRewardSplit);
            }
            if (sponseInfo != null && sponseitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(sponseInfo);
                tax.TaxItems = sponseitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.WorkRewardSplit);
            }
        }
    }

    internal class FamilyWorkSalaryOptimize : FamilyTaxStrategy
    {
        internal FamilyWorkSalaryOptimize()
        { }
        internal override void RunStrategy(List<TaxItem> myitems, List<TaxItem> sponseitems, PersonInfo myInfo, PersonInfo sponseInfo)
        {
            if (myInfo != null && myitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(myInfo);
                tax.TaxItems = myitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.WorkSalaryOptimize);
            }
            if (sponseInfo != null && sponseitems.Count > 0)
            {
                PersonIncomeTax tax = new PersonIncomeTax(sponseInfo);
                tax.TaxItems = sponseitems;
                tax.SetTaxStrategy(PersonalTaxStrategyType.WorkSalaryOptimize);
            }
        }
    }
}
