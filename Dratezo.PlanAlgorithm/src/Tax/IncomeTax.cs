/*
 * Abstract base for the income tax kinds. Each subclass passes its income and rate table type,
 * sets _tType, and may override how taxable income is formed. GetRatal computes the tax: it takes
 * GetIncomeTax, finds a rate and Banlan for it in the Rate XML, and applies Taxation. GetAfterTax
 * subtracts that tax from gross income and can also subtract the donation balance. A Donation set
 * before these calls reduces taxable income through TaxAfterDonation.
 */
using System;


using System.Xml;
using System.Xml.Linq;
using System.Xml.Serialization;
using Dratezo.Tools;

namespace Dratezo.PlanAlgorithm.Tax
{
    abstract class IncomeTax
    {
        /// <summary>
        /// Held per instance: each constructor sets RType, so every instance keeps its own rate
        /// table.
        /// </summary>
        protected TaxRateParam _Param = new TaxRateParam(RateType.Normal);
        /// <summary>
        /// Gross income, set only in the constructor and never negative.
        /// </summary>
        protected double Total { get;private set; }
        protected TaxType _tType;

        internal TaxType TType
        {
            get { return _tType; }
        }

        /// <summary>
        /// Leave null for no deduction; it must be assigned before GetRatal or GetAfterTax to take
        /// effect.
        /// </summary>
        internal DonationModel Donation;
        protected IncomeTax(double Income, RateType rType)
        {
            // Negative income throws; zero is accepted.
            if (Income < 0)
            {
                throw new ArgumentOutOfRangeException("Argument can't less than zero!");
            }
            this.Total = Income;
            // Sets the rate type for this instance's parameter only.
            _Param.RType = rType;
        }

        internal virtual double GetRatal()
        {
            var taxIncome = GetIncomeTax();

            double banlan = 0;
            double rate = 0;
            rate = GetRate(taxIncome, ref banlan);
            taxIncome = Taxation(taxIncome, rate, banlan);
            return taxIncome;
        }

        internal virtual double GetAfterTax(bool Deducted)
        {
            var after = Total - GetRatal();
            // The donation balance comes off only when Deducted is true; otherwise the result is
            // income less tax.
            if (Deducted && Donation != null)
            {
                after -= Donation.Balance;
            }
            return after;
        }

        internal virtual double GetIncomeTax()
        {
            return TaxAfterDonation(Total);
        }

        internal virtual double GetRate()
        {
            double banlan = 0;
            var taxIncome = GetIncomeTax();
            return GetRate(taxIncome, ref banlan);
        }

        /// <summary>
        /// Walks Rate/Item nodes in order and stops at the first whose Min (inclusive) to Max
        /// (exclusive) contains TaxIncome; a missing bound is open. If none matches, the last
        /// item's values remain. Non-positive income returns 0 without reading the table.
        /// </summary>
        protected virtual double GetRate(double TaxIncome, ref double Banlan)
        {
            Banlan = 0;
            double rateRes = 0;
            double maxres = 0;
            double minres = 0;
            if (TaxIncome <= 0)
            {
                return rateRes;
            }
            XElement ratemodel = _Param.GetValue<XElement>("Rate");

            XmlDocument doc = new XmlDocument();
            try
            {
                doc.LoadXml(ratemodel.ToString());
                XmlNodeList nodeList = doc.SelectNodes("//Rate/Item");

                foreach (XmlNode item in nodeList)
                {
                    rateRes = TaxRateParam.GetValue<double>(item.SelectSingleNode("Val"), 0);
                    Banlan = TaxRateParam.GetValue<double>(item.SelectSingleNode("Balan"), 0);
                    maxres = TaxRateParam.GetValue<double>(item.SelectSingleNode("@Max"), double.NaN);
                    minres = TaxRateParam.GetValue<double>(item.SelectSingleNode("@Min"), double.NaN);

                    // E.g. items [0,1500) and [1500,4500): 1500 is not below the first Max, so it
                    // matches the second.
                    bool aboveMin = double.IsNaN(minres) || (TaxIncome >= minres);
                    bool belowMax = double.IsNaN(maxres) || TaxIncome < maxres;
                    if (aboveMin && belowMax)
                    {
                        break;
                    }

                }
            }
            catch
            {
                // Any exception while parsing or querying the rate XML surfaces as this exception.
                throw new Exception("个人税率配置文件不存在或格式不正确!");
            }
            return rateRes;
        }

        /// <summary>
        /// Tax is income times rate minus Banlan, with negative rate, Banlan and result clamped to
        /// zero; e.g. 3000 × 0.1 − 105 = 195.
        /// </summary>
        protected double Taxation(double TaxMoney, double Rate, double Banlan)
        {
            Banlan = Banlan > 0 ? Banlan : 0;
            Rate = Rate > 0 ? Rate : 0;
            double tmoney = TaxMoney * Rate - Banlan;
            tmoney = tmoney > 0 ? tmoney : 0;
            return tmoney;
        }

        /// <summary>
        /// None leaves the amount unchanged. All deducts the full balance, or gives zero when the
        /// balance exceeds gross Total. Any other type caps the deduction at 30%: amount 1000 with
        /// balance 400 gives 700, and with 200 gives 800.
        /// </summary>
        protected double TaxAfterDonation(double TaxMoney)
        {
            double result = TaxMoney;
            if (Donation != null)
            {
                switch (Donation.Favtype)
                {
                    case DonationType.None:
                        break;
                    case DonationType.All:
                        if (Donation.Balance > Total)
                        {
                            result = 0;
                        }
                        else
                        {
                            result -= Donation.Balance;
                        }

                        break;
                    default:
                        result = Donation.Balance > result * 0.3 ? result * 0.7 : result - Donation.Balance;
                        break;

                }
            }
            return result;
        }
    }
}
