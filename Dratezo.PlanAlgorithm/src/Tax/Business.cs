/*
 * Business income taxed on the company rate table with the base class's default steps.
 */
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm.Tax
{
    class Business : IncomeTax
    {
        internal Business(double Income)
            : base(Income, RateType.Company)
        {
            this._tType = TaxType.Business;
        }
    }
}
