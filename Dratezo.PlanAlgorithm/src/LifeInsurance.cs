/*
 * Estimates life-insurance coverage for a couple in three ways. The first is the present value of
 * future income minus spending until retirement. The second is the survivor's shortfall, built
 * from the spouse's income and outlay plus family items. The third is a plain multiple of annual
 * income. The member and family parameters are set through write-only properties before the
 * getters are called, and any that are missing make the affected result 0. Rates are adjusted for
 * CPI from the parameter object, which the constructor loads once.
 */
using Microsoft.VisualBasic;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 寿险测算
    /// </summary>
    public class LifeInsurance
    {
        private LifeInsuranceParam.FamilyParam _familyParam;
        private LifeInsuranceParam.MemberParam _myParam;
        private LifeInsuranceParam.MemberParam _sponseParam;
        /// <summary>
        /// This initializer is always replaced by the constructor argument.
        /// </summary>
        private LifeInsuranceParam _parm = new LifeInsuranceParam();
        public LifeInsurance(LifeInsuranceParam param)
        {
            _parm = param;
            // Loading here makes CPI available before any calculation runs.
            _parm.LoadContent();
        }
        public LifeInsuranceParam.FamilyParam FamilyParam
        {
            set { _familyParam = value; }
        }
        public LifeInsuranceParam.MemberParam MyParam
        {
            set { _myParam = value; }
        }
        public LifeInsuranceParam.MemberParam SponseParam
        {
            set { _sponseParam = value; }
        }
        public double GetMyIncomeInsurance()
        {
            return GetPVForIncome(_myParam);
        }
        public double GetSponseIncomeInsurance()
        {
            return GetPVForIncome(_sponseParam);
        }
        public double GetMyForSponseInsurance()
        {
            return GetPVForTestament(_myParam, _sponseParam, _familyParam);
        }
        public double GetSponseForMyInsurance()
        {
            return GetPVForTestament(_sponseParam, _myParam, _familyParam);
        }
        public double GetMySimpleInsurance(int multivalue)
        {
            return MultipleIncome(_myParam, multivalue);
        }
        public double GetSponseSimpleInsurance(int multivalue)
        {
            return MultipleIncome(_sponseParam, multivalue);
        }
        private double GetPVForIncome(LifeInsuranceParam.MemberParam parm)
        {
            if (parm == null)
            {
                return 0;
            }
            //家庭支柱的收入支出现值
            //要保证收入和支出两个依照实际情况算出的年份基数一样
            int year = parm.RetireAge - parm.Age;
            // Income growth is converted to a real rate. For example, growth 0.05 and CPI 0.03
            // give 0.02 / 1.03 ≈ 0.0194.
            double incomeRate =( parm.IncomeGrowth-_parm.CPI)/( 1+_parm.CPI);
            double incomePv = Financial.PV(incomeRate, year, -parm.AnnualIncome, 0, DueDate.EndOfPeriod);
            // Income and outcome use the same rate and year count, so the difference equals the
            // present value of the yearly surplus paid at each period end. Negating the payment
            // makes each PV positive.
            double outcomePv = Financial.PV(incomeRate, year, -parm.AnnualOutcome, 0, DueDate.EndOfPeriod);
            return incomePv-outcomePv;
        }
        private double GetPVForTestament(LifeInsuranceParam.MemberParam person, LifeInsuranceParam.MemberParam spouse, LifeInsuranceParam.FamilyParam family)
        {
            if (person == null || spouse == null || family == null)
            {
                return 0;
            }
            //计算保险

            //配偶收支现值
            int yearsToRetire = spouse.RetireAge - spouse.Age;
            // Spouse income is counted only until the spouse retires, while spouse outlay runs for
            // EndYear - Age years.
            int yearsToEnd = spouse.EndYear - spouse.Age;
            double result = 0;
            {
                // The discount rate uses the insured person's IncomeGrowth, not the spouse's.
                double rate = (person.IncomeGrowth - _parm.CPI) / (1 + _parm.CPI);
                double spouseIncomePv = Financial.PV(rate, yearsToRetire, -spouse.AnnualIncome, 0, DueDate.EndOfPeriod);
                double spouseOutcomePv = Financial.PV(rate, yearsToEnd, -spouse.AnnualOutcome, 0, DueDate.EndOfPeriod);
                // Need is spouse outlay PV plus ChildEducation, Liability and the person's
                // Medical, minus family Financial and spouse income PV.
                result = spouseOutcomePv + family.ChildEducation + family.Liability + person.Medical - family.Financial - spouseIncomePv; 
            }
            // A negative need is reported as no coverage.
            result = result<0?0:result;
            return result;
        }
        private double MultipleIncome(LifeInsuranceParam.MemberParam person, double multiple)
        {
            if (person == null)
            {
                return 0;
            }
            // Public callers pass an int multiple; for example, income 200000 × 5 gives 1000000.
            return person.AnnualIncome * multiple;
        }
    }
}
