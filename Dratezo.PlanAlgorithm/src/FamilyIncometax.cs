/*
 * Computes after-tax income for a user and an optional spouse by passing each person's TaxItem
 * list and PersonInfo to Tax.TaxFactory. The lists are set from outside or created by
 * SetTaxStrategy. That method then applies a family strategy through TaxFactory.StrategyByFamily,
 * or a single-person PersonIncomeTax strategy when SponseInfo is null. The result getters should
 * follow it. Without spouse info, the spouse side of the totals from GetSponseTotalAfterTax is 0.
 */
using System;
using System.Collections.Generic;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 家庭所得税计算类
    /// </summary>
    public class FamilyIncomeTax
    {
        /// <summary>
        /// The setters are public but the getters private, so callers can supply the lists while
        /// only this class reads them.
        /// </summary>
        public List<TaxItem> MyTax { private get; set; }
        public List<TaxItem> SponseTax { private get; set; }
        public PersonInfo MyInfo { private get; set; }
        public PersonInfo SponseInfo { private get; set; }

        #region Ctors

        /// <summary>
        /// Only the user's info is required. A null spouse info marks a single-person household,
        /// which changes how SetTaxStrategy and GetSponseTotalAfterTax behave.
        /// </summary>
        public FamilyIncomeTax(PersonInfo _myinfo, PersonInfo _sponseinfo)
        {
            if (_myinfo == null)
            {
                throw new ArgumentNullException("My Info Can't be Null!!!");
            }

            MyInfo = _myinfo;
            SponseInfo = _sponseinfo;
        }
        #endregion

        public double GetUserTotalAfterTax(bool Deducted)
        {
            return Tax.TaxFactory.GetTotalAfterTax(this.MyTax, MyInfo, Deducted);
        }

        public double GetUserAfterTax(Tax.TaxType type, bool Deducted)
        {
            return Tax.TaxFactory.GetAfterTax(MyTax, MyInfo, type, Deducted);
        }

        public double GetSponseTotalAfterTax(bool Deducted)
        {
            double ret = 0.0;
            // With no spouse info the spouse total stays 0.0, so GetFamilyTotalAfterTax(bool) then
            // equals the user's total alone.
            if (SponseInfo != null)
            {
                ret = Tax.TaxFactory.GetTotalAfterTax(SponseTax, SponseInfo, Deducted);
            }

            return ret;
        }

        public double GetSponseAfterTax(Tax.TaxType type, bool Deducted)
        {
            return Tax.TaxFactory.GetAfterTax(this.SponseTax, SponseInfo, type, Deducted);
        }

        public double GetFamilyTotalAfterTax(bool Deducted)
        {
            double userTax = GetUserTotalAfterTax(Deducted);
            double sponseTax = GetSponseTotalAfterTax(Deducted);

            return (userTax + sponseTax);
        }

        public double GetFamilyTotalAfterTax(Tax.TaxType type, bool Deducted)
        {
            double ret = GetUserAfterTax(type, Deducted);
            ret += GetSponseAfterTax(type, Deducted);

            return ret;
        }

        /// <summary>
        /// This sums the AfterTax values already stored on the first item of the given type in each
        /// list, without calling TaxFactory. A list with no such item adds nothing.
        /// </summary>
        public double GetAfterStrategy(Tax.TaxType type)
        {
            double ret = 0.0;
            TaxItem item1 = MyTax.Find((TaxItem item) => { return item.Type == type; });

            // A null SponseTax counts as having no spouse item of this type.
            TaxItem item2 = SponseTax == null ? null : SponseTax.Find((TaxItem item) => { return item.Type == type; });

            if (item1 != null)
            {
                ret += item1.AfterTax;
            }

            if (item2 != null)
            {
                ret += item2.AfterTax;
            }

            return ret;
        }

        #region SetStrategy

        public void SetTaxStrategy(Tax.FamilyTaxStrategyType StrategyType)
        {
            // The user list is created on first use, so the strategies below always receive a list
            // they can add items to.
            if (this.MyTax == null)
            {
                MyTax = new List<TaxItem>();
            }

            // The spouse list is only created when spouse info exists; a single household takes
            // the personal path and returns here.
            if (this.SponseInfo == null)
            {
                SetSingleStrategy(StrategyType);
                return;
            }

            if (this.SponseTax == null)
            {
                this.SponseTax = new List<TaxItem>();
            }

            Tax.TaxFactory.StrategyByFamily(MyTax, SponseTax, StrategyType, MyInfo, SponseInfo);
        }

        private void SetSingleStrategy(Tax.FamilyTaxStrategyType StrategyType)
        {
            PersonIncomeTax tax = new PersonIncomeTax(this.MyInfo);
            tax.TaxItems = MyTax;
            switch (StrategyType)
            {
                // Both FamilyIncomeAverage and FamilyDonationSourceAllocate map to the personal
                // DonationSourceAllocate strategy when there is no spouse.
                case Tax.FamilyTaxStrategyType.FamilyIncomeAverage:
                case Tax.FamilyTaxStrategyType.FamilyDonationSourceAllocate:
                    tax.SetTaxStrategy(Tax.PersonalTaxStrategyType.DonationSourceAllocate);
                    break;
                case Tax.FamilyTaxStrategyType.FamilyWorkRewardSplit:
                    tax.SetTaxStrategy(Tax.PersonalTaxStrategyType.WorkRewardSplit);
                    break;
                case Tax.FamilyTaxStrategyType.FamilyWorkSalaryOptimize:
                    tax.SetTaxStrategy(Tax.PersonalTaxStrategyType.WorkSalaryOptimize);
                    break;
                default:
                    break;
            }
        }
        #endregion
    }
}
