/*
 * Asks for a plan's save name, prefilled with the given plan name followed by the current time as
 * yyyyMMddHHmmss. Saving stores the trimmed text in saveName and closes the parent frame with a
 * true result.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using CFP.Infrastructure;
using CFP.Utils;
using FutureWealthCtl;
using Dratezo.FOF.Log;

namespace CFP.Modules.PlanCommon
{
    public partial class SavePlan : DlgBase
    {
        public string saveName = string.Empty;
        public SavePlan(string planName)
        {
            this.InitializeComponent();
            tx_PlanName.Text = planName+DateTime.Now.ToString("yyyyMMddHHmmss");
        }

        protected override void SaveData(object sender, RoutedEventArgs e)
        {
            this.saveName = tx_PlanName.Text.Trim();
            this._parentDialogFrame.DialogResult = true;
        }
    }
}
