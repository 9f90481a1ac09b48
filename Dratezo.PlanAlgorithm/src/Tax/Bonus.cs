/*
 * Taxes a bonus on the private rate table, adding any Shortfall to income before donation
 * deductions. With Fav on, which is the default, the bracket is chosen from one twelfth of the
 * taxable amount, but the rate applies to the whole amount.
 */
namespace Dratezo.PlanAlgorithm.Tax
{
    class Bonus : IncomeTax
    {
        private double _shortfall;
        private bool _fav = true;

        internal bool Fav
        {
            get { return _fav; }
        }

        internal double Shortfall
        {
            set { _shortfall = value; }
        }

        internal Bonus(double Income)
            : this(Income, true)
        {

        }

        internal Bonus(double Income, bool fav)
            : base(Income, RateType.Private)
        {
            _fav = fav;
            _tType = TaxType.Bonus;
        }

        internal override double GetRatal()
        {
            var taxIncome = GetIncomeTax();

            double banlan = 0;
            double rate = 0;
            var rateBase = taxIncome;
            if (_fav)
            {
                // E.g. taxable 24000 with Fav picks the bracket for 2000, then Taxation applies
                // that rate to all 24000 less its Banlan.
                rateBase /= 12;
            }
            rate = GetRate(rateBase, ref banlan);
            taxIncome = Taxation(taxIncome, rate, banlan);
            return taxIncome;
        }

        internal override double GetIncomeTax()
        {
            return TaxAfterDonation(Total + _shortfall);
        }
    }
}
