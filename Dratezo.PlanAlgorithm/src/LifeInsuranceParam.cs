/*
 * Holds the life-insurance algorithm parameters. The caller supplies the financial XML through
 * FinancialParam, and LoadContent adopts it as paraXml, so it must be set before LoadContent runs.
 * FamilyParam and MemberParam are plain data holders, and CPI is fetched through the inherited
 * GetValue with the key CPI.
 */
using System;
using Dratezo.Tools;
using System.Xml.Linq;
using Dratezo.Tools.DataDictionary;

namespace Dratezo.PlanAlgorithm
{
    public  class LifeInsuranceParam : AlgorithmParam
    {
        public LifeInsuranceParam()
            : base(ParameterType.LifeInsurance)
        {

        }
        public XElement FinancialParam { get; set; }

        public override void LoadContent()
        {
            if (FinancialParam == null)
            {
                throw new Exception("set Financial parameter first");
            }
            paraXml = FinancialParam;
        }

        public class FamilyParam
        {
            public double ChildEducation;
            public double Liability;
            public double Financial;
            public double FamilyFee;
        }
        public class MemberParam
        {
            public int Age;
            public int RetireAge;
            public double AnnualIncome;
            public double IncomeGrowth;
            public double AnnualOutcome;
            public double Medical;
            /// <summary>
            /// Defaults to 80 unless the caller sets it.
            /// </summary>
            public int EndYear = 80;
        }

        public double CPI { get { return GetValue<double>("CPI"); } }
    }
}
