/*
 * Simulates a loan repaid monthly, year by year, and books each year's net cash along with the
 * principal left at year end. GetResult fills both the per-year cash results and the _capital
 * table. GetCapital and GetDebt read that table, running GetResult first if it has not run yet. A
 * prepayment restarts the repayment schedule on the principal that remains.
 */
using System;
using System.Collections.Generic;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// A loan paid back monthly over Years by equal instalments (等额本息) or equal principal
    /// (等额本金): the yearly payments, the borrowed amount when Received, an optional prepayment,
    /// and the principal still owed as the command's debt.
    /// </summary>
    public class LoanCommand : CashFlowCommand
    {
        public double Amount { get; set; }
        public double Rate { get; set; }
        public int Years { get; set; }
        public int BeginYear { get; set; }
        public PayBackMethod Method { get; set; }
        public bool Received { get; set; }
        public double PrepayAmount { get; set; }
        public int PrepayYear { get; set; }

        private readonly Dictionary<int, double> _capital = new Dictionary<int, double>();

        public LoanCommand(CashItem item)
            : base(item)
        {
        }

        /// <summary>
        /// The monthly payment of the given month (0-based) of a loan of the given principal.
        /// </summary>
        public static double GetMonthPay(double capital, double yearRate, int months, int month, PayBackMethod method)
        {
            // Turns the yearly rate into a monthly one, so 0.12 gives 0.01.
            double r = yearRate / 12;
            if (method == PayBackMethod.AverageCapital)
                return capital / months + (capital - capital / months * month) * r;
            // With a zero rate the annuity formula would be 0/0, so the principal is split evenly
            // instead.
            if (r == 0)
                return capital / months;
            return capital * r * Math.Pow(1 + r, months) / (Math.Pow(1 + r, months) - 1);
        }

        public override List<CommandResult> GetResult()
        {
            _commandResults = new List<CommandResult>();
            _capital.Clear();
            double capital = Amount;
            int months = Years * 12, start = 0;
            double principal = Amount;
            // Stops once less than 0.005 is owed, so a loan that is paid off books no later years.
            for (int year = BeginYear; capital > 0.005 && year < BeginYear + Years; year++)
            {
                double cash = year == BeginYear && Received ? Amount : 0;
                if (year == PrepayYear && PrepayAmount > 0)
                {
                    double paid = Math.Min(PrepayAmount, capital);
                    cash -= paid;
                    capital -= paid;
                    // The rest of the loan is re-spread from here: principal becomes the balance
                    // left, and start marks this month, so it is repaid over the remaining months.
                    principal = capital;
                    start = (year - BeginYear) * 12;
                }
                for (int m = (year - BeginYear) * 12; m < (year - BeginYear + 1) * 12 && capital > 0.005; m++)
                {
                    double pay = GetMonthPay(principal, Rate, months - start, m - start, Method);
                    cash -= pay;
                    // Only the part of the payment above this month's interest lowers the balance.
                    capital -= pay - capital * Rate / 12;
                }
                _capital[year] = Math.Max(capital, 0);
                _commandResults.Add(new CommandResult { CommandName = CommandName, commandItem = _commandItem, Year = year, Cash = cash });
            }
            return _commandResults;
        }

        /// <summary>
        /// Principal still owed at the end of the year.
        /// </summary>
        public double GetCapital(int year)
        {
            if (_commandResults == null)
                GetResult();
            if (year < BeginYear)
                return Received ? 0 : Amount;
            double capital;
            // Years after payoff or past the term have no entry and count as nothing owed.
            return _capital.TryGetValue(year, out capital) ? capital : 0;
        }

        public override DebtItem GetDebt(int Year)
        {
            double capital = GetCapital(Year);
            return capital > 0 ? new DebtItem { item = _commandItem, Amount = capital } : null;
        }
    }
}
