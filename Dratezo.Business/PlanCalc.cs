using System;
using System.Collections.Generic;
using System.Linq;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.Business
{
    /// <summary>
    /// The current client's cash flow (006 CashFlow) with a given set of plans, apart from the plan
    /// groups that ClientData holds: for projects, adjustments and simulations. Lists run from the
    /// projection's first year (this year), one entry a year.
    /// </summary>
    internal class PlanCalc
    {
        private readonly List<CashFlowCommand> _commands;
        private readonly CashFlowParam _param;
        private readonly CashFlow _flow;
        private readonly int _birthYear;

        internal PlanCalc(List<Plan> plans) : this(plans, new List<CashFlowCommand>(), null) { }

        /// <summary>
        /// extra commands join the plans' ones; retireAges replace the client's and spouse's
        /// retirement ages that plans without a retirement year go by.
        /// </summary>
        internal PlanCalc(List<Plan> plans, List<CashFlowCommand> extra, Dictionary<FamilyMember, int> retireAges)
        {
            Client client = ClientData.Get().ClientInfo;
            _birthYear = client.ClientBirth.Year;
            byte clientRetire = client.ClientRetireAge;
            byte? sponseRetire = client.SponseRetireAge;
            try
            {
                if (retireAges != null && retireAges.ContainsKey(FamilyMember.Client))
                    client.ClientRetireAge = (byte)retireAges[FamilyMember.Client];
                if (retireAges != null && retireAges.ContainsKey(FamilyMember.Sponse))
                    client.SponseRetireAge = (byte)retireAges[FamilyMember.Sponse];
                _commands = ClientData.GetCommands(plans, out _param);
            }
            finally
            {
                client.ClientRetireAge = clientRetire;
                client.SponseRetireAge = sponseRetire;
            }
            _commands.AddRange(extra);
            _flow = new CashFlow { Commands = _commands, param = _param };
        }

        private IEnumerable<int> Years
        {
            get { return Enumerable.Range(_param.StartYear, _param.LiveYear - _param.StartYear + 1); }
        }

        internal List<double> GetCashList() { return _flow.GetLiquitity(_param.StartYear, _param.LiveYear, true); }
        internal List<double> GetNAVList() { return _flow.GetNetAsset(_param.StartYear, _param.LiveYear, true); }
        internal List<double> GetTNAList() { return _flow.GetTotalAsset(_param.StartYear, _param.LiveYear, true); }

        /// <summary>
        /// Each year's inflows of the commands, the investment return aside.
        /// </summary>
        internal List<double> GetIncomeList()
        {
            return Years.Select(y => _commands.Sum(c => Math.Max(c.GetCashFlow(y), 0))).ToList();
        }

        /// <summary>
        /// Each year's outflows of the commands, as negative numbers.
        /// </summary>
        internal List<double> GetOutcomeList()
        {
            return Years.Select(y => _commands.Sum(c => Math.Min(c.GetCashFlow(y), 0))).ToList();
        }

        internal List<DebtItem> GetDebts(int age)
        {
            return _flow.GetDebts(_birthYear + age);
        }

        /// <summary>
        /// The debts of every year, keyed by the client's age.
        /// </summary>
        internal Dictionary<int, List<DebtItem>> GetAllDebt()
        {
            return Years.ToDictionary(y => y - _birthYear, y => _flow.GetDebts(y));
        }

        /// <summary>
        /// One path of the liquidity with yearly returns drawn around the expected return with the
        /// portfolio's standard deviation.
        /// </summary>
        internal List<double> GetRandomCashList()
        {
            CashFlowParam param = new CashFlowParam
            {
                Liquidity = _param.Liquidity, TNA = _param.TNA, ReturnRate = _param.ReturnRate,
                StdDev = _param.StdDev ?? InvestGroup.GetStdDev(), StartYear = _param.StartYear, LiveYear = _param.LiveYear
            };
            double liquidity = param.Liquidity;
            return new CashFlow { Commands = _commands, param = param }.GetInvestCash(param.StartYear, param.LiveYear)
                .Select(cash => liquidity += cash).ToList();
        }
    }
}
