/*
 * Charts each child's yearly education spending as stacked columns and shows the overall total
 * beneath the chart. RefreshData rebuilds the chart from scratch and calls AddChildEduFee once for
 * each child member. Each call reads that child's annual pay results, adds one series to
 * EducationLines and returns the child's summed spending. The per-child sums add up to the
 * displayed total.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using CFP.Utils;
using Dratezo.Tools;
using Dratezo.PlanAlgorithm;
using Visifire.Charts;

namespace CFP.Modules.PlanCommon
{
    /// <summary>
    /// EduFeeChart.xaml 的交互逻辑
    /// </summary>
    public partial class EduFeeChart : UserControl
    {
        public EduFeeChart()
        {
            this.InitializeComponent();
        }
        

        internal void RefreshData()
        {
            EducationLines.Series.Clear();

            FamilyMember[] members = Enum.GetValues(typeof(FamilyMember))as FamilyMember[];
            if (members == null)
                return;

            // Only members from Child1 on are charted as children.
            int start = (int)FamilyMember.Child1;
            int birthYear = ClientData.Get().ClientInfo.ClientBirth.Year;

            double feeTotal = 0;

            foreach (var member in members)
            {
                if ((int)member >= start)
                    feeTotal += AddChildEduFee(member, birthYear);
            }

            // The total is the sum of raw per-year fees, not of the 10K-scaled chart values, so it
            // is shown in single units with thousands separators.
            txtTotal.Text = string.Format("教育费用总计支出为：{0}元", Math.Abs(feeTotal).ToString("###,##0.##"));

            // A second, empty series with no legend entry is appended only when exactly one child
            // contributed a series.
            if (EducationLines.Series.Count == 1)
            {
                DataSeries ds = new DataSeries()
                {
                    RenderAs = Visifire.Charts.RenderAs.StackedColumn,
                    ShowInLegend = false
                };

                EducationLines.Series.Add(ds);
            }
        }

        /// <summary>
        /// Returns 0 and adds nothing to the chart when the child's data cannot be read, is null or
        /// is empty.
        /// </summary>
        double AddChildEduFee(FamilyMember member, int clientBirth)
        {
            double feeTotal = 0;
            List<CommandResult> feed = null;
            try
            {
                feed = ClientData.Get().EducationGroup.GetAnnualPay(member);
            }
            catch
            { }

            if (feed == null)
                return feeTotal;

            int count = feed.Count;
            if (count < 1)
                return feeTotal;

            string title = member.GetDescription();

            DataSeries ds1 = new DataSeries()
            {
                RenderAs = Visifire.Charts.RenderAs.StackedColumn,
                ShowInLegend = true,
                LegendText = string.Format("{0}的费用支出", title),
                LabelFontSize = 13
            };

            ds1.ToolTipText = ds1.LegendText + ",#AxisXLabel岁：#YValue万元";
                        
            for (int i = 0; i < feed.Count; i++)
            {
                double thisFee ;

                // Cash is negated so spending becomes positive and surpluses become negative; for
                // example, Cash -30000 gives 30000, while Cash 5000 gives -5000 and is clamped to
                // 0.
                thisFee = -feed[i].Cash;   //根据用户需求，不显示实际盈余
                if (thisFee < 0)
                    thisFee = 0;

                feeTotal += thisFee;

                // XValue is the entry's year minus the client's birth year, so the axis shows the
                // client's age. A year 40 after birth plots at 40.
                DataPoint p = new DataPoint()
                {
                    YValue = Dratezo.Tools.Utils.Format10KShow(thisFee, false),
                    XValue = feed[i].Year - clientBirth
                };

                ds1.DataPoints.Add(p);
            }

            if (ds1.DataPoints.Count > 0)
                EducationLines.Series.Add(ds1);

            return feeTotal;
        }
    }
}
