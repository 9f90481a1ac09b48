using System.Collections.Generic;
using CFP.Dialog;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// The monthly repayments of a loan paid back by equal instalments (等额本息).
    /// </summary>
    public partial class MonthPayList : DialogBase
    {
        public class MonthPay
        {
            public int Month { get; set; }
            public double Payment { get; set; }
            public double Principal { get; set; }
            public double Interest { get; set; }
            public double Balance { get; set; }
        }

        public MonthPayList()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Lists each month of a loan of capital over months at the yearly rate (0.05 for 5%).
        /// </summary>
        public void BindingData(double capital, int months, double yearRate)
        {
            var list = new List<MonthPay>();
            double payment = LoanCommand.GetMonthPay(capital, yearRate, months, 0, PayBackMethod.AverageCapitalPlusInterest), balance = capital;
            for (int month = 1; month <= months; month++)
            {
                double interest = balance * yearRate / 12;
                balance -= payment - interest;
                list.Add(new MonthPay
                {
                    Month = month,
                    Payment = payment,
                    Principal = payment - interest,
                    Interest = interest,
                    Balance = balance
                });
            }
            PayList.DataContext = list;
        }
    }
}
