/*
 * Taxes author remuneration on the normal rate table after deducting 20% of income or 800,
 * whichever is larger, then scales the tax by 0.7.
 */
using Dratezo.Tools.DataDictionary;


namespace Dratezo.PlanAlgorithm.Tax
{
    class AuthorRemuneration : IncomeTax
    {
        internal AuthorRemuneration(double Income)
            : base(Income, RateType.Normal)
        {
            _tType = TaxType.AuthorRemuneration;
        }

        internal override double GetIncomeTax()
        {
            var per = Total * 0.2;
            // E.g. income 3000: 20% is 600, so 800 is deducted, leaving 2200 before donation.
            per = per > 800 ? per : 800;
            var pretax = Total - per;
            return TaxAfterDonation(pretax);
        }
        internal override double GetRatal()
        {
            return base.GetRatal() * 0.7;
        }
    }
}
