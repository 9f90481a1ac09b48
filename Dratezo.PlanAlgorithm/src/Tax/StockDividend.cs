/*
 * Stock dividend income taxed through Investment's group-based rate lookup.
 */
using System.Xml.XPath;


namespace Dratezo.PlanAlgorithm.Tax
{
    class StockDividend : Investment
    {
        internal StockDividend(double Income)
            : base(Income, TaxType.StockDividend)
        {

        }
    }
}
