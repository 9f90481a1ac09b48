/*
 * Taxes work rewards on the work rate table after deducting 20% of income or 800, whichever is
 * larger; e.g. 10000 deducts 2000, leaving 8000.
 */
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm.Tax
{
    class WorkReward : IncomeTax
    {
        internal WorkReward(double Income)
            : base(Income, RateType.Work)
        {
            _tType = TaxType.WorkReward;
        }

        internal override double GetIncomeTax()
        {
            var per = Total * 0.2;
            per = per > 800 ? per : 800;
            double pretax = Total - per;

            return TaxAfterDonation(pretax);
        }
    }
}
