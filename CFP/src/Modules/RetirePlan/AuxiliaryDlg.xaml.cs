/*
 * Edits two subsidy XML records, one for the client and one for the spouse, each holding
 * AnnualPay, InvestReturn and Account. On load, empty records get blank templates, and the client
 * radio button is selected. The radio buttons' Checked handlers switch the grid's DataContext
 * between the two records.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Xml.Linq;

using Dratezo.Business;

using CFP.Utils;

namespace CFP.Modules.RetirePlan
{
	/// <summary>
	/// 补贴选择界面
	/// </summary>
	public partial class AuxiliaryDlg : DlgBase
	{
		public XElement DlgResultClient; // 客户Client的补贴设置
		public XElement DlgResultSponse; // 配偶的补贴设置

		#region DlgBase 继承实现
		protected override bool CheckUserInput(bool showTip)
		{
			bool b_1 = true;
			bool b_2 = true;
			bool hasData = false;// 轮到 RB_Sponse 时，Sponse 是否已经有数据

			// When the client is shown, the spouse record is checked, and vice versa.
			XElement gridData = this.RB_Client.IsChecked.Value ? this.DlgResultSponse : this.DlgResultClient;
			if (gridData.NotNullOrEmpty())
			{
				hasData = (gridData.Element("Account").ToInt32(-1) > 0 && gridData.Element("AnnualPay").ToInt32(-1) > 0)
					? true : false;
			}

			// Example: an empty txtAcount gives -1, so it passes only if the other record's
			// Account and AnnualPay are both above zero.
			b_1 = this.txtAcount.Text.ToDouble(-1) > 0 ? true : hasData;
			if (!b_1)
			{
				if (showTip)
					ToolTipExtensions.ShowTips(this.txtAcount);
				return b_1;
			}
			b_2 = this.txtAnnualPay.Text.ToDouble(-1) > 0 ? true : hasData;

			if (!b_2)
			{
				if (showTip)
					ToolTipExtensions.ShowTips(this.txtAnnualPay);
				b_1 = b_2;
			}
			return b_1;
		}
		#endregion

		#region Constructors
		public AuxiliaryDlg()
		{
			InitializeComponent();
		}
		#endregion

		private void RB_Client_Checked(object sender, RoutedEventArgs e)
		{
			this.GridData.DataContext = this.DlgResultClient;
		}

		private void RB_Sponse_Checked(object sender, RoutedEventArgs e)
		{
			this.GridData.DataContext = this.DlgResultSponse;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (this.DlgResultClient.IsNullOrEmpty())
				this.DlgResultClient = GetXml();

			if (this.DlgResultSponse.IsNullOrEmpty())
				this.DlgResultSponse = GetXml();

			// This raises RB_Client_Checked, binding the grid to the client record once both
			// records exist.
			this.RB_Client.IsChecked = true;

			if (!ClientManager.HasSponse())
				this.RB_Sponse.Visibility = System.Windows.Visibility.Hidden;
		}

		XElement GetXml()
		{
			return new XElement("DCPlan", 
				new XElement("AnnualPay"),
				new XElement("InvestReturn"),
				new XElement("Account")
				);
		}
	}
}
