/*
 * Dialog for postponing consumption plans. It reads the car and house plans that a PlanAdjust
 * allows to be adjusted and turns each plan's start year into the client's age in that year. It
 * keeps two ages per plan in dependency properties: the age before any earlier delay and the
 * current age. Load can then overwrite the current ages, and the two buttons add three years to a
 * text box. CheckUserInput accepts the input only when each enabled box holds a whole number no
 * lower than the client's age this year.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using CFP.Utils;

namespace CFP.Modules.OverAllPlan
{
    /// <summary>
    /// 消费延后计划
    /// </summary>
    public partial class DelayConsumer : DlgBase
    {
        /// <summary>
        /// 构造函数
        /// </summary>
        public DelayConsumer(Dratezo.Business.PlanAdjust adjust)
        {
            // InitializeComponent must run before InitialData, because InitialData sets IsEnabled
            // on the named controls created from XAML.
            InitializeComponent();
            InitialData(adjust);
        }

        #region 属性相关
        /// <summary>
        /// Lowest age CheckUserInput accepts. InitialData sets it to the current year minus the
        /// birth year, so a client born 44 calendar years ago gets 44 whether or not the birthday
        /// has passed.
        /// </summary>
        private int MinAge
        {
            get
            {
                return (int)GetValue(MinProperty);
            }
            set
            {
                SetValue(MinProperty, value);
            }
        }

 
        internal static readonly DependencyProperty MinProperty =
            DependencyProperty.Register("MinAge", typeof(int), typeof(DelayConsumer));
 
        /// <summary>
        /// House-purchase age before any earlier delay. It stays null when no house plan can be
        /// adjusted, and InitialData then disables the house section.
        /// </summary>
        private int? oHouseAge
        {
            get
            {
                return (int?)GetValue(HouseAgeProperty);
            }
            set
            {
                SetValue(HouseAgeProperty, value);
            }
        }
        internal static readonly DependencyProperty HouseAgeProperty =
            DependencyProperty.Register("oHouseAge", typeof(int?), typeof(DelayConsumer));


        //原来的
        private int? oCarAge
        {
            get
            {
                return (int?)GetValue(CarAgeProperty);
            }
            set
            {
                SetValue(CarAgeProperty, value);
            }
        }
        /// <summary>
        /// Backs oCarAge, the car-purchase age before any earlier delay. It stays null when no car
        /// plan can be adjusted, and CarContent is then disabled.
        /// </summary>
        internal static readonly DependencyProperty CarAgeProperty =
            DependencyProperty.Register("oCarAge", typeof(int?), typeof(DelayConsumer));

        /// <summary>
        /// Current house-purchase age. Only this class can set it, either from the plan's BeginYear
        /// in InitialData or from Load.
        /// </summary>
        internal int? HouseAge
        {
            get
            {
                return (int?)GetValue(HouseProperty);
            }
            private set
            {
                SetValue(HouseProperty, value);
            }
                
        }
        internal static readonly DependencyProperty HouseProperty =
            DependencyProperty.Register("HouseAge", typeof(int?), typeof(DelayConsumer));
        /// <summary>
        /// Current car-purchase age, set the same way as HouseAge.
        /// </summary>
        internal int? CarAge
        {
            get
            {
                return (int?)GetValue(CarProperty);
            }
            private set
            {
                SetValue(CarProperty, value);
            }
        }
        internal static readonly DependencyProperty CarProperty =
            DependencyProperty.Register("CarAge", typeof(int?), typeof(DelayConsumer));
        #endregion  属性

        #region 方法
        /// <summary>
        /// Returns early when adjust is null or has no adjustable consumer plans. All ages then
        /// stay null and the controls keep the enabled state they had from XAML.
        /// </summary>
        private void InitialData(Dratezo.Business.PlanAdjust adjust)
        {
            if (adjust == null)
            { return; }
            MinAge = DateTime.Today.Year - ClientData.Get().ClientInfo.ClientBirth.Year;
            List<BusinessPlan> consumeplan = adjust.GetCanAdjustConsumerPlans();
            if (consumeplan == null || consumeplan.Count < 1)
            { return; }
            int birthyear = ClientData.Get().ClientInfo.ClientBirth.Year;
            // Only Car and House plans are read. If several plans share a type, the last one in
            // the list sets the values.
            foreach (var plan in consumeplan)
            {
                PlanType type = (PlanType)plan.PlanTypeId;
                if (type == PlanType.Car)
                {
                    // A BeginYear_old of zero is treated as having no earlier value, so the
                    // original age falls back to the current BeginYear. For a client born in year
                    // B, BeginYear_old B+45 and BeginYear B+50 give oCarAge 45 and CarAge 50. With
                    // BeginYear_old 0, both ages are 50.
                    int old = plan.GetItem<int>("//BeginYear_old");
                    if (old == 0)
                    {
                        oCarAge = plan.GetItem<int>("//BeginYear") - birthyear;
                    }
                    else
                    {
                        oCarAge = old - birthyear;
                    }
                    CarAge = plan.GetItem<int>("//BeginYear") - birthyear;
                }
                else if (type == PlanType.House)
                {
                    int old = plan.GetItem<int>("//BeginYear_old");
                    if (old == 0)
                    {
                        oHouseAge = plan.GetItem<int>("//BeginYear") - birthyear;
                    }
                    else
                    {
                        oHouseAge = old - birthyear;
                    }
                    HouseAge = plan.GetItem<int>("//BeginYear") - birthyear;
                }
            }
            // Each section, and the OK button, is enabled only when a matching plan was found in
            // the loop above.
            CarContent.IsEnabled = oCarAge.HasValue;
            HouseContent.IsEnabled = oHouseAge.HasValue;
            BtnOK.IsEnabled = oCarAge.HasValue || oHouseAge.HasValue;
        }
        /// <summary>
        /// Overwrites the current ages with values from the caller. A null argument leaves that age
        /// as it was.
        /// </summary>
        internal void Load(int? eHouseAge, int? eCarAge)
        {
            if (eHouseAge.HasValue)
            {
                HouseAge = eHouseAge;
            }
            if (eCarAge.HasValue)
            {
                CarAge = eCarAge;
            }
        }
        /// <summary>
        /// Checks the house box first and checks the car box only if the house box passed, so at
        /// most one tip is shown. A disabled box is skipped, and with both boxes disabled the
        /// result is true. With MinAge 44, "43" or "abc" fails and "44" passes.
        /// </summary>
        protected override bool CheckUserInput(bool showTip)
        {
            bool valid = true;
            int minage = MinAge;
            int temp = 0;
            if (HouseDelay.IsEnabled)
            {
                valid = int.TryParse(HouseDelay.Text, out temp) && !(temp < minage);
                if (!valid)
                {
                    if (showTip)
                    {
                        HouseDelay.ShowTips();
                    }
                }
            }
            if (valid && CarDelay.IsEnabled)
            {
                valid = int.TryParse(CarDelay.Text, out temp) && !(temp < minage);
                if (!valid)
                {
                    if (showTip)
                    {
                        CarDelay.ShowTips();
                    }
                }
            }
            return valid;
        }
        #endregion 方法
        #region 按钮
        //自动延后买房的按钮
        private void AddThreeDelayouse(object sender, System.Windows.RoutedEventArgs e)
        {
            Change3Step(HouseDelay);
        }
        //自动延后买车的按钮
        private void AddThreeDelayCar(object sender, System.Windows.RoutedEventArgs e)
        {
            Change3Step(CarDelay);
        }
        //将文本框中的年龄加3
        private void Change3Step(TextBox txt)
        {
            // Text that is not a whole number parses as 0 and becomes "3"; "44" becomes "47". The
            // result is not checked against MinAge here.
            int value = 0;
            int.TryParse(txt.Text, out value);
            value += 3;
            txt.Text = value.ToString();
        }
        #endregion
    }
}
