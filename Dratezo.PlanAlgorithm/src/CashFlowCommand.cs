/*
 * Base class for commands that turn one CashItem into per-year CommandResult entries. Each
 * subclass fills _commandResults inside GetResult, and the year queries call GetResult only while
 * that list is still null. After that they filter the cached list, so a command changed after its
 * first query keeps returning its old results until GetResult is called again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 计算补偿类现金流命令抽象
    /// </summary>
    public abstract class CashFlowCommand
    {
        protected CashItem _commandItem;
        public string CommandName { get; set; }
        public CashFlowCommand(CashItem item)
        {
            _commandItem = item;
        }
        protected List<CommandResult> _commandResults;
        public abstract List<CommandResult> GetResult();
        /// <summary>
        /// 得到命令所包含的自某年以来的累计值
        /// </summary>
        /// <param name="Year">某年份</param>
        /// <returns>现金流的累计值</returns>
        public virtual double GetAccumulateCashFlow(int Year)
        {
            if (_commandResults == null)
            {
                GetResult();
            }
            
            // Cumulative total of every entry up to and including Year. For example, entries of
            // -100 in 2020 and -110 in 2021 give -210 for 2021 and 0 for 2019.
            return (from c in _commandResults where c.Year <= Year select c.Cash).Sum();
        }

        public virtual double GetCashFlow(int Year)
        {
            if (_commandResults == null)
            {
                GetResult();
            }
            var cash = from c in _commandResults where c.Year == Year select c.Cash;
            // A year with no entry yields 0. If several entries share a year, only the first one
            // is returned.
            if (cash.Count() == 0)
            {
                return 0;
            }
            return cash.First();
        }

        public virtual double GetAccFixedAssetChange(int Year)
        {
            if (_commandResults == null)
            {
                GetResult();
            }
            // Adds up FixedAsset for every entry up to and including Year, the same way the cash
            // total is accumulated.
            return (from c in _commandResults where c.Year <= Year select c.FixedAsset).Sum();
        }

        /// <summary>
        /// The base command carries no debt, so it returns null; subclasses may override this.
        /// </summary>
        public virtual DebtItem GetDebt(int Year)
        {
            return null;
        }
    }
}
