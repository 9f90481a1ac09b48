namespace Dratezo.Tools.DataDictionary
{
    /// <summary>
    /// The item a cash-flow command books, stored as Plans.CashItem (a byte). The debt items fill
    /// the balance, car, consumer and mortgage columns of the debt lists.
    /// </summary>
    public enum CashItem
    {
        /// <summary>The investment of the running liquidity at the planned return.</summary>
        比例投资 = 0,

        Fixed_purchase = 1,

        Fixed_Balance = 2,

        /// <summary>Car loan.</summary>
        Buy_CarPlan = 3,

        /// <summary>Consumer loan.</summary>
        Debt_ConsumeLoan = 4,

        /// <summary>Mortgage.</summary>
        Buy_HousePlan = 5
    }
}
