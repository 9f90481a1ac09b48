/*
 * Dialog for entering social-insurance pension data for the client and, when one exists, the
 * spouse. Each member has its own XElement record, which is created or completed on load. Two
 * radio buttons choose which record the input grid is bound to. Whenever the bound text changes,
 * the pension is recomputed through the retirement group, and the yearly income and end year are
 * stored back into the record. A counter skips the first three text-change events after each
 * switch, so rebinding alone does not trigger a recalculation.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using Dratezo.Business;
using CFP.Utils;
using Dratezo.Tools.DataDictionary;
using Dratezo.FOF.Log;

namespace CFP.Modules.RetirePlan
{
    /// <summary>
    /// 社保信息录入界面
    /// </summary>
    public partial class SocailInsuranceDlg : DlgBase
    {
        /// <summary>
        /// 客户原始输入IXmlInputDataComponent
        /// </summary>
        public XElement DlgResultClient;
        /// <summary>
        /// 配偶原始输入IXmlInputData
        /// </summary>
        public XElement DlgResultSponse;

        /// <summary>
        /// 客户是否有录入值
        /// </summary>
        private bool bInputClient = false;
        /// <summary>
        /// 配偶是否有录入值
        /// </summary>
        private bool bInputSponse = false;

        /// <summary>
        /// A value of -1 means text changes are processed. A member switch sets it to 0, and the
        /// next three events are skipped, the third also resetting it to -1, so the fourth change
        /// computes again.
        /// </summary>
        private int tCount = -1;

        public SocailInsuranceDlg()
        {            
            InitializeComponent();
        }
        /// <summary>
        /// 检查用户输入是否有效
        /// </summary>
        /// <param name="showTip">若无效是否显示提示信息</param>
        /// <returns></returns>
        protected override bool CheckUserInput(bool showTip)
        {
            bool bClient = RB_Client.IsChecked.GetValueOrDefault();
            // The record checked here belongs to the member not currently selected: the spouse
            // record when the client is selected, the client record otherwise.
            XElement dlgResult = (bClient) ? DlgResultSponse : DlgResultClient;
            bool bCheckStart = false;
            bool bNeedCheckRetirYear = false;
            // A missing work year counts as 0, so any parsable non-negative start year passes the
            // first check.
            int iClientWorkYear = Dratezo.Business.ClientData.Get().ClientInfo.ClientWorkYears ?? 0;
            int iSponseWorkYear = Dratezo.Business.ClientData.Get().ClientInfo.SponseWorkYears ?? 0;
            if (dlgResult.NotNullOrEmpty())
            {
                int iStartYear = (bClient) ? iSponseWorkYear : iClientWorkYear;
                // Unparsable or missing values default to -1, which fails both the year test and
                // the income test.
                bCheckStart = dlgResult.Element("SocailStartYear").ToInt32(-1) >= iStartYear;
                bNeedCheckRetirYear = dlgResult.Element("RetireYearIncome").ToDouble(-1) > 0;
            }
            int iInputStartYear = (bClient) ? iClientWorkYear : iSponseWorkYear;
            // The typed start year passes if it is at least the selected member's work year;
            // otherwise the result falls back to the other record's check. For example, with a
            // client work year of 2005, a typed 2003 fails unless that record's start year meets
            // its own member's work year.
            bool bResult = TB_SocailStartYear.Text.ToInt32(-1) >= iInputStartYear ? true : bCheckStart;
            if (!bResult)
            {
                if (showTip)
                {
                    TB_SocailStartYear.ShowTips();
                }
                return false;
            }

            // Income passes when the typed value is positive; otherwise it falls back to whether
            // the other record already holds a positive income.
            bResult = TB_RetireYearIncome.Text.ToDouble(-1) >0 ? true : bNeedCheckRetirYear;
            if (!bResult)
            {
                if (showTip)
                {
                    TB_RetireYearIncome.ShowTips();
                }
                return false;
            }

            return true;
        }

        /// <summary>
        /// 界面加载完成，初始化界面数据
        /// </summary>        
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Records are passed by ref, so a newly created record replaces the field itself.
                InitializeResult(ref DlgResultClient, FamilyMember.Client);
                // NeedUserInput decides whether the yearly income box is editable for this member
                // when the member is selected.
                bInputClient = Dratezo.Business.ClientData.Get().RetireGroup.NeedUserInput(FamilyMember.Client);
                bool hasSponse = ClientManager.HasSponse();
                if (hasSponse)
                {
                    RB_Sponse.Visibility = Visibility.Visible;
                    InitializeResult(ref DlgResultSponse, FamilyMember.Sponse);
                    bInputSponse = Dratezo.Business.ClientData.Get().RetireGroup.NeedUserInput(FamilyMember.Sponse);
                }                
                #region 计算工资品
                // The same salary standard, formatted with no decimals, is written to both
                // records, so recalculation reads it from whichever record is bound.
                double salaryStandard = Dratezo.Business.ClientData.Get().RetireGroup.GetSalaryStandard();
                DlgResultClient.SetElementValue("SalaryStandard", salaryStandard.ToFN(0));
                if (DlgResultSponse != null)
                    DlgResultSponse.SetElementValue("SalaryStandard", salaryStandard.ToFN(0));
                #endregion
                #region 客户社保养老金收入
                int year = DateTime.Now.Year;
                double tIncomeYear = DlgResultClient.Element("RetireYearIncome").ToDouble();
                double inc = 0;
                // Income is computed here only when the stored income is missing or not positive.
                // The call uses a balance of 0 and the fixed value 5, not the record's Banlance
                // and NGFee; a positive stored income is kept.
                if (tIncomeYear <= 0)
                {
                    int start = DlgResultClient.Element("SocailStartYear").ToInt32(DateTime.Now.Year);
                    Dratezo.Business.ClientData.Get().RetireGroup.GetSocailInsurancePensionAll(FamilyMember.Client, 0, start, 5, salaryStandard, ref inc, ref year);
                    DlgResultClient.SetElementValue("RetireYearIncome", inc.ToFN(0));
                    DlgResultClient.SetElementValue("EndYear", year);
                }
                #endregion
                // Checking the client button runs RB_Client_Checked, which binds the client
                // record; the client income is computed before this so the grid shows it.
                RB_Client.IsChecked = true;//只有客户情况下，界面现实客户数据
                #region 配偶社保养老金收入
                if (hasSponse && DlgResultSponse != null)
                {
                    tIncomeYear = DlgResultSponse.Element("RetireYearIncome").ToDouble();
                    if (tIncomeYear <= 0)
                    {
                        int start = DlgResultSponse.Element("SocailStartYear").ToInt32(DateTime.Now.Year);
                        inc = 0;
                        // The variable year still holds the client's end year from the call above;
                        // it is passed by ref again, and its new value is stored as the spouse's
                        // end year.
                        Dratezo.Business.ClientData.Get().RetireGroup.GetSocailInsurancePensionAll(FamilyMember.Sponse, 0, start, 5, salaryStandard, ref inc, ref year);
                        DlgResultSponse.SetElementValue("RetireYearIncome", inc.ToFN(0));
                        DlgResultSponse.SetElementValue("EndYear", year);
                    }
                } 
                #endregion
            }
            catch (Exception ex)
            {
                // A failure during loading is shown and logged, and the records keep whatever was
                // set up before the failure.
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }

        }

        /// <summary>
        /// 客户选择checked
        /// </summary>      
        private void RB_Client_Checked(object sender, RoutedEventArgs e)
        {
            // Rebinding the grid refreshes its text boxes and raises TextChanged; resetting the
            // counter makes TB_SocailChanged skip those events.
            tCount = 0;
            GridData.DataContext = this.DlgResultClient;
            // The income box stays read-only unless the retirement group reports that the client's
            // income needs user input.
            TB_RetireYearIncome.IsReadOnly = !bInputClient;
        }

        /// <summary>
        /// 配偶选中checked
        /// </summary>        
        private void RB_Sponse_Checked(object sender, RoutedEventArgs e)
        {
            tCount = 0;
            GridData.DataContext = DlgResultSponse;
            TB_RetireYearIncome.IsReadOnly = !bInputSponse;
        }

        /// <summary>
        /// 输入条件变化，计算养老金总额
        /// </summary>        
        private void TB_SocailChanged(object sender, TextChangedEventArgs e)
        {
            if (tCount > -1)
            {
                tCount = tCount + 1;
                if (tCount == 3)
                {
                    tCount = -1;
                }
                return;
            }
            // Nothing is computed until a record is bound to the grid.
            if (!(GridData.DataContext is XElement))
            {
                return;
            }
            XElement el = (GridData.DataContext as XElement);
            int year = el.Element("SocailStartYear").ToInt32(DateTime.Now.Year);
            int endYear = 0;
            double banlance = el.Element("Banlance").ToDouble();
            double ngFee = el.Element("NGFee").ToDouble();
            double salaryStandard = el.Element("SalaryStandard").ToDouble();
            double retireYearIncome = 0;
            // The calculation uses the member type of the data currently bound.
            FamilyMember member = (el == DlgResultSponse) ? FamilyMember.Sponse : FamilyMember.Client;
            Dratezo.Business.ClientData.Get().RetireGroup.GetSocailInsurancePensionAll(member, banlance, year, ngFee, salaryStandard, ref retireYearIncome, ref endYear);
            // The computed income, with no decimals, and the end year are stored in whichever
            // record is bound, not always the client's.
            el.SetElementValue("RetireYearIncome", retireYearIncome.ToFN(0));
            el.SetElementValue("EndYear", endYear);
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="el">保存数据</param>        
        /// <param name="member">家庭成员</param>
        private void InitializeResult(ref XElement el, FamilyMember member)
        {
            // The default start year is the member's work year, or the current year when that is
            // unknown or the member is neither client nor spouse.
            int? year = null;
            if (member == FamilyMember.Client)
            {
                year = ClientData.Get().ClientInfo.ClientWorkYears;
            }
            else if (member == FamilyMember.Sponse)
            {
                year = ClientData.Get().ClientInfo.SponseWorkYears;
            }
            int iStart = year ?? DateTime.Now.Year;
            // An empty or missing record is replaced by a full default record: fee 5, zeros
            // elsewhere, and annual growth taken from the client's income growth for either
            // member.
            if (el.IsNullOrEmpty())
            {
                el = new XElement("SocailInsurancePlan",
                                    new XElement("SocailStartYear", iStart),
                                    new XElement("RetireYearIncome", 0),
                                    new XElement("Banlance", 0),
                                    new XElement("SalaryStandard", 0),
                                    new XElement("NGFee", 5),
                                    new XElement("EndYear", 0),
                                    new XElement("AnnualGrowth", ClientData.Get().ClientInfo.ClientIncomeGrowth));
                return;
            }
            else
            {
                // An existing record keeps its values; only a missing start year, fee or balance
                // is filled in.
                if (!el.Element("SocailStartYear").HasValue())
                    el.SetElementValue("SocailStartYear", iStart);
                if (!el.Element("NGFee").HasValue())
                    el.SetElementValue("NGFee", 5);
                if (!el.Element("Banlance").HasValue())
                    el.SetElementValue("Banlance", 0);
            }

        }



    }
}
