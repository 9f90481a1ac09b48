/*
 * Dialog for choosing a priority for each plan in PlanList by clicking one of three named
 * rectangles in that plan's list row. On load it copies each plan's priority into priorityList, at
 * the same index as the plan. Clicks recolour the row and change only that copy. OK writes every
 * copy back through GroupSnapshot.SetPlanPriority and closes with a true result. Cancel closes
 * with false and leaves the plans unchanged. PlanList must be set before the control loads, and
 * ParentDialogFrame must be set before either button is pressed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using CFP.Utils;
using Dratezo.Entity;
using Dratezo.FOF.Log;
using Dratezo.Tools;
using VeldeDex.UI.Controls;
using Dratezo.Business;
using System.Collections.Generic;
using Dratezo.Tools.DataDictionary;

namespace CFP.Modules.PlanView
{
    /// <summary>
    /// PropertyDlg.xaml 的交互逻辑
    /// </summary>
    public partial class PropertyDlg : UserControl, IDialogCtrl
    {
        /// <summary>
        /// 父窗口引用
        /// </summary>
        DialogFrame             _parentDialogFrame;
        /// <summary>
        /// Fill for the unselected priority rectangles; the selected one in a row is painted
        /// Brushes.Red.
        /// </summary>
        System.Windows.Media.SolidColorBrush    brush = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromArgb(255, 214, 181, 188));
        public List<BusinessPlan> PlanList
        {
            get { return _PlanList; }
            set { _PlanList = value; }
        }
        List<BusinessPlan> _PlanList = new List<BusinessPlan>();
        /// <summary>
        /// Pending priority of each plan, kept at the same index as PlanList; it is only written
        /// back to the plans on OK.
        /// </summary>
        List<PlanPriority> priorityList = new List<PlanPriority>();

        /// <summary>
        /// Set by SetPriorty when a click records a priority; this class never resets it.
        /// </summary>
        public bool isModified = false;
        public PropertyDlg()
        {
            InitializeComponent();
        }

        #region IDialogCtrl 成员
        public DialogFrame ParentDialogFrame
        {
            set { _parentDialogFrame = value; }
        }

        public Rectangle ResizeRectangle
        {
            get { return null; }
        }

        public UserControl DialogCtrl
        {
            get { return this; }
        }

        public void ResetFocus()
        {
            
        }
        #endregion

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            PlanTypeName.DataContext = PlanList;
            if (PlanList != null && PlanList.Count > 0)
            {
                // Priority is converted through int to PlanPriority. Each Loaded event appends
                // another full set, so a second load leaves priorityList twice as long as
                // PlanList, and the count check in OK then skips every write-back.
                for (int i = 0; i < PlanList.Count; i++)
                {
                    priorityList.Add((PlanPriority)(int)PlanList[i].Priority);
                }
            }
        }

        private void BTN_OK_Click(object sender, RoutedEventArgs e)
        {
            if (PlanList != null && PlanList.Count > 0)
            {
                for (int i = 0; i < PlanList.Count; i++)
                {
                    // The pending priorities are written back only when both lists have the same
                    // length; otherwise nothing is saved, and the dialog still reports true.
                    if (priorityList != null && priorityList.Count == PlanList.Count)
                        GroupSnapshot.SetPlanPriority(PlanList[i], priorityList[i]);
                }
            }
            // Throws if ParentDialogFrame was never assigned.
            _parentDialogFrame.DialogResult = true;
        }

        private void BTN_Cancel_Click(object sender, RoutedEventArgs e)
        {
            _parentDialogFrame.DialogResult = false;
        }

        private void Rectangle_MouseEnter(object sender, MouseEventArgs e)
        {
        }

        private void Rectangle_MouseLeave(object sender, MouseEventArgs e)
        {
        }

        /// <summary>
        /// 设置方案的优先级
        /// </summary>
        /// <param name="PlanId">方案ID</param>
        /// <param name="priority">优先级 0 非常重要、1 比较重要 2可以删除</param>
        private void SetPriorty(int PlanId, PlanPriority priority)
        {
            try
            {
                // Changes only the pending copy at the index of each plan whose PlanId matches and
                // marks the dialog modified; any exception is swallowed.
                if (PlanList != null && PlanList.Count > 0)
                {
                    for (int i = 0; i < PlanList.Count; i++)
                    {
                        BusinessPlan plan = PlanList[i];

                        if (plan.PlanId == PlanId)
                        {
                            if (priorityList != null && priorityList.Count == PlanList.Count)
                            {
                                priorityList[i] = priority;
                                isModified = true;
                            }
                        }
                    }
                }                                                                                                                  
            }
           catch 
            {
            }
        }

        /// <summary>
        /// 方案优先级变更处理
        /// </summary>
        private void Rectangle_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {

            if (sender == null)
                return;
            Rectangle priorityBtn = (Rectangle)sender;
            // Tag must hold the plan's PlanId as a boxed int or the unboxing cast throws; the
            // rectangle's Name chooses the priority.
            int Id = (int)priorityBtn.Tag;   
            string StrPriority = priorityBtn.Name;
           
            
            
            foreach (object objPlan in this.PlanTypeName.Items)
            {
                BusinessPlan plan = (BusinessPlan)objPlan;
                if (plan != null && plan.PlanId == Id)
                {
                   // All three rectangles of the matching row are looked up by name in the item
                   // template, so the two not clicked can be reset to the plain fill.
                   FrameworkElement item = PlanTypeName.ItemContainerGenerator.ContainerFromItem(objPlan) as FrameworkElement;
                   Rectangle Priority_MustHave = PlanTypeName.ItemTemplate.FindName("Priority_MustHave", item) as Rectangle;
                   Rectangle Priority_BetterHave = PlanTypeName.ItemTemplate.FindName("Priority_BetterHave", item) as Rectangle;
                   Rectangle Priority_CanDelete = PlanTypeName.ItemTemplate.FindName("Priority_CanDelete", item) as Rectangle;

                   // If any of the three rectangles is not found, nothing is repainted and no
                   // priority is recorded.
                   if (Priority_MustHave != null && Priority_BetterHave != null && Priority_CanDelete != null)
                   {
                       var priority = plan.Priority;
                       if (StrPriority == "Priority_MustHave")
                       {
                           Priority_MustHave.Fill = Brushes.Red;
                           Priority_BetterHave.Fill = brush;                        
                           Priority_CanDelete.Fill = brush;
                           // For example, clicking Priority_MustHave on plan 7 paints that
                           // rectangle red, paints the other two with brush, and stores MustHave
                           // in plan 7's slot of priorityList.
                           SetPriorty(plan.PlanId, PlanPriority.MustHave);
                       }
                       else if (StrPriority == "Priority_BetterHave")
                       {
                           Priority_MustHave.Fill = brush;
                           Priority_BetterHave.Fill = Brushes.Red;
                           Priority_CanDelete.Fill = brush;
                           SetPriorty(plan.PlanId, PlanPriority.BetterHave);
                       }
                       else if (StrPriority == "Priority_CanDelete")
                       {
                           Priority_MustHave.Fill = brush;
                           Priority_BetterHave.Fill = brush;
                           Priority_CanDelete.Fill = Brushes.Red;
                           SetPriorty(plan.PlanId, PlanPriority.CanDelete);
                       }
                   }
                }                
            }
           

        }

        /// <summary>
        /// 加载时处理优先级的默认显示
        /// </summary>
        private void Rectangle_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender == null)
                    return;
                // Each rectangle paints itself red only when its Name matches the plan's stored
                // priority. It reads plan.Priority rather than priorityList, so it shows the saved
                // value, and a rectangle that does not match keeps its fill from the XAML.
                Rectangle priorityBtn = (Rectangle)sender;
                int ICON_Id = (int)priorityBtn.Tag;
                string StrPriorityStr = priorityBtn.Name;
                if (PlanList != null && PlanList.Count > 0)
                {

                    for (int i = 0; i < PlanList.Count; i++)
                    {
                        BusinessPlan plan = PlanList[i];
                        if (plan != null && plan.PlanId == ICON_Id)
                        {
                            PlanPriority priority = (PlanPriority)plan.Priority;
                            switch (priority)
                            {
                                case PlanPriority.MustHave:
                                    if (StrPriorityStr == "Priority_MustHave")
                                    {
                                            priorityBtn.Fill = Brushes.Red;
                                    }
                                       
                                    break;
                                case PlanPriority.BetterHave:
                                    if (StrPriorityStr == "Priority_BetterHave")
                                    {
                                        priorityBtn.Fill = Brushes.Red;
                                    }
                                        
                                    break;
                                case PlanPriority.CanDelete:
                                    if (StrPriorityStr == "Priority_CanDelete")
                                    {
                                        priorityBtn.Fill = Brushes.Red;
                                    }
                                    
                                    break;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are shown through the debug helper and logged, not rethrown, so one
                // faulty rectangle does not stop the others from loading.
                ex.ShowDebugException();
                Logger.GetLogger().Error(ex);
            }

        }
    }
}
