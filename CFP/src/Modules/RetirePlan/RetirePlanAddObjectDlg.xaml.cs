/*
 * Dialog for adding or editing one auxiliary retirement investment account, held as an XElement.
 * Load fills the controls from the element, or from a new default element when none is given, and
 * keeps it in _DataElement. CheckUserInput validates the controls and writes their values back
 * into that same element, so Load must run first. Ages in the UI are converted to and from
 * calendar years with the client's birth year from ClientData. The amount is entered either as a
 * future value, stored as typed, or as a present value grown by CPI up to the start age.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;
using Dratezo.Business;
using Dratezo.PlanAlgorithm;
using Dratezo.Tools.DataDictionary;
using CFP.Utils;

namespace CFP.Modules.RetirePlan
{
    /// <summary>
    /// 退休计划附属账户窗口.xaml 的交互逻辑
    /// </summary>
    public partial class RetirePlanAddObjectDlg : DlgBase
    {
        public RetirePlanAddObjectDlg()
            : base()
        {
            InitializeComponent();
            // The plan type list is built from the AuxiliaryPlanType enum, and the future-value
            // option starts selected.
            ComboBoxOP.BindComboBoxItems(typeof(AuxiliaryPlanType), ObjectType);
            this.radiofeature.IsChecked = true;
        }
        #region Override form base class
        internal override void Load(System.Xml.Linq.XElement data)
        {
            if (data == null)
            {
                data = new XElement("RetireAuxiliaryPlan",
                    new XElement("PlanType", AuxiliaryPlanType.进取型.GetDescription()),
                    new XElement("BeginYear", DateTime.Now.Year),
                    new XElement("NeedYears", 5),
                    new XElement("AnnualMoney", 1000),
                    new XElement("AnnualGrowth", 0)
                    );
            }

            // 保存值到属性供检验或保存时使用
            _DataElement = data;

            //填写控件
            featurevalue.Text = _DataElement.Element("AnnualMoney").ToDouble().ToMoney();
            // BeginYear is shown as an age. For example, begin year 2040 for a client born in 1980
            // displays 60.
            beginage.Text = (_DataElement.Element("BeginYear").ToInt32() - ClientData.Get().ClientInfo.ClientBirth.Year).ToString();
            needYears.Text = _DataElement.Element("NeedYears").ToInt32().ToString();
            ObjectType.SelectedIndex = _DataElement.Element("PlanType").ToInt32();
            //填宽增长率为CPI
            var cpi = ParamManager.GetItem<double>(ParamType.Rate, "CPI");
            // AnnualGrowth is replaced with the CPI rate on every load, whatever the element held.
            _DataElement.SetElementValue("AnnualGrowth", cpi);
        }


        //检查并保存控件输入
        protected override bool CheckUserInput(bool showTip)
        {
            #region 主投资账户设置

            #region 开户年龄
            //END年龄
            DateTime birth = ClientData.Get().ClientInfo.ClientBirth;
            int birthYear = birth.Year;
            // Age is counted by calendar year only; the birth month and day are ignored.
            int age = DateTime.Today.Year - birthYear;
            int beginAge = beginage.Text.ToInt32(-1);
            // An unparseable start age becomes -1 and fails this check. Checks return at the first
            // failing field, so values already validated, such as BeginYear, stay written to
            // _DataElement even when a later field fails.
            if (beginAge >= age)
            {
                _DataElement.SetElementValue("BeginYear", beginAge + birthYear);
            }
            else
            {
                if (showTip)
                    beginage.ShowTips();
                return false;
            }
            #endregion

            #region 投资时间
            //投资时间
            int needyear = needYears.Text.ToInt32(-1);
            // Zero, negative or unparseable years are rejected.
            if (needyear > 0)
            {
                _DataElement.SetElementValue("NeedYears", needyear);
            }
            else
            {
                if (showTip)
                    needYears.ShowTips();
                return false;
            }
            #endregion

            #region 投资金额
            //投资金额
            double INVMoney = 0;
            if (radionow.IsChecked.Value)
            {
                INVMoney = nowvalue.Text.TryTrim().ToDouble();
                if (INVMoney < 1)
                {
                    if (showTip)
                        nowvalue.ShowTips();
                    return false;
                }
                else
                {
                    //计算远期值
                    var cpi = ParamManager.GetItem<double>(ParamType.Rate, "CPI");
                    // The present amount is compounded at CPI over the years between the current
                    // age and the start age. For example, start age 60 at current age 45 gives 15
                    // years.
                    INVMoney = RegularInvestment.GetFurtureMoney(INVMoney, cpi, beginAge - age);
                    _DataElement.SetElementValue("AnnualMoney", INVMoney);
                }
            }
            else
            {
                INVMoney = featurevalue.Text.ToDouble();
                if (INVMoney < 1)
                {
                    if (showTip)
                        featurevalue.ShowTips();
                    return false;
                }
                _DataElement.SetElementValue("AnnualMoney", INVMoney);
            }
            #endregion
            
            // PlanType is stored as the selected index of the combo box.
            _DataElement.SetElementValue("PlanType", ObjectType.SelectedIndex);

            #endregion
            return true;
        }
        #endregion
    }
}
