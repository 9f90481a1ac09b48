/*
 * Data holder for one income item's type, pre-tax and after-tax amounts and donation; Clone makes
 * a memberwise copy.
 */
using System;
using Dratezo.PlanAlgorithm.Tax;

namespace Dratezo.PlanAlgorithm
{
    public class TaxItem
    {
        /// <summary>
        /// Defaults to Thirty; the getter is internal, so outside the assembly the value can only
        /// be set.
        /// </summary>
        private DonationType _donationType = DonationType.Thirty;

        public TaxType Type { get; set; }
        public double PreTax { get; set; }
        public double AfterTax { get; set; }

        public double DonationAmount { get; set; }

        public DonationType DonationType
        {
            set { _donationType = value; }
            internal get { return _donationType; }
        }
        public TaxItem Clone()
        {
            return MemberwiseClone() as TaxItem;
        }
    }
}
