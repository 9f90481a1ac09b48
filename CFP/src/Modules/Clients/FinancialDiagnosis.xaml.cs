/*
 * Shows a client's financial diagnosis: ratio indicators, six pie charts, plan-group icons, short
 * rating labels and seven editable diagnosis texts. Load and ReFinacial each declare their results
 * as locals and hand two closures to ThreadOP.Run: a work step that reads the evaluation layer
 * into the locals, and a completion step that writes those locals into the controls. The
 * completion steps call the six Refresh…Pie helpers, and all but the income/outcome pie read
 * ClientData directly at call time. Saving reads the seven diagnosis TextBoxes, wraps them in an
 * XML element and passes it to AssetEvaluation.SetComment in a background step. That step has no
 * completion, so a save changes nothing on screen.
 */
using System;
using System.Windows;
using System.Windows.Input;
using CFP.Infrastructure;
using CFP.Utils;
using CFP.Controls;
using Dratezo.Business;
using Visifire.Charts;
using System.Xml.Linq;
using System.Windows.Controls;
using Dratezo.FOF.Log;
using CFP.Commands;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// FinancialDiagnosis.xaml 的交互逻辑
    /// </summary>
    public partial class FinancialDiagnosis : ClientView
    {
        /// <summary>
        /// Returns the fixed ViewNames.FinancialDiagnosis value. It is the identifier this view
        /// reports through the ClientView override, and no instance state affects it.
        /// </summary>
        public override ViewNames ViewName
        {
            get { return ViewNames.FinancialDiagnosis; }
        }

        /// <summary>
        /// Always false, so this view never reports unsaved edits. Comment edits are stored only
        /// through the save command.
        /// </summary>
        public override bool IsModified
        {
            get { return false; }
        }

        /// <summary>
        /// InitializeComponent has to run before BindCommand. BindCommand writes to
        /// toolbar.BTN_ExportPDF, and that XAML-named field is only assigned by
        /// InitializeComponent, so swapping the two calls would fail with a null reference.
        /// </summary>
        public FinancialDiagnosis()
        {
            InitializeComponent();
            // Each call adds three new CommandBinding objects to this view's CommandBindings
            // collection. The constructor is the only place shown that calls it, so the bindings
            // are registered once per instance.
            BindCommand();
            // Each indicator gets its rating scale by position. Indicator2 shows the
            // asset-liability ratio and Indicator9 the insurance ratio, as assigned in Load.
            // Indicator9 uses Eval2 even though it sits last.
            Indicator2.BarType = EvalBarType.Eval1;
            // Indicator3 through Indicator8 take Eval4 through Eval9 in order, one step ahead of
            // their own number. Load and ReFinacial feed them the liability-income, save,
            // invest-nav, circulate, freedom and sense ratios, in that order, so a reordering here
            // must be matched there.
            Indicator3.BarType = EvalBarType.Eval4;
            Indicator4.BarType = EvalBarType.Eval5;
            Indicator5.BarType = EvalBarType.Eval6;
            Indicator6.BarType = EvalBarType.Eval7;
            Indicator7.BarType = EvalBarType.Eval8;
            Indicator8.BarType = EvalBarType.Eval9;
            Indicator9.BarType = EvalBarType.Eval2;
        }

        /// <summary>
        /// Registers the three commands this view answers to: save comments, re-run the diagnosis
        /// and export the report. It also relabels the shared toolbar's export button for this
        /// view.
        /// </summary>
        protected override void BindCommand()
        {
            // No CanExecute handler is attached to any of the three bindings. WPF treats a binding
            // that has an Executed handler but no CanExecute handler as always able to run, so
            // these commands stay enabled whenever they route to this view.
            CommandBinding SaveData = new CommandBinding(ClientCommands.SaveClientCommand);
            SaveData.Executed += SaveCommentHandle;
            this.CommandBindings.Add(SaveData);

            // The re-run command comes from PlanCommands while save and export come from
            // ClientCommands. Its handler only forwards to ReFinacial and does not look at the
            // sender or the arguments.
            CommandBinding ReFinacial = new CommandBinding(PlanCommands.ReFinancialDiagnosis);
            ReFinacial.Executed += ReFinancialDiagnosisHandle;
            this.CommandBindings.Add(ReFinacial);

            CommandBinding ExportPDF = new CommandBinding(ClientCommands.ExportReport);
            // The lambda discards the sender and arguments and calls the virtual ExportToPDF. A
            // subclass override of ExportToPDF would therefore be the one run by this command.
            ExportPDF.Executed += (s, e) => this.ExportToPDF();
            this.CommandBindings.Add(ExportPDF);

            // The toolbar button text is set in code, so it changes only for this view.
            toolbar.BTN_ExportPDF.Content = "生成财务诊断报告";
        }

        /// <summary>
        /// Overrides the base export member and is reached from the ExportReport binding in
        /// BindCommand. It reads nothing from this view's controls or locals before delegating.
        /// </summary>
        public override void ExportToPDF()
        {
            // Building the report is left to Common.BulidDiagnosisReport. This view supplies no
            // data to it.
            Common.BulidDiagnosisReport();
        }

        /// <summary>
        /// Handles the shared client save command. Only the seven diagnosis TextBoxes are
        /// persisted: the indicators, rating labels and pie charts are computed values and are not
        /// stored by this path. The TextBoxes are the same ones Load and ReFinacial fill, so the
        /// stored text is either the generated text or the user's edits.
        /// </summary>
        private void SaveCommentHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // 获取新值
            string AssetLiabilityComment = tx_AssetLiabilityComment.Text;
            string AssetAllocationComment = tx_AssetAllocationComment.Text;
            string InvestAssetComment = tx_InvestAssetComment.Text;
            string NonInvestAssetComment = tx_NonInvestAssetComment.Text;
            string IncomeOutcomeComment = tx_IncomeOutcomeComment.Text;
            string IncomeAllocationComment = tx_IncomeAllocationComment.Text;
            string OutcomeAllocationComment = tx_OutcomeAllocationComment.Text;

            // The comment texts are read from the TextBoxes above, before this action is built, so
            // the action only works on captured strings and never reads controls itself.
            Action action = () =>
            {
                // Any exception from building the XML or from the store call is caught here. It is
                // passed to ShowDebugException and logged, and the save is abandoned with no
                // further retry or message from this method.
                try
                {
                    // The element names here are the keys that AssetEvaluation.SetComment
                    // receives. Renaming an element changes what gets stored.
                    XElement AssetEvaluatoinRoot = new XElement("AssetEvaluation",
                        new XElement("AssetLiabilityComment", AssetLiabilityComment),
                        new XElement("AssetAllocationComment", AssetAllocationComment),
                        new XElement("InvestAssetComment", InvestAssetComment),
                        new XElement("NonInvestAssetComment", NonInvestAssetComment),
                        new XElement("IncomeOutcomeComment", IncomeOutcomeComment),
                        new XElement("IncomeAllocationComment", IncomeAllocationComment),
                        new XElement("OutcomeAllocationComment", OutcomeAllocationComment)
                        );

                    if (AssetEvaluatoinRoot != null)
                    {
                        // SetComment receives the whole element with all seven children at once,
                        // so every comment goes in one call. A cleared TextBox still produces its
                        // child element, just with empty content, rather than leaving that element
                        // out.
                        AssetEvaluation.SetComment(AssetEvaluatoinRoot);
                    }
                }
                catch (Exception ex)
                {
                    ex.ShowDebugException();
                    Logger.GetLogger().Error(ex);
                }
            };
            // No completion step is passed, so nothing in the view changes after a save. Failures
            // are only logged.
            ThreadOP.Run(action, null);
        }

        private void ReFinancialDiagnosisHandle(object sender, ExecutedRoutedEventArgs e)
        {
            // Delegates to ReFinacial, which reloads the ratios and regenerates the diagnosis
            // text.
            ReFinacial();
        }

        /// <summary>
        /// Populates the whole view from the current client. Every result lives in a local captured
        /// by both lambdas below, so the work step and the completion step share data only through
        /// these variables and nothing is kept on the instance between calls.
        /// </summary>
        public override void Load()
        {
            // NaN marks a value that has not been computed. The completion step and
            // RefreshOutcomeIncomePie test for it with double.IsNaN, which is required because NaN
            // never compares equal to itself, not even to double.NaN.
            double assetLiabilityRatio = double.NaN;
            double paymentRatio = double.NaN;
            double liabilityIncomeRatio = double.NaN;
            double saveRatio = double.NaN;
            double investNavRatio = double.NaN;
            double circulateRatio = double.NaN;
            double freedomRatio = double.NaN;
            double senseRatio = double.NaN;
            double totalAsset = double.NaN;
            double totalLiability = double.NaN;
            double totalIncome = double.NaN;
            double totalOutcome = double.NaN;
            double insuranceRatio = double.NaN;
            // Zero means no plan groups. If no HasGroup check below succeeds, the flag stays 0 and
            // all six plan icons are shown in endOp.
            int planGroupFlag = 0;

            string sPaymentRatioComment = string.Empty;
            string sAssetLiabilityRatioComment = string.Empty;
            string sLiabilityIncomeRatioComment = string.Empty;
            string sSaveRatioComment = string.Empty;
            string sInvestNavRatioComment = string.Empty;
            string sCirculateRatioComment = string.Empty;
            string sFreedomRatioComment = string.Empty;
            string sSenseRatioComment = string.Empty;
            string sAssetLiabilityComment = string.Empty;
            string sAssetAllocationComment = string.Empty;
            string sInvestAssetComment = string.Empty;
            string sNonInvestAssetComment = string.Empty;
            string sIncomeOutcomeComment = string.Empty;
            string sIncomeAllocationComment = string.Empty;
            string sOutcomeAllocationComment = string.Empty;
            string sInsuranceRatioComment = string.Empty;

            string sIncomeSourceComment = string.Empty;


            // Runs through ThreadOP.Run as the work step. It fills the locals only; it does not
            // touch controls, because endOp is the step that writes them into the view. All
            // captured locals start as NaN or empty, so anything not reached keeps that default.
            Action action = () =>
            {
                // Only the ratio and total-asset/liability reads are guarded. A throw here is
                // logged and skipped, and the affected values stay NaN. The plan-group,
                // income/outcome and comment calls below are outside the try.
                try
                {

                    // 各种比率值
                    paymentRatio = AssetEvaluation.GetPaymentRatio();
                    // These reads run in sequence inside one try block, so a throw from any of
                    // them leaves that value and every later value in the block at NaN, while
                    // earlier ones keep what they received. For example, if GetSaveRatio throws,
                    // the payment, asset-liability and liability-income ratios are set, while the
                    // save ratio through the insurance ratio stay NaN.
                    assetLiabilityRatio = AssetEvaluation.GetAssetLiabilityRatio();
                    liabilityIncomeRatio = AssetEvaluation.GetLiabilityIncomeRatio();
                    saveRatio = AssetEvaluation.GetSaveRatio();
                    investNavRatio = AssetEvaluation.GetInvestNavRatio();
                    circulateRatio = AssetEvaluation.GetCirculateRatio();
                    freedomRatio = AssetEvaluation.GetFreedomRatio();
                    senseRatio = AssetEvaluation.GetSenseRatio();

                    // The totals come from AssetLiability rather than AssetEvaluation. endOp uses
                    // them only for AssetLiabilityPie, where the net asset is derived from them.
                    totalAsset = AssetLiability.GetTotalAsset();
                    totalLiability = AssetLiability.GetTotalLiability();

                    // The insurance ratio is read last in the guarded block, so any earlier
                    // failure leaves it NaN. The clamp below then does not apply, because NaN
                    // equals neither MaxValue nor MinValue.
                    insuranceRatio = AssetEvaluation.GetInsuranceRatio();
                    // The evaluation layer can return double.MaxValue or double.MinValue for the
                    // insurance ratio; either is shown as 0 so the indicator gets a plottable
                    // value. This clamp runs only here, in Load.
                    if (insuranceRatio == double.MaxValue || insuranceRatio == double.MinValue)
                    {
                        insuranceRatio = 0;
                    }
                }
                catch (Exception ex)
                {
                    ex.ShowDebugException();
                    Logger.GetLogger().Error(ex);
                }

                // 当前规划
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.教育金类))
                {
                    // Each plan group the client has sets one bit: Education 0x01, Retire 0x02,
                    // Insurance 0x04, Fund 0x08, CompanyInsurance 0x10, LoanPayment 0x20. For
                    // example, Education plus Insurance gives 0x05. These bit positions must match
                    // the image checks in endOp and whatever PlanGroupChart reads from
                    // PlanGroupFlag.
                    planGroupFlag |= 0x00000001;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.退休类))
                {
                    planGroupFlag |= 0x00000002;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.保险类))
                {
                    planGroupFlag |= 0x00000004;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.投资类))
                {
                    planGroupFlag |= 0x00000008;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.税务类))
                {
                    planGroupFlag |= 0x00000010;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.债务类))
                {
                    // Debt is the highest bit used, so the flag ranges from 0 to 0x3F. With all
                    // six groups present the flag is 0x3F, that is 63, and every plan icon is
                    // hidden.
                    planGroupFlag |= 0x00000020;
                }
                // 收入收出
                totalIncome = IncomeOutcome.GetTotalIncome();
                // These totals are not read again in endOp. They are passed as arguments to
                // RefreshOutcomeIncomePie, unlike the other pies, which read ClientData
                // themselves.
                totalOutcome = IncomeOutcome.GetTotalOutcome();

                // 评价说明
                sPaymentRatioComment = AssetEvaluation.GetPaymentRatioComment();
                sAssetLiabilityRatioComment = AssetEvaluation.GetAssetLiabilityRatioComment();
                sLiabilityIncomeRatioComment = AssetEvaluation.GetLiabilityIncomeRatioComment();
                sSaveRatioComment = AssetEvaluation.GetSaveRatioComment();
                sInvestNavRatioComment = AssetEvaluation.GetInvestNavRatioComment();
                sCirculateRatioComment = AssetEvaluation.GetCirculateRatioComment();
                sFreedomRatioComment = AssetEvaluation.GetFreedomRatioComment();
                sSenseRatioComment = AssetEvaluation.GetSenseRatioComment();
                sInsuranceRatioComment = AssetEvaluation.GetInsuranceRatioComment();

                sIncomeSourceComment = AssetEvaluation.GetIncomeSourceComment();

                //诊断文字
                sAssetLiabilityComment = AssetEvaluation.GetAssetLiabilityComment(false);
                sAssetAllocationComment = AssetEvaluation.GetAssetAllocationComment(false);
                sInvestAssetComment = AssetEvaluation.GetInvestAssetComment(false);
                sNonInvestAssetComment = AssetEvaluation.GetNonInvestAssetComment(false);
                sIncomeOutcomeComment = AssetEvaluation.GetIncomeOutcomeComment(false);
                sIncomeAllocationComment = AssetEvaluation.GetIncomeAllocationComment(false);
                sOutcomeAllocationComment = AssetEvaluation.GetOutcomeAllocationComment(false);
            };

            // Writes every value gathered by action into the controls. It is passed as the second
            // argument to ThreadOP.Run and runs after action.
            Action endOp = () =>
            {
                // A NaN left by a failed read goes straight into IndicatorValue. Apart from the
                // insurance clamp in the work step, no value is range-checked before it reaches an
                // indicator.
                Indicator2.IndicatorValue = assetLiabilityRatio;
                this.Indicator3.IndicatorValue = liabilityIncomeRatio;
                this.Indicator4.IndicatorValue = saveRatio;
                this.Indicator5.IndicatorValue = investNavRatio;
                this.Indicator6.IndicatorValue = circulateRatio;
                this.Indicator7.IndicatorValue = freedomRatio;
                this.Indicator8.IndicatorValue = senseRatio;
                this.Indicator9.IndicatorValue = insuranceRatio;

                // An image is shown when its bit is clear, so the icons mark plans the client
                // still lacks. With a flag of 0x05, EducationImage and InsuranceImage are hidden
                // and the other four are visible. Hidden keeps the icon's space, so the remaining
                // icons do not shift.
                EducationImage.Visibility = (planGroupFlag & 0x00000001) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                RetireImage.Visibility = (planGroupFlag & 0x00000002) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                InsuranceImage.Visibility = (planGroupFlag & 0x00000004) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                InvestImage.Visibility = (planGroupFlag & 0x00000008) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                TaxImage.Visibility = (planGroupFlag & 0x00000010) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                DebtImage.Visibility = (planGroupFlag & 0x00000020) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                // The chart receives the raw flag after the icons are set, so the icons and the
                // chart always reflect the same flag value within one run.
                this.PlanGroupChart.PlanGroupFlag = planGroupFlag;

                // Net asset is total asset minus total liability. Both pie slices and both legend
                // percentages use total asset as the base, so the two percentages add up to 100.
                // For example, an asset of 500 and a liability of 200 give 60.00% and 40.00%.
                double totalNetAsset = totalAsset - totalLiability;
                AssetLiabilityPie.Series[0].DataPoints[0].YValue = totalNetAsset;
                // A liability larger than the asset makes the net-asset slice negative. The
                // legends then show a negative share for net asset and over 100% for liability;
                // for example, asset 100 and liability 150 give -50.00% and 150.00%.
                AssetLiabilityPie.Series[0].DataPoints[1].YValue = totalLiability;
                // If either total was never filled in, for example because the try block above
                // threw before reaching it, both legends read 0%. The slice values above are still
                // assigned the NaN result.
                if (double.IsNaN(totalAsset) || double.IsNaN(totalLiability))
                {
                    AssetLiabilityPie.Series[0].DataPoints[0].LegendText = AssetLiabilityPie.Series[0].DataPoints[0].AxisXLabel + ": 0%";
                    AssetLiabilityPie.Series[0].DataPoints[1].LegendText = AssetLiabilityPie.Series[0].DataPoints[1].AxisXLabel + ": 0%";
                }
                else
                {
                    double d = totalAsset;
                    // When total asset is exactly 0, no percentage can be computed, and the legend
                    // text keeps whatever value it already had.
                    if (d != 0)
                    {
                        // The f2 format gives two fixed decimals with no group separator, while
                        // the Refresh helpers use N2, which adds the culture's group separator.
                        // The two only differ once a percentage reaches 1000 or more.
                        AssetLiabilityPie.Series[0].DataPoints[0].LegendText = AssetLiabilityPie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (totalNetAsset / d * 100).ToString("f2"));
                        AssetLiabilityPie.Series[0].DataPoints[1].LegendText = AssetLiabilityPie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (totalLiability / d * 100).ToString("f2"));
                    }
                }

                // Each of these six helpers wraps its own body in a try block that logs and
                // swallows exceptions. A failure in one chart therefore does not stop the later
                // charts or the label and TextBox updates that follow.
                RefreshAssetsDetailPie();
                RefreshObjectAssetsBreakdownPie();
                RefreshInvestBreakdownPie();
                // This is the only helper fed from the work step's locals. The other five read
                // ClientData.Get() when they run, so they reflect the client record at that moment
                // rather than the moment action ran.
                RefreshOutcomeIncomePie(totalIncome, totalOutcome);
                RefreshIncomePie();
                RefreshOutcomePie();

                // Each label gets its rating text inside parentheses. The asset-liability label
                // pairs with Indicator2, and the rest follow the indicator order set in the
                // constructor.
                label_AssetLiabilityRatioComment.Text = "(" + sAssetLiabilityRatioComment + ")";
                label_LiabilityIncomeRatioComment.Text = "(" + sLiabilityIncomeRatioComment + ")";
                label_SaveRatioComment.Text = "(" + sSaveRatioComment + ")";
                label_InvestNavRatioComment.Text = "(" + sInvestNavRatioComment + ")";
                label_CirculateRatioComment.Text = "(" + sCirculateRatioComment + ")";
                label_FreedomRatioComment.Text = "(" + sFreedomRatioComment + ")";
                label_SenseRatioComment.Text = "(" + sSenseRatioComment + ")";
                label_InsuranceRatioComment.Text = "(" + sInsuranceRatioComment + ")";
                // The label text is wrapped in parentheses, so an empty rating still shows "()".
                label_IncomeSourceComment.Text = "(" + sIncomeSourceComment + ")";

                // These TextBoxes are the same ones SaveCommentHandle reads, so whatever Load puts
                // here is what gets saved if the user saves without editing.
                tx_AssetLiabilityComment.Text = sAssetLiabilityComment;
                tx_AssetAllocationComment.Text = sAssetAllocationComment;
                tx_InvestAssetComment.Text = sInvestAssetComment;
                tx_NonInvestAssetComment.Text = sNonInvestAssetComment;
                tx_IncomeOutcomeComment.Text = sIncomeOutcomeComment;
                tx_IncomeAllocationComment.Text = sIncomeAllocationComment;
                // Assigning these replaces anything the user had typed before Load ran, so a
                // reload discards unsaved edits to the diagnosis text.
                tx_OutcomeAllocationComment.Text = sOutcomeAllocationComment;
            };
            // action gathers the data and endOp applies it. The same pair structure is used in
            // ReFinacial.
            ThreadOP.Run(action, endOp);
        }

        /// <summary>
        /// 刷新资产明细饼状图
        /// </summary>
        private void RefreshAssetsDetailPie()
        {
            // Builds the five-way asset breakdown from ClientData.Get().ClientAsset and writes
            // both slice values and percentage legends into TotalAssetsBreakdownPie. When
            // ClientAsset is null, nothing in the chart changes and it keeps its previous values
            // and legends.
            try
            {
                // The five slices are cash-like, physical, financial-investment,
                // protection/other-investment and other-claims assets. Their order must match the
                // five DataPoints declared in the XAML.
                if (ClientData.Get().ClientAsset != null)
                {
                    Dratezo.Entity.Asset asset = ClientData.Get().ClientAsset;

                    double[] value = new double[5];
                    // Each field sum is cast to double. The percentages are value × 100 / sum. For
                    // example, values 100, 300, 0, 100, 0 give a sum of 500 and legends of 20.00,
                    // 60.00, 0.00, 20.00 and 0.00.
                    value[0] = (double)(asset.Cash + asset.Cash1Year + asset.MoneyFund + asset.Cash1YearForeign);
                    value[1] = (double)(asset.House + asset.Car + asset.ValuableCollection + asset.Other);
                    value[2] = (double)(asset.DepositG1Year + asset.BondFund + asset.BalanceFund + asset.EquityFund + asset.Stock + asset.Future + asset.Gold + asset.Bond);
                    // HouseInvest is grouped here with insurance cash, social security and company
                    // holdings, while House sits in slice 1 with the physical assets. Each field
                    // belongs to exactly one slice, so the five slices never count the same field
                    // twice.
                    value[3] = (double)(asset.InsuranceCash + asset.SocialSecurity + asset.HouseInvest + asset.Company);
                    value[4] = (double)(asset.OtherClaims);

                    double sum = value[0] + value[1] + value[2] + value[3] + value[4];
                    // A zero or NaN total zeroes every slice and shows 0% in every legend, which
                    // avoids dividing by zero.
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        // In this branch a null chart or a null series skips the whole update
                        // silently, leaving the chart as it was.
                        if (TotalAssetsBreakdownPie != null && TotalAssetsBreakdownPie.Series != null)
                        {
                            TotalAssetsBreakdownPie.Series[0].DataPoints[0].YValue = value[0];
                            TotalAssetsBreakdownPie.Series[0].DataPoints[1].YValue = value[1];
                            TotalAssetsBreakdownPie.Series[0].DataPoints[2].YValue = value[2];
                            TotalAssetsBreakdownPie.Series[0].DataPoints[3].YValue = value[3];
                            TotalAssetsBreakdownPie.Series[0].DataPoints[4].YValue = value[4];

                            // Each legend is the point's AxisXLabel from the XAML, followed by ":
                            // " and the percentage with two decimals. Changing a label in the XAML
                            // therefore changes the legend text too.
                            TotalAssetsBreakdownPie.Series[0].DataPoints[0].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            TotalAssetsBreakdownPie.Series[0].DataPoints[1].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                            TotalAssetsBreakdownPie.Series[0].DataPoints[2].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[2].AxisXLabel + string.Format(": {0}%", (value[2] * 100 / sum).ToString("N2"));
                            TotalAssetsBreakdownPie.Series[0].DataPoints[3].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[3].AxisXLabel + string.Format(": {0}%", (value[3] * 100 / sum).ToString("N2"));
                            TotalAssetsBreakdownPie.Series[0].DataPoints[4].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[4].AxisXLabel + string.Format(": {0}%", (value[4] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        // Zeroed values make the pie draw no visible slices for an all-zero asset
                        // record. The legends in this branch use ":0%" without a space, unlike the
                        // ": " used in the computed branch.
                        TotalAssetsBreakdownPie.Series[0].DataPoints[0].YValue = 0;
                        TotalAssetsBreakdownPie.Series[0].DataPoints[1].YValue = 0;
                        TotalAssetsBreakdownPie.Series[0].DataPoints[2].YValue = 0;
                        TotalAssetsBreakdownPie.Series[0].DataPoints[3].YValue = 0;
                        TotalAssetsBreakdownPie.Series[0].DataPoints[4].YValue = 0;

                        TotalAssetsBreakdownPie.Series[0].DataPoints[0].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[0].AxisXLabel + ":0%";
                        TotalAssetsBreakdownPie.Series[0].DataPoints[1].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[1].AxisXLabel + ":0%";
                        TotalAssetsBreakdownPie.Series[0].DataPoints[2].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[2].AxisXLabel + ":0%";
                        TotalAssetsBreakdownPie.Series[0].DataPoints[3].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[3].AxisXLabel + ":0%";
                        TotalAssetsBreakdownPie.Series[0].DataPoints[4].LegendText = TotalAssetsBreakdownPie.Series[0].DataPoints[4].AxisXLabel + ":0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }


        /// <summary>
        /// 刷新动产不动产饼状图
        /// </summary>
        private void RefreshObjectAssetsBreakdownPie()
        {
            // Splits the physical assets of ClientAsset into four slices for
            // ObjectAssetsBreakdownPie, using the same sum, percentage and zero-fallback scheme as
            // RefreshAssetsDetailPie.
            try
            {
                // The four slices read the house, car, valuable-collection and other fields of
                // ClientAsset. Their order matches the XAML DataPoints.
                if (ClientData.Get().ClientLiability != null)
                {

                    Dratezo.Entity.Asset asset = ClientData.Get().ClientAsset;

                    double[] value = new double[4];
                    value[0] = (double)(asset.House);
                    value[1] = (double)(asset.Car);
                    value[2] = (double)(asset.ValuableCollection);
                    value[3] = (double)(asset.Other);

                    // For the same record, this sum equals value[1] of RefreshAssetsDetailPie, so
                    // these legends split that slice. For example, house 300, car 100 and the
                    // other two at 0 give 75.00%, 25.00%, 0.00% and 0.00%.
                    double sum = value[0] + value[1] + value[2] + value[3];
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        if (ObjectAssetsBreakdownPie != null && ObjectAssetsBreakdownPie.Series != null)
                        {
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[0].YValue = value[0];
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[1].YValue = value[1];
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[2].YValue = value[2];
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[3].YValue = value[3];

                            ObjectAssetsBreakdownPie.Series[0].DataPoints[0].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[1].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[2].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[2].AxisXLabel + string.Format(": {0}%", (value[2] * 100 / sum).ToString("N2"));
                            ObjectAssetsBreakdownPie.Series[0].DataPoints[3].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[3].AxisXLabel + string.Format(": {0}%", (value[3] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[0].YValue = 0;
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[1].YValue = 0;
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[2].YValue = 0;
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[3].YValue = 0;

                        ObjectAssetsBreakdownPie.Series[0].DataPoints[0].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[0].AxisXLabel + ": 0%";
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[1].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[1].AxisXLabel + ": 0%";
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[2].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[2].AxisXLabel + ": 0%";
                        ObjectAssetsBreakdownPie.Series[0].DataPoints[3].LegendText = ObjectAssetsBreakdownPie.Series[0].DataPoints[3].AxisXLabel + ": 0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        /// <summary>
        /// 刷新金融资产饼状图
        /// </summary>
        private void RefreshInvestBreakdownPie()
        {
            // Splits the financial-investment assets of ClientAsset into six slices for
            // InvestBreakdownPie. When ClientAsset is null, the chart keeps its previous values
            // and legends.
            try
            {
                if (ClientData.Get().ClientAsset != null)
                {
                    Dratezo.Entity.Asset asset = ClientData.Get().ClientAsset;

                    double[] value = new double[6];

                    // Bonds are combined with bond funds, and balance funds with equity funds,
                    // giving six slices that match the six DataPoints in the XAML.
                    value[0] = (double)(asset.DepositG1Year);
                    value[1] = (double)asset.Bond + (double)asset.BondFund;
                    value[2] = (double)(asset.Stock);
                    value[3] = (double)asset.BalanceFund + (double)asset.EquityFund;
                    value[4] = (double)(asset.Future);
                    value[5] = (double)(asset.Gold);

                    // These six slices cover the same eight fields as slice 2 of the asset-detail
                    // chart, so the sums agree. For example, deposit 200, bond 100, bond fund 100,
                    // stock 400 and the rest 0 give a sum of 800 and legends of 25.00, 25.00,
                    // 50.00, 0.00, 0.00 and 0.00.
                    double sum = value[0] + value[1] + value[2] + value[3] + value[4] + value[5];
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        if (InvestBreakdownPie != null && InvestBreakdownPie.Series != null)
                        {
                            InvestBreakdownPie.Series[0].DataPoints[0].YValue = value[0];
                            InvestBreakdownPie.Series[0].DataPoints[1].YValue = value[1];
                            InvestBreakdownPie.Series[0].DataPoints[2].YValue = value[2];
                            InvestBreakdownPie.Series[0].DataPoints[3].YValue = value[3];
                            InvestBreakdownPie.Series[0].DataPoints[4].YValue = value[4];
                            InvestBreakdownPie.Series[0].DataPoints[5].YValue = value[5];

                            InvestBreakdownPie.Series[0].DataPoints[0].LegendText = InvestBreakdownPie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            InvestBreakdownPie.Series[0].DataPoints[1].LegendText = InvestBreakdownPie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                            InvestBreakdownPie.Series[0].DataPoints[2].LegendText = InvestBreakdownPie.Series[0].DataPoints[2].AxisXLabel + string.Format(": {0}%", (value[2] * 100 / sum).ToString("N2"));
                            InvestBreakdownPie.Series[0].DataPoints[3].LegendText = InvestBreakdownPie.Series[0].DataPoints[3].AxisXLabel + string.Format(": {0}%", (value[3] * 100 / sum).ToString("N2"));
                            InvestBreakdownPie.Series[0].DataPoints[4].LegendText = InvestBreakdownPie.Series[0].DataPoints[4].AxisXLabel + string.Format(": {0}%", (value[4] * 100 / sum).ToString("N2"));
                            InvestBreakdownPie.Series[0].DataPoints[5].LegendText = InvestBreakdownPie.Series[0].DataPoints[5].AxisXLabel + string.Format(": {0}%", (value[5] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        InvestBreakdownPie.Series[0].DataPoints[0].YValue = 0;
                        InvestBreakdownPie.Series[0].DataPoints[1].YValue = 0;
                        InvestBreakdownPie.Series[0].DataPoints[2].YValue = 0;
                        InvestBreakdownPie.Series[0].DataPoints[3].YValue = 0;
                        InvestBreakdownPie.Series[0].DataPoints[4].YValue = 0;
                        InvestBreakdownPie.Series[0].DataPoints[5].YValue = 0;

                        InvestBreakdownPie.Series[0].DataPoints[0].LegendText = InvestBreakdownPie.Series[0].DataPoints[0].AxisXLabel + ": 0%";
                        InvestBreakdownPie.Series[0].DataPoints[1].LegendText = InvestBreakdownPie.Series[0].DataPoints[1].AxisXLabel + ": 0%";
                        InvestBreakdownPie.Series[0].DataPoints[2].LegendText = InvestBreakdownPie.Series[0].DataPoints[2].AxisXLabel + ": 0%";
                        InvestBreakdownPie.Series[0].DataPoints[3].LegendText = InvestBreakdownPie.Series[0].DataPoints[3].AxisXLabel + ": 0%";
                        InvestBreakdownPie.Series[0].DataPoints[4].LegendText = InvestBreakdownPie.Series[0].DataPoints[4].AxisXLabel + ": 0%";
                        InvestBreakdownPie.Series[0].DataPoints[5].LegendText = InvestBreakdownPie.Series[0].DataPoints[5].AxisXLabel + ": 0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        /// <summary>
        /// 刷新负债收入指数饼状图
        /// </summary>
        /// <param name="totalIncome"></param>
        /// <param name="totalOutcome"></param>
        private void RefreshOutcomeIncomePie(double totalIncome, double totalOutcome)
        {
            // Shows how income divides into spending and surplus on OutcomeIncomePie. It uses the
            // totals passed in by Load or ReFinacial rather than reading ClientData itself.
            try
            {
                // When either total is NaN, nothing in this chart is updated.
                if (!double.IsNaN(totalIncome) && !double.IsNaN(totalOutcome))
                {
                    double[] value = new double[2];

                    // The spending slice is the outcome and the surplus slice is income minus
                    // outcome. Both are divided by income. For example, income 1000 and outcome
                    // 700 give 70.00% and 30.00%.
                    value[0] = totalOutcome;
                    // When outcome exceeds income, the surplus slice is negative. For example,
                    // income 1000 and outcome 1200 give legends of 120.00% and -20.00%.
                    value[1] = totalIncome - totalOutcome;

                    // Income alone is the base, so a zero income zeroes both slices instead of
                    // dividing by zero.
                    double sum = totalIncome;
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        if (OutcomeIncomePie != null && OutcomeIncomePie.Series != null)
                        {
                            OutcomeIncomePie.Series[0].DataPoints[0].YValue = value[0];
                            OutcomeIncomePie.Series[0].DataPoints[1].YValue = value[1];

                            OutcomeIncomePie.Series[0].DataPoints[0].LegendText = OutcomeIncomePie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            OutcomeIncomePie.Series[0].DataPoints[1].LegendText = OutcomeIncomePie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        OutcomeIncomePie.Series[0].DataPoints[0].YValue = 0;
                        OutcomeIncomePie.Series[0].DataPoints[1].YValue = 0;

                        OutcomeIncomePie.Series[0].DataPoints[0].LegendText = OutcomeIncomePie.Series[0].DataPoints[0].AxisXLabel + ":0%";
                        OutcomeIncomePie.Series[0].DataPoints[1].LegendText = OutcomeIncomePie.Series[0].DataPoints[1].AxisXLabel + ":0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        /// <summary>
        /// 刷新收入结构图
        /// </summary>
        private void RefreshIncomePie()
        {
            // Builds the four-part income structure for IncomePie from ClientIncome. When
            // ClientIncome is null, the chart keeps its previous values and legends.
            try
            {
                if (ClientData.Get().ClientIncome != null)
                {
                    Dratezo.Entity.Income income = ClientData.Get().ClientIncome;

                    double[] value = new double[4];
                    // The four income slices are salary, rental, labor and investment, in the
                    // order of the XAML DataPoints.
                    value[0] = (double)(income.FamilySalary);
                    value[1] = (double)(income.FamilyRental);
                    value[2] = (double)(income.FamilyLabor);
                    value[3] = (double)(income.FamilyInvest);

                    // The sum is the total of the four fields. For example, salary 6000, rental
                    // 2000, labor 1000 and investment 1000 give a sum of 10000 and legends of
                    // 60.00, 20.00, 10.00 and 10.00.
                    double sum = value[0] + value[1] + value[2] + value[3];
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        if (IncomePie != null && IncomePie.Series != null)
                        {
                            IncomePie.Series[0].DataPoints[0].YValue = value[0];
                            IncomePie.Series[0].DataPoints[1].YValue = value[1];
                            IncomePie.Series[0].DataPoints[2].YValue = value[2];
                            IncomePie.Series[0].DataPoints[3].YValue = value[3];

                            IncomePie.Series[0].DataPoints[0].LegendText = IncomePie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            IncomePie.Series[0].DataPoints[1].LegendText = IncomePie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                            IncomePie.Series[0].DataPoints[2].LegendText = IncomePie.Series[0].DataPoints[2].AxisXLabel + string.Format(": {0}%", (value[2] * 100 / sum).ToString("N2"));
                            IncomePie.Series[0].DataPoints[3].LegendText = IncomePie.Series[0].DataPoints[3].AxisXLabel + string.Format(": {0}%", (value[3] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        IncomePie.Series[0].DataPoints[0].YValue = 0;
                        IncomePie.Series[0].DataPoints[1].YValue = 0;
                        IncomePie.Series[0].DataPoints[2].YValue = 0;
                        IncomePie.Series[0].DataPoints[3].YValue = 0;

                        IncomePie.Series[0].DataPoints[0].LegendText = IncomePie.Series[0].DataPoints[0].AxisXLabel + ":0%";
                        IncomePie.Series[0].DataPoints[1].LegendText = IncomePie.Series[0].DataPoints[1].AxisXLabel + ":0%";
                        IncomePie.Series[0].DataPoints[2].LegendText = IncomePie.Series[0].DataPoints[2].AxisXLabel + ":0%";
                        IncomePie.Series[0].DataPoints[3].LegendText = IncomePie.Series[0].DataPoints[3].AxisXLabel + ":0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }

        /// <summary>
        /// 刷新支出结构图
        /// </summary>
        private void RefreshOutcomePie()
        {
            // Builds the seven-part spending structure for OutcomePie from ClientOutcome. When
            // ClientOutcome is null, the chart keeps its previous values and legends.
            try
            {
                if (ClientData.Get().ClientOutcome != null)
                {

                    Dratezo.Entity.Outcome outcome = ClientData.Get().ClientOutcome;

                    double[] value = new double[7];
                    // The seven outcome slices follow the XAML order: bank repayment, commercial
                    // insurance, medical insurance, pension insurance, family-duty spending,
                    // lifestyle spending and daily spending. The last three are sums of several
                    // fields each.
                    value[0] = (double)(outcome.FamilyBank);
                    value[1] = (double)(outcome.FamilyInsurance);
                    value[2] = (double)(outcome.FamilyMInsurance);
                    value[3] = (double)(outcome.FamilyPInsurance);
                    // Only some operands are cast explicitly. The remaining fields are converted
                    // by ordinary numeric promotion.
                    value[4] = (double)outcome.FamilyParenting + (double)outcome.FamilyElder + outcome.FamilyEducation + outcome.FamilyGift;
                    value[5] = (double)outcome.FamilyCloth + (double)outcome.FamilyEntertainment + outcome.FamilyTourism + outcome.FamilyEat;
                    value[6] = (double)(outcome.FamilyDiet + outcome.FamilyTel + outcome.FamilyParking + outcome.FamilyBusGas + outcome.FamilyMaintanance + outcome.FamilyHomeSupply);

                    // For example, bank 2000, insurance 500, medical 250, pension 250, family duty
                    // 1000, lifestyle 1000 and daily 5000 give a sum of 10000 and legends of
                    // 20.00, 5.00, 2.50, 2.50, 10.00, 10.00 and 50.00.
                    double sum = value[0] + value[1] + value[2] + value[3] + value[4] + value[5] + value[6];
                    if (!double.IsNaN(sum) && sum != 0)
                    {
                        if (OutcomePie != null && OutcomePie.Series != null)
                        {
                            OutcomePie.Series[0].DataPoints[0].YValue = value[0];
                            OutcomePie.Series[0].DataPoints[1].YValue = value[1];
                            OutcomePie.Series[0].DataPoints[2].YValue = value[2];
                            OutcomePie.Series[0].DataPoints[3].YValue = value[3];
                            OutcomePie.Series[0].DataPoints[4].YValue = value[4];
                            OutcomePie.Series[0].DataPoints[5].YValue = value[5];
                            OutcomePie.Series[0].DataPoints[6].YValue = value[6];

                            OutcomePie.Series[0].DataPoints[0].LegendText = OutcomePie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (value[0] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[1].LegendText = OutcomePie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (value[1] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[2].LegendText = OutcomePie.Series[0].DataPoints[2].AxisXLabel + string.Format(": {0}%", (value[2] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[3].LegendText = OutcomePie.Series[0].DataPoints[3].AxisXLabel + string.Format(": {0}%", (value[3] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[4].LegendText = OutcomePie.Series[0].DataPoints[4].AxisXLabel + string.Format(": {0}%", (value[4] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[5].LegendText = OutcomePie.Series[0].DataPoints[5].AxisXLabel + string.Format(": {0}%", (value[5] * 100 / sum).ToString("N2"));
                            OutcomePie.Series[0].DataPoints[6].LegendText = OutcomePie.Series[0].DataPoints[6].AxisXLabel + string.Format(": {0}%", (value[6] * 100 / sum).ToString("N2"));
                        }
                    }
                    else
                    {
                        OutcomePie.Series[0].DataPoints[0].YValue = 0;
                        OutcomePie.Series[0].DataPoints[1].YValue = 0;
                        OutcomePie.Series[0].DataPoints[2].YValue = 0;
                        OutcomePie.Series[0].DataPoints[3].YValue = 0;
                        OutcomePie.Series[0].DataPoints[4].YValue = 0;
                        OutcomePie.Series[0].DataPoints[5].YValue = 0;
                        OutcomePie.Series[0].DataPoints[6].YValue = 0;

                        OutcomePie.Series[0].DataPoints[0].LegendText = OutcomePie.Series[0].DataPoints[0].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[1].LegendText = OutcomePie.Series[0].DataPoints[1].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[2].LegendText = OutcomePie.Series[0].DataPoints[2].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[3].LegendText = OutcomePie.Series[0].DataPoints[3].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[4].LegendText = OutcomePie.Series[0].DataPoints[4].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[5].LegendText = OutcomePie.Series[0].DataPoints[5].AxisXLabel + ":0%";
                        OutcomePie.Series[0].DataPoints[6].LegendText = OutcomePie.Series[0].DataPoints[6].AxisXLabel + ":0%";
                    }
                }
            }
            catch (Exception ex)
            {
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }
        }
        /// <summary>
        /// Does nothing. Cancelling leaves any typed comment text in the TextBoxes as it is, and
        /// IsModified never reports those edits either.
        /// </summary>
        public override void Cancel()
        {
        }


        /// <summary>
        /// 重新财务诊断
        /// </summary>
        private void ReFinacial()
        {
            // This method repeats Load's gather-then-apply sequence but regenerates the diagnosis
            // texts. It is triggered by the ReFinancialDiagnosis command.
            double assetLiabilityRatio = double.NaN;
            double paymentRatio = double.NaN;
            double liabilityIncomeRatio = double.NaN;
            double saveRatio = double.NaN;
            double investNavRatio = double.NaN;
            double circulateRatio = double.NaN;
            double freedomRatio = double.NaN;
            double senseRatio = double.NaN;
            double totalAsset = double.NaN;
            double totalLiability = double.NaN;
            double totalIncome = double.NaN;
            double totalOutcome = double.NaN;
            // The flag is rebuilt from 0 on each run, so a plan group removed since the last load
            // has its icon shown again, and a newly added group has its icon hidden.
            int planGroupFlag = 0;
            string sPaymentRatioComment = string.Empty;
            string sAssetLiabilityRatioComment = string.Empty;
            string sLiabilityIncomeRatioComment = string.Empty;
            string sSaveRatioComment = string.Empty;
            string sInvestNavRatioComment = string.Empty;
            string sCirculateRatioComment = string.Empty;
            string sFreedomRatioComment = string.Empty;
            string sSenseRatioComment = string.Empty;
            string sAssetLiabilityComment = string.Empty;
            string sAssetAllocationComment = string.Empty;
            string sInvestAssetComment = string.Empty;
            string sNonInvestAssetComment = string.Empty;
            string sIncomeOutcomeComment = string.Empty;
            string sIncomeAllocationComment = string.Empty;
            string sOutcomeAllocationComment = string.Empty;


            // The guarded block has the same shape as Load's, but it ends after the
            // total-liability read. There is no insurance-ratio read or clamp in this step, and
            // the plan-group, income/outcome and text calls after the block run unguarded.
            Action action = () =>
            {
                try
                {
                    //部分比率
                    paymentRatio = AssetEvaluation.GetPaymentRatio();
                    assetLiabilityRatio = AssetEvaluation.GetAssetLiabilityRatio();
                    liabilityIncomeRatio = AssetEvaluation.GetLiabilityIncomeRatio();
                    saveRatio = AssetEvaluation.GetSaveRatio();
                    investNavRatio = AssetEvaluation.GetInvestNavRatio();
                    circulateRatio = AssetEvaluation.GetCirculateRatio();
                    freedomRatio = AssetEvaluation.GetFreedomRatio();
                    senseRatio = AssetEvaluation.GetSenseRatio();
                    //总资产、总负债
                    totalAsset = AssetLiability.GetTotalAsset();
                    totalLiability = AssetLiability.GetTotalLiability();
                }
                catch (Exception ex)
                {
                    ex.ShowDebugException();
                    Logger.GetLogger().Error(ex);
                }

                // 当前规划
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.教育金类))
                {
                    planGroupFlag |= 0x00000001;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.退休类))
                {
                    planGroupFlag |= 0x00000002;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.保险类))
                {
                    planGroupFlag |= 0x00000004;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.投资类))
                {
                    planGroupFlag |= 0x00000008;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.税务类))
                {
                    planGroupFlag |= 0x00000010;
                }
                if (ClientData.HasGroup(Dratezo.Tools.DataDictionary.PlanGroup.债务类))
                {
                    planGroupFlag |= 0x00000020;
                }
                // 收入收出
                totalIncome = IncomeOutcome.GetTotalIncome();
                totalOutcome = IncomeOutcome.GetTotalOutcome();
                //原始评价说明
                sPaymentRatioComment = AssetEvaluation.GetPaymentRatioComment();
                sAssetLiabilityRatioComment = AssetEvaluation.GetAssetLiabilityRatioComment();
                sLiabilityIncomeRatioComment = AssetEvaluation.GetLiabilityIncomeRatioComment();
                sSaveRatioComment = AssetEvaluation.GetSaveRatioComment();
                sInvestNavRatioComment = AssetEvaluation.GetInvestNavRatioComment();
                sCirculateRatioComment = AssetEvaluation.GetCirculateRatioComment();
                sFreedomRatioComment = AssetEvaluation.GetFreedomRatioComment();
                sSenseRatioComment = AssetEvaluation.GetSenseRatioComment();
                //原始诊断文字
                sAssetLiabilityComment = AssetEvaluation.GetAssetLiabilityComment(true);
                sAssetAllocationComment = AssetEvaluation.GetAssetAllocationComment(true);
                sInvestAssetComment = AssetEvaluation.GetInvestAssetComment(true);
                sNonInvestAssetComment = AssetEvaluation.GetNonInvestAssetComment(true);
                sIncomeOutcomeComment = AssetEvaluation.GetIncomeOutcomeComment(true);
                sIncomeAllocationComment = AssetEvaluation.GetIncomeAllocationComment(true);
                sOutcomeAllocationComment = AssetEvaluation.GetOutcomeAllocationComment(true);
            };

            Action endOp = () =>
            {
                // Indicator9 and the insurance and income-source labels are not set in this path,
                // so they keep the values from the last Load.
                Indicator2.IndicatorValue = assetLiabilityRatio;
                this.Indicator3.IndicatorValue = liabilityIncomeRatio;
                this.Indicator4.IndicatorValue = saveRatio;
                this.Indicator5.IndicatorValue = investNavRatio;
                this.Indicator6.IndicatorValue = circulateRatio;
                this.Indicator7.IndicatorValue = freedomRatio;
                this.Indicator8.IndicatorValue = senseRatio;

                EducationImage.Visibility = (planGroupFlag & 0x00000001) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                RetireImage.Visibility = (planGroupFlag & 0x00000002) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                InsuranceImage.Visibility = (planGroupFlag & 0x00000004) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                InvestImage.Visibility = (planGroupFlag & 0x00000008) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                TaxImage.Visibility = (planGroupFlag & 0x00000010) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                DebtImage.Visibility = (planGroupFlag & 0x00000020) == 0x00000000 ? Visibility.Visible : System.Windows.Visibility.Hidden;
                this.PlanGroupChart.PlanGroupFlag = planGroupFlag;

                double totalNetAsset = totalAsset - totalLiability;
                AssetLiabilityPie.Series[0].DataPoints[0].YValue = totalNetAsset;
                AssetLiabilityPie.Series[0].DataPoints[1].YValue = totalLiability;
                // The percentage legends are written only when both totals are numbers and total
                // asset is non-zero. Otherwise the legends stay as they were.
                if (!double.IsNaN(totalAsset) && !double.IsNaN(totalLiability))
                {
                    double d = totalAsset;
                    if (d != 0)
                    {
                        AssetLiabilityPie.Series[0].DataPoints[0].LegendText = AssetLiabilityPie.Series[0].DataPoints[0].AxisXLabel + string.Format(": {0}%", (totalNetAsset / d * 100).ToString("f2"));
                        AssetLiabilityPie.Series[0].DataPoints[1].LegendText = AssetLiabilityPie.Series[0].DataPoints[1].AxisXLabel + string.Format(": {0}%", (totalLiability / d * 100).ToString("f2"));
                    }
                }

                // These are the same six helpers, in the same order, as in Load. Because they read
                // ClientData at call time, a re-run reflects any changes to the client's asset,
                // income and outcome records since the last load.
                RefreshAssetsDetailPie();
                RefreshObjectAssetsBreakdownPie();
                RefreshInvestBreakdownPie();
                RefreshOutcomeIncomePie(totalIncome, totalOutcome);
                RefreshIncomePie();
                RefreshOutcomePie();

                label_AssetLiabilityRatioComment.Text = "(" + sAssetLiabilityRatioComment + ")";
                label_LiabilityIncomeRatioComment.Text = "(" + sLiabilityIncomeRatioComment + ")";
                label_SaveRatioComment.Text = "(" + sSaveRatioComment + ")";
                label_InvestNavRatioComment.Text = "(" + sInvestNavRatioComment + ")";
                label_CirculateRatioComment.Text = "(" + sCirculateRatioComment + ")";
                label_FreedomRatioComment.Text = "(" + sFreedomRatioComment + ")";
                label_SenseRatioComment.Text = "(" + sSenseRatioComment + ")";

                // These assignments are unconditional, so a re-run overwrites whatever the user
                // typed in the diagnosis TextBoxes. A save made afterwards stores the regenerated
                // texts unless they are edited again first.
                tx_AssetLiabilityComment.Text = sAssetLiabilityComment;
                tx_AssetAllocationComment.Text = sAssetAllocationComment;
                tx_InvestAssetComment.Text = sInvestAssetComment;
                tx_NonInvestAssetComment.Text = sNonInvestAssetComment;
                tx_IncomeOutcomeComment.Text = sIncomeOutcomeComment;
                tx_IncomeAllocationComment.Text = sIncomeAllocationComment;
                tx_OutcomeAllocationComment.Text = sOutcomeAllocationComment;
            };
            // Each call has its own set of locals. If this runs while a Load is still pending, the
            // two endOp steps write independently, and whichever runs last decides what the view
            // shows.
            ThreadOP.Run(action, endOp);
        }

    }
}
