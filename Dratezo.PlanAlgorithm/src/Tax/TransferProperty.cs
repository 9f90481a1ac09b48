/*
 * Property transfer income taxed on the normal rate table with the default base steps.
 */
namespace Dratezo.PlanAlgorithm.Tax
{
    class TransferProperty : IncomeTax
    {
        internal TransferProperty(double Income)
            : base(Income, RateType.Normal)
        {
            _tType = TaxType.TransferProperty;
        }
    }
}
