using System.Collections.Generic;
using CFP.Dialog;
using Microsoft.VisualBasic;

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
            double rate = yearRate / 12, balance = capital;
            for (int month = 1; month <= months; month++)
            {
                double principal = Financial.PPmt(rate, month, months, -capital);
                balance -= principal;
                list.Add(new MonthPay
                {
                    Month = month,
                    Payment = Financial.Pmt(rate, months, -capital),
                    Principal = principal,
                    Interest = Financial.IPmt(rate, month, months, -capital),
                    Balance = balance
                });
            }
            PayList.DataContext = list;
        }
    }
}
