using System;
using Microsoft.VisualBasic;

namespace Dratezo.PlanAlgorithm
{
    public class RegularInvestment
    {
        /// <summary>
        /// 计算定期定额投资  可用于养老成本计算。得到投资到固定的资产时所需要在每月投入的现金
        /// </summary>
        /// <param name="futuremoney">投资的目标资产金额</param>
        /// <param name="rate">投资收益率</param>
        /// <param name="months">期望投资的月份</param>
        /// <param name="currentmoney">已有储备</param>
        /// <returns></returns>
        public static double GetMonthPay(double futuremoney, double rate, double months,double currentmoney)
        {
            // Annual rate becomes monthly, e.g. 0.06 becomes 0.005, so months must count months.
            rate /= 12;//转换成月收益
            double monthPay = 0;

            // Payments fall at the start of each month. The reserve goes in as a negative PV
            // against a positive target; a surplus (positive Pmt) means no payment is needed.
            monthPay = Financial.Pmt(Rate: rate, NPer: months, PV: -currentmoney, FV: futuremoney, Due: DueDate.BegOfPeriod);
            monthPay = monthPay > 0 ? 0 : Math.Abs(monthPay);
            return monthPay;
        }
        public static double GetFurtureMoney(double currentmoney,double dMonthPay,double months,double rate)
        {
            rate /= 12;//转换成月收益
            return Financial.FV(Rate: rate, NPer: months, Pmt: -dMonthPay, PV: -currentmoney, Due: DueDate.BegOfPeriod);
        }

        /// <summary>
        /// Plain yearly compounding, e.g. 100 at 0.03 for 2 years gives 106.09.
        /// </summary>
        public static double GetFurtureMoney(double currentMoney, double cpi, int year)
        {
            return currentMoney * Math.Pow(1 + cpi, year);
        }
    }
}
