/*
 * Taxes property lease income on the normal rate table after a capped repair cost and a standard
 * deduction.
 */
using Dratezo.Tools.DataDictionary;



namespace Dratezo.PlanAlgorithm.Tax
{
    class LeaseOutProperty : IncomeTax
    {
        private double _remedyFee;

        internal double RemedyFee
        {
            get { return _remedyFee; }
        }

        internal LeaseOutProperty(double Income)
            : this(Income, 0)
        {

        }
        internal LeaseOutProperty(double Income, double Cost)
            : base(Income, RateType.Normal)
        {
            if (Cost < 0)
            {
                throw new System.ArgumentOutOfRangeException("Argument can't less than zero!");
            }
            _remedyFee = Cost;
            _tType = TaxType.LeaseOutProperty;
        }

        internal override double GetIncomeTax()
        {
            // Cost counts up to 800, and the deduction is 20% of the remainder above 4000, else
            // 800. E.g. income 5000, cost 1000: 4200 remains, 840 is deducted, leaving 3360.
            var remedy_fee = _remedyFee > 800 ? 800 : _remedyFee;
            var pretax = Total - remedy_fee;
            var base_line = pretax > 4000 ? pretax * 0.2 : 800;

            return TaxAfterDonation(pretax - base_line);
        }
    }
}
