using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// A debt a command carries in one year: the cash item it is booked under and the amount owed.
    /// </summary>
    public class DebtItem
    {
        public CashItem item;

        public double Amount;
    }
}
