/*
 * Other income taxed on the normal rate table with the default base steps.
 */
namespace Dratezo.PlanAlgorithm.Tax
{
    class Other : IncomeTax
    {
        internal Other(double Income)
            : base(Income, RateType.Normal)
        {
            _tType = TaxType.Other;
        }
    }
}
