/*
 * Ordinary dividend income taxed through Investment's group-based rate lookup.
 */
using System.Xml.XPath;
namespace Dratezo.PlanAlgorithm.Tax
{
    class NormalDividend : Investment
    {
        internal NormalDividend(double Income)
            : base(Income, TaxType.NormalDividend)
        {

        }
    }
}
