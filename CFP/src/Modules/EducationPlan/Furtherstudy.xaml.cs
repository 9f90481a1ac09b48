using System;
using System.Windows;
using System.Xml.Linq;
using CFP.Utils;
using Dratezo.Business;

namespace CFP.Modules.EducationPlan
{
    /// <summary>
    /// One further-study row of the client or the spouse: what, from which year, for how many years
    /// and at what yearly fee.
    /// </summary>
    public partial class Furtherstudy : DlgBase
    {
        public Furtherstudy()
        {
            InitializeComponent();
            if (!ClientManager.HasSponse())
                SponseItem.Visibility = Visibility.Collapsed;
        }

        internal override void Load(XElement data)
        {
            base.Load(data ?? new XElement("FurtherStudy",
                new XElement("Type", "Client"),
                new XElement("Name"),
                new XElement("BeginYear", DateTime.Now.Year),
                new XElement("Years", 1),
                new XElement("AnnualPay", 0)));
        }

        protected override bool CheckUserInput(bool showTip)
        {
            // a study already under way stays; one already over is no plan
            if (txtBeginYear.Text.ToInt32() + txtYears.Text.ToInt32() <= DateTime.Now.Year)
            {
                if (showTip) txtBeginYear.ShowTips();
                return false;
            }
            if (txtYears.Text.ToInt32() < 1)
            {
                if (showTip) txtYears.ShowTips();
                return false;
            }
            if (txtAnnualPay.Text.ToDouble() <= 0)
            {
                if (showTip) txtAnnualPay.ShowTips();
                return false;
            }
            return true;
        }
    }
}
