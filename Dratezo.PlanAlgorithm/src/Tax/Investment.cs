/*
 * Taxes financial investment income on the invest rate table, where the rate does not depend on
 * amount brackets but comes from the Rate/Item whose Group attribute equals the TaxType name.
 */
using System;

using System.Xml.Linq;
using System.Xml.XPath;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm.Tax
{
    class Investment : IncomeTax
    {
        internal Investment(double Income, TaxType type)
            : base(Income, RateType.Invest)
        {
            _tType = type;
        }

        protected override double GetRate(double TaxIncome, ref double Banlan)
        {
            double Ratio = 0;
            Banlan = 0;

            // Non-positive income returns a zero rate without touching the table.
            if (TaxIncome <= 0)
            {
                return Ratio;
            }

            try
            {
                XElement ratemodel = _Param.GetValue<XElement>("Rate");
                // Each subclass's TaxType needs a matching Group item, or the lookup fails and
                // surfaces as the exception below.
                XElement item = ratemodel.XPathSelectElement(string.Format("//Rate/Item[@Group='{0}']", this._tType));

                Ratio = TaxFactory.FormatValue<double>(item.Element("Val").Value, 0);
                Banlan = TaxFactory.FormatValue<double>(item.Element("Balan").Value, 0);

            }
            catch
            {
                throw new Exception("个人税率配置文件金融投资项不存在或格式不正确!");
            }

            return Ratio;
        }
    }
}
