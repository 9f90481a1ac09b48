/*
 * Projects a plan's yearly liquidity, total assets, debts and net assets by summing the per-year
 * figures of the CashFlowCommand list against the CashFlowParam settings. The single-year methods
 * do the work, and each range method calls them once per year from StartYear to LiveYear
 * inclusive. When investment is included, the yearly non-invest cash changes feed an InvestCommand
 * that is built lazily and cached in _investCommand. Reassigning Commands drops that cache so it
 * is rebuilt. param must be set before the liquidity, asset or invest methods run.
 */
using System.Collections.Generic;
using System.Linq;
using Dratezo.Tools.DataDictionary;


namespace Dratezo.PlanAlgorithm
{
    public class CashFlow
    {
        /// <summary>
        /// Starts empty, so every sum over commands is zero until Commands is assigned.
        /// </summary>
        private List<CashFlowCommand> _commands = new List<CashFlowCommand>();

        public List<CashFlowCommand> Commands
        {
            // Clearing _investCommand keeps the cached investment in step with the commands;
            // without it a later call would reuse an investment built from the old list.
            set { _commands = value; _investCommand = null; }
        }

        public CashFlowParam param { get; set; }

        /// <summary>
        /// Sums each command's accumulated flow up to Year, optionally adds the investment's
        /// accumulated flow, then adds the starting param.Liquidity; e.g. commands 100 and -30,
        /// invest 20, Liquidity 500 give 590.
        /// </summary>
        public double GetLiquitity(int Year, bool IncludeInvest)
        {
            double _liquity = 0;
            foreach (var item in _commands)
            {
                _liquity += item.GetAccumulateCashFlow(Year);
            }
            if (IncludeInvest)
            {
                // Rebuilt when nothing is cached, and on every call while StdDev is set, so such
                // calls never reuse the cached InvestCommand.
                if (_investCommand == null || param.StdDev != null)
                {
                    var changelist = GetNonInvestCash(param.StartYear, param.LiveYear);
                    CalcInvest(changelist);
                }
                var invest = _investCommand.GetAccumulateCashFlow(Year);
                _liquity += invest;
            }
            return _liquity+param.Liquidity;
        }


        /// <summary>
        /// One entry per year, index 0 being StartYear; e.g. 2020 to 2022 gives three sums of
        /// single-year GetCashFlow, and LiveYear below StartYear gives an empty list.
        /// </summary>
        public List<double> GetNonInvestCash(int StartYear, int LiveYear)
        {
            var liquitityList = new List<double>();
            for (int ix = 0; ix < LiveYear - StartYear + 1; ix++)
            {
                var res = 0.0;
                foreach (var item in _commands)
                {
                    res += item.GetCashFlow(ix + StartYear);
                }
                liquitityList.Add(res);
            }
            return liquitityList;
        }

        public List<double> GetInvestCash(int StartYear, int LiveYear)
        {
            var res = new List<double>();
            // changelist is indexed from param.StartYear, so the requested range must fit within
            // param's range or changelist[ix] throws.
            var changelist = GetNonInvestCash(param.StartYear, param.LiveYear);
            if (_investCommand == null || param.StdDev != null)
            {
                CalcInvest(changelist);
            }
            for (int ix = 0; ix < LiveYear - StartYear + 1; ix++)
            {
                var item = changelist[ix] + _investCommand.GetCashFlow(ix + StartYear);
                res.Add(item);
            }
            return res;
        }


        /// <summary>
        /// Copies the yearly changes plus param's liquidity, years, return rate and StdDev into a
        /// new InvestCommand, replacing any cached one.
        /// </summary>
        private void CalcInvest(List<double> changelist)
        {
            var ins = new InvestCommand(CashItem.比例投资)
            {
                increLiquitity = changelist.ToArray(),
                Liquitity = param.Liquidity,
                BeginYear = param.StartYear,
                LiveYear = param.LiveYear,
                ReturnRate = param.ReturnRate,
                StdDev = param.StdDev
            };
            _investCommand = ins;
        }

        /// <summary>
        /// TNA minus starting liquidity plus fixed-asset changes plus current liquidity; Liquidity
        /// is subtracted because GetLiquitity adds it back. E.g. TNA 1000, Liquidity 300, fixed 50,
        /// liquidity 400 give 1150.
        /// </summary>
        public double GetTotalAsset(int Year, bool IncludeInvest)
        {
            double _fixedAsset = 0;
            foreach (var item in _commands)
            {
                _fixedAsset += item.GetAccFixedAssetChange(Year);
            }
            var liquitty = GetLiquitity(Year, IncludeInvest);

            return param.TNA - param.Liquidity + _fixedAsset + liquitty;
        }

        public List<DebtItem> GetDebts(int Year)
        {
            var debts = new List<DebtItem>();
            foreach (var item in _commands)
            {
                var debt = item.GetDebt(Year);
                // Commands with no debt for Year add no entry, so the list may be empty.
                if (debt != null)
                {
                    debts.Add(debt);
                }

            }
            return debts;
        }

        /// <summary>
        /// Shared by the liquidity, invest-cash and invest-return methods; null until one of them
        /// builds it or after Commands is reassigned.
        /// </summary>
        private InvestCommand _investCommand;
        public List<double> GetInvestReturn(int StartYear, int LiveYear)
        {
            var returnlist = new List<double>();
            // Returns an empty list rather than building the investment, so a liquidity call with
            // investment or GetInvestCash must come first.
            if (_investCommand == null)
            {
                return returnlist;
            }
            for (int ix = StartYear; ix <= LiveYear; ix++)
            {
                var item = _investCommand.GetCashFlow(ix);
                returnlist.Add(item);
            }
            return returnlist;
        }

        public double GetInvestReturn(int Year)
        {
            return _investCommand.GetCashFlow(Year);
        }
        public double GetNetAsset(int Year, bool IncludeInvest)
        {
            return GetTotalAsset(Year, IncludeInvest) - GetDebts(Year).Sum(item => item.Amount);
        }
        public List<double> GetDebts(int StartYear, int LiveYear)
        {
            var liability = new List<double>();
            for (int ix = StartYear; ix <= LiveYear; ix++)
            {
                var debts = GetDebts(ix);
                var cost = debts.Sum(di => di.Amount);
                liability.Add(cost);
            }
            return liability;

        }
        public List<double> GetLiquitity(int StartYear, int LiveYear, bool IncludeInvest)
        {
            var liquities = new List<double>();
            for (int ix = StartYear; ix <= LiveYear; ix++)
            {
                var liquity = GetLiquitity(ix, IncludeInvest);
                liquities.Add(liquity);
            }
            return liquities;

        }

        public List<double> GetTotalAsset(int StartYear, int LiveYear, bool IncludeInvest)
        {
            var assets = new List<double>();
            for (int ix = StartYear; ix <= LiveYear; ix++)
            {
                var result = GetTotalAsset(ix, IncludeInvest);
                assets.Add(result);
            }
            return assets;
        }


        public List<double> GetNetAsset(int StartYear, int LiveYear, bool IncludeInvest)
        {
            var assets = new List<double>();
            for (int ix = StartYear; ix <= LiveYear; ix++)
            {
                var result = GetNetAsset(ix, IncludeInvest);
                assets.Add(result);
            }
            return assets;
        }



    }
}
