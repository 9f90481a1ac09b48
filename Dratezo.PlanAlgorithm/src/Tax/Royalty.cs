/*
 * Royalty income taxed on the normal rate table with the base class's default steps.
 */
using System.Xml.XPath;

namespace Dratezo.PlanAlgorithm.Tax
{
    class Royalty : IncomeTax
    {
        internal Royalty(double Income)
            : base(Income, RateType.Normal)
        {
            _tType = TaxType.Royalty;
        }
    }
}
