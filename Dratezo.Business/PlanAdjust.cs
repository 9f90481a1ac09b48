using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;
using Dratezo.Entity;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using Microsoft.VisualBasic;

namespace Dratezo.Business
{
  /// <summary>
  /// 规划统筹: what-if adjustments of the client's current plans (delay retirement or consumption,
  /// sell assets, borrow, budget, riskier investment). They change copies of the plans and add
  /// cash-flow commands; "before" lists come from the plans as saved, "after" lists from the copies.
  /// </summary>
  public class PlanAdjust
  {
    /// <summary>
    /// 最保守的债务: total debts stay within this share of total assets.
    /// </summary>
    private const double MaxDebtRatio = 0.5;
    /// <summary>
    /// Share of all assets that one AddRiskInvest step moves from cash and bonds to stock.
    /// </summary>
    private const double RiskStep = 0.1;

    private readonly List<Plan> _plans;
    private List<Plan> _adjusted;
    private Dictionary<FamilyMember, int> _retireAges;
    private XElement _sellPlan;
    private LoanCommand _loan;
    private double? _savingRate;
    private double[] _allocation;
    private PlanCalc _before, _after;

    public PlanAdjust()
    {
      _plans = PlanDAL.GetClientPlans(Client.ClientId, null);
      UndoAdjust();
    }

    private static Client Client
    {
      get { return ClientData.Get().ClientInfo; }
    }

    public void UndoAdjust()
    {
      _adjusted = _plans.Select(p => new BusinessPlan(p).ToPlan()).ToList();
      _retireAges = new Dictionary<FamilyMember, int>();
      _sellPlan = null;
      _loan = null;
      _savingRate = null;
      _allocation = null;
      _after = null;
    }

    #region 统筹前后
    private PlanCalc Calc(bool beforeAdjust)
    {
      if (beforeAdjust)
        return _before ?? (_before = new PlanCalc(_plans));
      if (_after == null)
      {
        var commands = new List<CashFlowCommand>();
        if (_sellPlan != null)
          commands.Add(GetSellCommand(_sellPlan));
        if (_loan != null)
          commands.Add(_loan);
        if (_savingRate.HasValue)
          commands.Add(GetSavingCommand(_savingRate.Value));
        _after = new PlanCalc(_adjusted, commands, _retireAges, _allocation);
      }
      return _after;
    }

    public List<double> GetNAVList(bool beforeAdjust) { return Calc(beforeAdjust).GetNAVList(); }
    public List<double> GetTNAList(bool beforeAdjust) { return Calc(beforeAdjust).GetTNAList(); }
    public List<double> GetIncomeList(bool beforeAdjust) { return Calc(beforeAdjust).GetIncomeList(); }
    public List<double> GetOutcomeList(bool beforeAdjust) { return Calc(beforeAdjust).GetOutcomeList(); }
    public Dictionary<int, List<DebtItem>> GetAllDebt(bool beforeAdjust) { return Calc(beforeAdjust).GetAllDebt(); }
    #endregion

    #region 推迟退休
    private Plan RetirePlan(FamilyMember member)
    {
      return _adjusted.FirstOrDefault(p => p.PlanTypeId == (int)PlanType.Retire && p.FamilyMember == (byte)member && p.UIData.XPathSelectElement("//RetireYear") != null);
    }

    private static int BirthYear(FamilyMember member)
    {
      return member == FamilyMember.Sponse ? Client.SponseBirth.Value.Year : Client.ClientBirth.Year;
    }

    /// <summary>
    /// The retirement age of the retirement plan, else of the client's data.
    /// </summary>
    public int GetRetireAge(FamilyMember member)
    {
      if (_retireAges.ContainsKey(member))
        return _retireAges[member];
      Plan plan = RetirePlan(member);
      if (plan != null)
        return (int)plan.UIData.XPathSelectElement("//RetireYear") - BirthYear(member);
      return member == FamilyMember.Sponse ? Client.SponseRetireAge ?? 0 : Client.ClientRetireAge;
    }

    public void SetRetireAge(FamilyMember member, int retireAge)
    {
      _retireAges[member] = retireAge;
      Plan plan = RetirePlan(member);
      if (plan != null)
        plan.UIData.XPathSelectElement("//RetireYear").Value = (BirthYear(member) + retireAge).ToString();
      _after = null;
    }
    #endregion

    #region 推迟消费
    /// <summary>
    /// The house and car plans, whose BeginYear can be delayed; BeginYear_old keeps the year first
    /// planned.
    /// </summary>
    public List<BusinessPlan> GetCanAdjustConsumerPlans()
    {
      _after = null;
      var plans = new List<BusinessPlan>();
      foreach (Plan plan in _adjusted.Where(p => p.PlanTypeId == (int)PlanType.House || p.PlanTypeId == (int)PlanType.Car))
      {
        XElement begin = plan.UIData.XPathSelectElement("//BeginYear");
        if (begin == null)
          continue;
        if (plan.UIData.XPathSelectElement("//BeginYear_old") == null)
          begin.AddAfterSelf(new XElement("BeginYear_old", begin.Value));
        // The business plan shares the copy's XML, so its SetItemValue changes the copy.
        plans.Add(new BusinessPlan(plan));
      }
      return plans;
    }
    #endregion

    #region 资产变现
    public XElement GetSellAssetPlan()
    {
      return _sellPlan;
    }

    public void SellAsset(XElement sellPlan)
    {
      _sellPlan = sellPlan;
      _after = null;
    }

