/*
 * Occasional income taxed on the normal rate table with the base class's default steps.
 */
namespace Dratezo.PlanAlgorithm.Tax
{
    class Occasionally : IncomeTax
    {
        internal Occasionally(double Income)
            : base(Income, RateType.Normal)
        {
            _tType = TaxType.Occasionally;
        }
    }
}
