using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace Dratezo.PlanAlgorithm.Tax
{
    /// <summary>
    /// The income-tax rate tables. TaxRate holds the whole tax XML (the program loads it from the
    /// Tax system parameter); it has one element per RateType, and RType picks the one that
    /// GetValue reads, e.g. "Rate", "Rate/Base".
    /// </summary>
    public class TaxRateParam : AlgorithmParam
    {
        public static XElement TaxRate { get; set; }

        private RateType _rType;

        /// <summary>
        /// Setting it loads that table.
        /// </summary>
        public RateType RType
        {
            get { return _rType; }
            set
            {
                _rType = value;
                LoadContent();
            }
        }

        public TaxRateParam(RateType rateType)
            : base(ParameterType.TaxRate)
        {
            RType = rateType;
        }

        public override void LoadContent()
        {
            paraXml = TaxRate == null ? null : TaxRate.Element(_rType.ToString());
        }

        /// <summary>
        /// The text of an element or attribute as T, or defaultValue when the node is missing or
        /// its text does not convert.
        /// </summary>
        public static T GetValue<T>(XmlNode node, T defaultValue)
        {
            if (node == null)
            {
                return defaultValue;
            }
            return TaxFactory.FormatValue(node.InnerText, defaultValue);
        }
    }
}