    /// <summary>
    /// The sale brings SellAssetAmount in SellYear, less the house loans chosen for repayment, and
    /// takes the sold assets' value out of the fixed assets.
    /// </summary>
    private SellAssetCommand GetSellCommand(XElement plan)
    {
      Liability liability = ClientData.Get().ClientLiability;
      double repay = 0;
      foreach (XElement loan in plan.Elements("DeleteLoan"))
      {
        var column = typeof(Liability).GetProperty(loan.Value);
        if (column != null && column.PropertyType == typeof(decimal))
          repay += (double)(decimal)column.GetValue(liability, null);
      }
      return new SellAssetCommand(CashItem.Fixed_purchase)
      {
        Income = Value(plan, "SellAssetAmount") - repay,
        SellAsset = plan.Element("Sell").Elements().Sum(e => Value(e)),
        BeginYear = (int)Value(plan, "SellYear")
      };
    }

    private static double Value(XElement parent, string name)
    {
      return Value(parent.Element(name));
    }

    private static double Value(XElement e)
    {
      double d;
      return e != null && double.TryParse(e.Value, out d) ? d : 0;
    }
    #endregion

    #region 减负计划
    /// <summary>
    /// The most the client's debts may total: MaxDebtRatio of the total assets.
    /// </summary>
    public double GetCanLoanAmount()
    {
      return AssetLiability.GetTotalAsset() * MaxDebtRatio;
    }

    /// <summary>
    /// A consumer loan taken this year and paid back in equal yearly instalments.
    /// </summary>
    public void Loan(double amount, int years, double rate)
    {
      _loan = new LoanCommand(CashItem.Debt_ConsumeLoan) { Amount = amount, Years = years, Rate = rate, BeginYear = DateTime.Today.Year };
      _after = null;
    }

    /// <summary>
    /// Loan in BeginYear, then Years yearly payments from the next year; the debt is the principal
    /// still owed at the end of each year.
    /// </summary>
    private class LoanCommand : CashFlowCommand
    {
      public double Amount { get; set; }
      public int Years { get; set; }
      public double Rate { get; set; }
      public int BeginYear { get; set; }

      public LoanCommand(CashItem item) : base(item) { }

      public override List<CommandResult> GetResult()
      {
        _commandResults = new List<CommandResult> { new CommandResult { Year = BeginYear, Cash = Amount, commandItem = _commandItem } };
        double pay = Rate == 0 ? Amount / Years : -Financial.Pmt(Rate, Years, Amount);
        for (int i = 1; i <= Years; i++)
          _commandResults.Add(new CommandResult { Year = BeginYear + i, Cash = -pay, commandItem = _commandItem });
        return _commandResults;
      }

      public override DebtItem GetDebt(int Year)
      {
        int paid = Year - BeginYear;
        if (paid < 0 || paid >= Years)
          return null;
        double owed = Rate == 0 ? Amount * (Years - paid) / Years : -Financial.PV(Rate, Years - paid, -Financial.Pmt(Rate, Years, Amount));
        return new DebtItem { item = _commandItem, Amount = owed };
      }
    }
    #endregion

    #region 预算管理
    /// <summary>
    /// 量入为出: the share of this year's income left after this year's outcome (a fraction).
    /// </summary>
    public double GetInOutSavingRate()
    {
      double income = IncomeOutcome.GetTotalIncome();
      return income == 0 ? 0 : (income - IncomeOutcome.GetTotalOutcome()) / income;
    }

    /// <summary>
    /// The saving rate in percent: the one set here, else the client's.
    /// </summary>
    public double GetCurrentSavingRate()
    {
      return _savingRate ?? Client.SavingRate;
    }

    public void SetSavingRate(double savingRate)
    {
      _savingRate = savingRate;
      _after = null;
    }

    /// <summary>
    /// Saving savingRate percent of the income changes the yearly outcome until the client retires
    /// by the difference to the outcome now.
    /// </summary>
    private CashFlowCommand GetSavingCommand(double savingRate)
    {
      double income = IncomeOutcome.GetTotalIncome();
      return new RegularIncomeCommand(CashItem.Fixed_Balance)
      {
        Income = IncomeOutcome.GetTotalOutcome() - income * (1 - savingRate / 100),
        BeginYear = DateTime.Today.Year,
        IncomeStopYear = Math.Max(DateTime.Today.Year, Client.ClientBirth.Year + GetRetireAge(FamilyMember.Client))
      };
    }
    #endregion

    #region 风险投资
    public void SetAssetAllocation(double stock, double bond, double cash, double other)
    {
      _allocation = new[] { stock, bond, cash, other };
      _after = null;
    }

    /// <summary>
    /// One step towards risk: RiskStep of the assets moves to stock, from cash first, then bonds.
    /// </summary>
    public void AddRiskInvest(ref double stock, ref double bond, ref double cash, ref double other)
    {
      double fromCash = Math.Min(RiskStep, cash);
      double fromBond = Math.Min(RiskStep - fromCash, bond);
      cash -= fromCash;
      bond -= fromBond;
      stock += fromCash + fromBond;
    }
    #endregion

    /// <summary>
    /// Saves the adjusted plans as a new project; plans the adjustments left unchanged stay linked.
    /// </summary>
    public void SaveProject(string name)
    {
      var changed = _adjusted.Where((p, i) => !XNode.DeepEquals(p.UIData, _plans[i].UIData)).ToList();
      PlanDAL.SaveClientPlans(Client.ClientId, name, changed);
    }
  }
}
