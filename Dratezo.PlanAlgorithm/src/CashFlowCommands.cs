/*
 * Concrete cash-flow commands, each building a fresh _commandResults list from its public
 * properties whenever GetResult runs. Every entry is tagged with the CashItem given to the
 * constructor. Outflows are stored as negative Cash and inflows as positive Cash. The annuity
 * command writes growing contributions until retirement and then a constant payout from
 * EnterpriseAnnuity.GetDCPension. The regular income and outcome commands grow geometrically over
 * a half-open year range. The asset sale command writes one entry that adds cash and lowers the
 * fixed-asset total.
 */
using System;
using System.Collections.Generic;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 年金计发 
    /// </summary>
    public class AnnuityDCCommand : CashFlowCommand
    {
        /// <summary>
        /// 每年参保缴费额
        /// </summary>
        public double AnnualPay { get; set; }

        /// <summary>
        /// 投资收益率
        /// </summary>
        public double InvestReturn { get; set; }

        /// <summary>
        /// 工资上涨率
        /// </summary>
        public double SalaryGrowth { get; set; }

        /// <summary>
        /// 参保开始年
        /// </summary>
        public int BeginYear { get; set; }

        /// <summary>
        /// 退休年
        /// </summary>
        public int RetireYear { get; set; }

        /// <summary>
        /// 年金结束年
        /// </summary>
        public int EndYear { get; set; }

        /// <summary>
        /// 目前账户余额
        /// </summary>
        public double Account { get; set; }
        public AnnuityDCCommand(CashItem item)
            : base(item)
        { }
        public override List<CommandResult> GetResult()
        {
            // The capacity only pre-sizes the list; its size plan covers BeginYear through EndYear
            // inclusive.
            _commandResults = new List<CommandResult>((EndYear - BeginYear + 1));
            // Both loops share this year variable. The contribution loop leaves it at RetireYear,
            // or at BeginYear if RetireYear is not later, and the payout loop continues from there
            // through EndYear inclusive.
            int year = BeginYear;
            //计算缴费
            for (; year < RetireYear; year++)
            {
                CommandResult result = new CommandResult();
                result.Year = year;
                // Contributions grow with salary and are stored as outflows. For example,
                // AnnualPay 10000 and SalaryGrowth 0.05 give -10000 × 1.05² = -11025 in the third
                // year.
                result.Cash = AnnualPay * Math.Pow(1 + SalaryGrowth, year - BeginYear) * -1;
                result.commandItem = _commandItem;
                _commandResults.Add(result);
            }
            //计算领取
            double pension = EnterpriseAnnuity.GetDCPension(Account, AnnualPay, InvestReturn, SalaryGrowth, RetireYear - BeginYear, EndYear - RetireYear + 1);
            for (; year <= EndYear; year++)
            {
                CommandResult result = new CommandResult();
                result.Year = year;
                result.Cash = pension;
                result.commandItem = _commandItem;
                _commandResults.Add(result);
            }
            return _commandResults;
        }
    }

    /// <summary>
    /// 计算定额的指定时间段的支出命令
    /// </summary>
    public class RegularOutcomeCommand : CashFlowCommand
    {
        /// <summary>
        /// 最初支出现金流
        /// </summary>
        public double Outcome { get; set; }
        /// <summary>
        /// 计算起始年
        /// </summary>
        public int BeginYear { get; set; }
        /// <summary>
        /// 支出增长率
        /// </summary>
        public double OutcomeGrowth { get; set; }
        /// <summary>
        /// 支出停止年份
        /// </summary>
        public int OutcomeStopYear { get; set; }
        public RegularOutcomeCommand(CashItem item)
            : base(item)
        { }
        public override List<CommandResult> GetResult()
        {
            // The range covers years from BeginYear up to, but not including, OutcomeStopYear, so
            // equal years give an empty list. A stop year earlier than BeginYear makes the
            // capacity negative, and the List constructor then throws ArgumentOutOfRangeException.
            _commandResults = new List<CommandResult>(OutcomeStopYear - BeginYear);
            for (int i = BeginYear; i < OutcomeStopYear; i++)
            {
                CommandResult result = new CommandResult();
                result.Year = i;
                // For example, Outcome 1000 with OutcomeGrowth 0.1 in the third year (i -
                // BeginYear = 2) gives -1000 × 1.21 = -1210.
                result.Cash = Outcome * Math.Pow(1 + OutcomeGrowth, (i - BeginYear)) * -1;
                result.commandItem = _commandItem;
                _commandResults.Add(result);
            }
            return _commandResults;
        }
    }

    /// <summary>
    /// 计算规律的确定性收入
    /// </summary>
    public class RegularIncomeCommand:CashFlowCommand
    {
        /// <summary>
        /// 最初收入现金流
        /// </summary>
        public double Income { get;set;}
        /// <summary>
        /// 计算起始年
        /// </summary>
        public int BeginYear { get;set;}
        /// <summary>
        /// 收入增长率
        /// </summary>
        public double IncomeGrowth { get;set;}
        /// <summary>
        /// 收入停止年份
        /// </summary>
        public int IncomeStopYear{get;set;}
        public RegularIncomeCommand(CashItem item) : base(item) { }
        public override List<CommandResult> GetResult()
        {
            // This uses the same half-open range as the outcome command, so IncomeStopYear itself
            // is excluded, and a stop year before BeginYear throws from the List constructor.
            _commandResults = new List<CommandResult>(IncomeStopYear - BeginYear);
            for (int i = BeginYear; i < IncomeStopYear; i++)
            {
                CommandResult result = new CommandResult();
                result.Year = i;
                // Income is stored as a positive cash flow. For example, Income 5000 with
                // IncomeGrowth 0.04 in the second year gives 5200.
                result.Cash = Income * Math.Pow(1 + IncomeGrowth, (i - BeginYear));
                result.commandItem = _commandItem;
                _commandResults.Add(result);
            }
            return _commandResults;
        }
    }

    /// <summary>
    /// 资产出售指令。该指令将资产出售后的现金流反映至现金流指令结果中，不包含任何中介费或者是磨损，简单认为现金流流入即为当前该项资产的市场价格
    /// </summary>
    public class SellAssetCommand : CashFlowCommand
    {
        public double Income { get; set; }
        public double SellAsset { get; set; }
        public int BeginYear { get; set; }
        public SellAssetCommand(CashItem item)
            : base(item) { }

        public override List<CommandResult> GetResult()
        {
            // A sale produces exactly one entry, placed in BeginYear.
            _commandResults = new List<CommandResult>(1);
            CommandResult result = new CommandResult();
            result.Year = BeginYear;
            result.Cash = Income;
            // FixedAsset is stored as negative, so GetAccFixedAssetChange drops by SellAsset from
            // BeginYear onward. Cash takes Income, which is set separately from SellAsset.
            result.FixedAsset = SellAsset * -1;
            result.commandItem = _commandItem;
            _commandResults.Add(result);
            return _commandResults;
        }

    }
}
