/*
 * Interest income taxed through Investment's lookup of its own group's rate.
 */
using System.Xml.XPath;

namespace Dratezo.PlanAlgorithm.Tax
{
    class Interest : Investment
    {
        internal Interest(double Income)
            : base(Income, TaxType.Interest)
        {
        }
    }
}
