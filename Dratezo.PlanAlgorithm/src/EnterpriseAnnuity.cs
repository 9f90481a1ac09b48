using System;
using Microsoft.VisualBasic;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 企业年金
    /// </summary>
    public static class EnterpriseAnnuity
    {
        /// <summary>
        /// Yearly pension of a defined-contribution annuity: the account and the contributions
        /// (growing with the salary, paid at each year's end) earn investReturn for payYears, and
        /// the balance is then paid out in drawYears equal amounts, the first at retirement.
        /// </summary>
        public static double GetDCPension(double account, double annualPay, double investReturn, double salaryGrowth, int payYears, int drawYears)
        {
            double balance = account;
            for (int year = 0; year < payYears; year++)
            {
                balance = balance * (1 + investReturn) + annualPay * Math.Pow(1 + salaryGrowth, year);
            }
            if (drawYears < 1)
            {
                return 0;
            }
            return Financial.Pmt(investReturn, drawYears, -balance, 0, DueDate.BegOfPeriod);
        }
    }
}
