/*
 * Capital income taxed through Investment's group-based rate lookup.
 */
using System.Xml.XPath;
namespace Dratezo.PlanAlgorithm.Tax
{
    class CapitalIncome : Investment
    {
        internal CapitalIncome(double Income)
            : base(Income, TaxType.CapitalIncome)
        {

        }
    }
}
