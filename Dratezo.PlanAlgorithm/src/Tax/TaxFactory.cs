using System;
using System.Collections.Generic;
using System.Globalization;

namespace Dratezo.PlanAlgorithm.Tax
{
    /// <summary>
    /// Builds the tax of each income item, writes its after-tax amount back into the item and
    /// runs the personal and family strategies.
    /// </summary>
    internal static class TaxFactory
    {
        /// <summary>
        /// Any type not listed gets Other. Only Salary reads person, so person must be non-null for
        /// salary items.
        /// </summary>
        internal static IncomeTax CreateTax(TaxItem item, PersonInfo person)
        {
            switch (item.Type)
            {
                case TaxType.Salary: return new Salary(item.PreTax, person.Chinese);
                case TaxType.Bonus: return new Bonus(item.PreTax);
                case TaxType.Business: return new Business(item.PreTax);
                case TaxType.Enterprise: return new Enterprise(item.PreTax);
                case TaxType.WorkReward: return new WorkReward(item.PreTax);
                case TaxType.AuthorRemuneration: return new AuthorRemuneration(item.PreTax);
                case TaxType.Royalty: return new Royalty(item.PreTax);
                case TaxType.Interest: return new Interest(item.PreTax);
                case TaxType.StockDividend: return new StockDividend(item.PreTax);
                case TaxType.NormalDividend: return new NormalDividend(item.PreTax);
                case TaxType.CapitalIncome: return new CapitalIncome(item.PreTax);
                case TaxType.LeaseOutProperty: return new LeaseOutProperty(item.PreTax);
                case TaxType.TransferProperty: return new TransferProperty(item.PreTax);
                case TaxType.Occasionally: return new Occasionally(item.PreTax);
                default: return new Other(item.PreTax);
            }
        }

        /// <summary>
        /// The item's tax with its own donation attached.
        /// </summary>
        internal static IncomeTax CreateTaxWithDonation(TaxItem item, PersonInfo person)
        {
            // Any donation set on the tax by construction is replaced by the item's own amount and
            // type.
            IncomeTax tax = CreateTax(item, person);
            tax.Donation = new DonationModel(item.DonationAmount, item.DonationType);
            return tax;
        }

        /// <summary>
        /// Writes each item's AfterTax as a side effect and returns their sum. A null list gives 0.
        /// </summary>
        internal static double GetTotalAfterTax(List<TaxItem> items, PersonInfo person, bool Deducted)
        {
            double total = 0;
            if (items != null)
            {
                foreach (TaxItem item in items)
                {
                    item.AfterTax = CreateTaxWithDonation(item, person).GetAfterTax(Deducted);
                    total += item.AfterTax;
                }
            }
            return total;
        }

        internal static double GetAfterTax(List<TaxItem> items, PersonInfo person, TaxType type, bool Deducted)
        {
            // FindAll makes a new list of the same items, so the AfterTax values are still written
            // into the caller's items. Items of other types keep their old AfterTax.
            return GetTotalAfterTax(items == null ? null : items.FindAll(item => item.Type == type), person, Deducted);
        }

        /// <summary>
        /// The tax due on one item with the given donation (none when null).
        /// </summary>
        internal static double GetIncomeTax(TaxItem item, PersonInfo person, DonationModel donation)
        {
            IncomeTax tax = CreateTax(item, person);
            tax.Donation = donation;
            // A null donation means the tax is worked out with no donation.
            return tax.GetRatal();
        }

        internal static double StrategyByPersonal(List<TaxItem> items, PersonInfo person, PersonalTaxStrategyType type)
        {
            PersonalTaxStrategy strategy;
            switch (type)
            {
                case PersonalTaxStrategyType.DonationSplit: strategy = new DonationSplit(); break;
                case PersonalTaxStrategyType.DonationSourceAllocate: strategy = new DonationSourceAllocate(); break;
                case PersonalTaxStrategyType.WorkRewardSplit: strategy = new WorkRewardSplit(); break;
                // Any other value, including ones not in the switch, runs WorkSalaryOptimize.
                default: strategy = new WorkSalaryOptimize(); break;
            }
            return strategy.RunStrategy(items, person);
        }

        internal static void StrategyByFamily(List<TaxItem> myitems, List<TaxItem> sponseitems, FamilyTaxStrategyType type, PersonInfo myInfo, PersonInfo sponseInfo)
        {
            FamilyTaxStrategy strategy;
            switch (type)
            {
                case FamilyTaxStrategyType.FamilyIncomeAverage: strategy = new FamilyIncomeAverage(); break;
                case FamilyTaxStrategyType.FamilyDonationSourceAllocate: strategy = new FamilyDonationSourceAllocate(); break;
                case FamilyTaxStrategyType.FamilyWorkRewardSplit: strategy = new FamilyWorkRewardSplit(); break;
                // Any other value runs FamilyWorkSalaryOptimize.
                default: strategy = new FamilyWorkSalaryOptimize(); break;
            }
            strategy.RunStrategy(myitems, sponseitems, myInfo, sponseInfo);
        }

        /// <summary>
        /// The text as T (invariant culture), or defaultValue when it does not convert.
        /// </summary>
        internal static T FormatValue<T>(string text, T defaultValue)
        {
            try
            {
                // Null text (Trim throws), bad format and overflow all fall to defaultValue. For
                // example, " 42 " as int gives 42, while "300" as byte gives defaultValue.
                return (T)Convert.ChangeType(text.Trim(), typeof(T), CultureInfo.InvariantCulture);
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
