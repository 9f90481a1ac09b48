/*
 * Works out the five insurances and housing fund contributions for a city and year. It converts
 * salary to take-home pay and back, projects yearly balances of the personal pension and housing
 * fund accounts, and projects yearly pension payments. Each public calculation makes
 * SocialInsuranceParam run InitRate before rates are read from its _citypParm; the average social
 * salary comes from GetAverageSalary. Contribution bases are clamped to 60%–300% of that average
 * throughout. Both pension methods build on GetLifeInsuranceCash and take its last balance as the
 * account at retirement.
 */
using System;
using System.Collections.Generic;

namespace Dratezo.PlanAlgorithm
{
    /// <summary>
    /// 五险一金计算类
    /// </summary>
    public class SocailInsurance
    {
        /// <summary>
        /// The parameter object belongs to this instance; constructing a new SocailInsurance
        /// does not change the rates used by other instances.
        /// </summary>
        private SocialInsuranceParam _InsuranceParam = new SocialInsuranceParam();

        /// <summary>
        /// 保险计算类构造函数
        /// </summary>
        /// <param name="param">五险一金参数类</param>
        public SocailInsurance(SocialInsuranceParam param)
        {
            // LoadContent runs on every construction, after the field is set, so the
            // new parameters are loaded before any calculation uses them.
            _InsuranceParam = param;
            _InsuranceParam.LoadContent();
        }

        /// <summary>
        /// 01.根据工资(税前),计算社保费后的余额
        /// </summary>
        /// <param name="CityId">城市代码</param>
        /// <param name="Year">年份</param>
        /// <param name="Salary">税前工资</param>
        /// <returns></returns>
        public double GetAfter4Insurance(int CityId, int Year, double Salary)
        {
            // Zero passes for all three arguments; only negative values throw.
            if( CityId<0 || Year <0 || Salary < 0.0 )
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            double AfterSalary=0.0;
            double socialSalary = 0.0;
            double social4Salary = 0.0;

            // Rates are initialised on every call for the given CityId and Year.
            _InsuranceParam.InitRate(CityId, Year);
            CityInsuranceParm param = _InsuranceParam._citypParm;

            // 社保计算基数:社平工资
            socialSalary = _InsuranceParam.GetAverageSalary(CityId, Year);

            // Worked example: with an average salary of 5000 the base is clamped to 3000..15000. A
            // salary of 2000 pays on 3000 and a salary of 20000 pays on 15000. With MySocialSum
            // 0.1, a salary of 2000 leaves 2000 - 300 = 1700.
            social4Salary = Math.Max(Salary, socialSalary * 0.6);

            social4Salary = Math.Min(social4Salary, socialSalary * 3);

            // Only the employee's total rate MySocialSum is deducted. Because the 60% floor
            // applies, a very low salary can yield a negative result.
            AfterSalary = Salary - social4Salary * param.MySocialSum;
            
            return AfterSalary;
        }

        /// <summary>
        /// 根据社保费后的实际手中余额,计算保险前的工资
        /// </summary>
        /// <param name="CityId">城市代码</param>
        /// <param name="Year">年份</param>
        /// <param name="Surplus">余留.额</param>
        /// <returns></returns>
        public double GetBefore4Insurance(int CityId, int Year, double Surplus)
        {
            if (CityId < 0 || Year < 0 || Surplus < 0.0)
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            double BeforeSalary=0.0;
            double SocialSalary = 0.0;

            // 计算基数
            _InsuranceParam.InitRate(CityId, Year);
            CityInsuranceParm param = _InsuranceParam._citypParm;

            // 社保计算基数:社平工资
            SocialSalary = _InsuranceParam.GetAverageSalary(CityId, Year);

            // toSoialSalary is the take-home pay at exactly the 60% floor. toSoialSalary5 is the
            // take-home pay at the 300% ceiling, since 3 / 0.6 = 5. These two thresholds split the
            // inverse into the three clamped cases of GetAfter4Insurance.
            double toSoialSalary = SocialSalary *0.6* (1 - param.MySocialSum);
            double toSoialSalary5 = toSoialSalary * 5;
            // Example with average 5000 and MySocialSum 0.1: the thresholds are 2700 and 13500. A
            // surplus of 2000 gives 2300, which GetAfter4Insurance turns back into 2300 - 300 =
            // 2000. A surplus of 9000 gives 9000 / 0.9 = 10000, which maps back to 9000.
            if (Surplus <= toSoialSalary)
            {
                // 低于缴费基数下限
                BeforeSalary = Surplus + SocialSalary*0.6 * param.MySocialSum;
            }
            else if (Surplus > toSoialSalary && Surplus <= toSoialSalary5)
            {
                // 缴费基数下限与上限之间
                BeforeSalary = Surplus / (1 - param.MySocialSum);
            }
            else
            {
                // 高于缴费基数上限
                BeforeSalary = Surplus + SocialSalary*3 * param.MySocialSum;
            }
            
            return BeforeSalary;
        }

        /// <summary>
        /// 02.根据个人保险缴费计算个人寿险账户资金
        /// </summary>
        /// <param name="CityId">城市代码</param>
        /// <param name="Year">年份</param>
        /// <param name="Banlance">账户资金基础</param>
        /// <param name="Salary">当年工资基础(元年)</param>
        /// <param name="SalaryGrowth">工资增长率</param>
        /// <param name="WorkYears">工作年限</param>
        /// <param name="RetireYears">退休年限</param>
        /// <returns></returns>
        public List<double> GetLifeInsuranceCash(int CityId, int Year, double Banlance, double Salary, double SalaryGrowth, int WorkYears, int RetireYears)
        {
            if (CityId < 0 || Year < 0 || Salary < 0.0 || WorkYears < 0 || RetireYears < 0 || SalaryGrowth<0 )
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            // 计算工作阶段的各年账户金额
            return GetInsuranceList(CityId, Year, Banlance, Salary, SalaryGrowth, WorkYears, RetireYears, SocailInsuranceType.MyLife);
        }

        /// <summary>
        /// 03.根据个人保险缴费计算个人住房公积金账户资金
        /// </summary>
        /// <param name="CityId"></param>
        /// <param name="Year">年份</param>
        /// <param name="Banlance">账户资金基础</param>
        /// <param name="Salary">当年工资基础(元年)</param>
        /// <param name="SalaryGrowth">工资增长率</param>
        /// <param name="WorkYears">工作年限</param>
        /// <param name="RetireYears">退休年限</param>
        /// <returns></returns>
        public List<double> GetHouseFundCash(int CityId, int Year, double Banlance, double Salary, double SalaryGrowth, int WorkYears, int RetireYears)
        {
            if (CityId < 0 || Year < 0 || Salary < 0.0 || WorkYears < 0 || RetireYears < 0 || SalaryGrowth < 0)
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            // 计算工作阶段的各年账户金额
          
            return GetInsuranceList(CityId, Year, Banlance, Salary, SalaryGrowth, WorkYears, RetireYears, SocailInsuranceType.MyHouseFund);
        }

        /// <summary>
        /// 04.根据个人保险缴费以及其他参数计算个人社会统筹养老金额
        /// </summary>
        /// <param name="CityId">城市代码</param>
        /// <param name="Banlance">账户资金基础</param>
        /// <param name="Salary">当年工资基础(元年)</param>
        /// <param name="SalaryGrowth">工资增长率</param>
        /// <param name="NGFee">额外补充费用基数</param>
        /// <param name="WorkStartYear">工作开始年份</param>
        /// <param name="SocailStartYear">开始个人社会统筹年份</param>
        /// <param name="RetireYears">退休年限</param>
        /// <param name="BirthYear">出生年份</param>
        /// <returns></returns>
        public List<double> GetPensionForAll(int CityId, double Banlance, double Salary, double SalaryGrowth, double NGFee, int WorkStartYear, int SocailStartYear, int RetireYears, int BirthYear)
        {
            if (CityId < 0 || WorkStartYear < 0 || Salary < 0.0 || RetireYears < 0 || BirthYear < 1900 || SalaryGrowth < 0)
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            List<double> NPList = new List<double>();
            // The current calendar year from DateTime.Now anchors the projection, so the result
            // depends on the system clock rather than on a Year argument.
            int theYear = DateTime.Now.Year;
            
            // 得到个人账户的积累情况
            List<double> SktList = GetLifeInsuranceCash(CityId, theYear,Banlance,Salary,SalaryGrowth,0,RetireYears);
            // GetLifeInsuranceCash is called with WorkYears 0, so its list covers only the
            // RetireYears future years and starts from the passed Banlance as the existing
            // account.
            if (SktList == null)
            {
                return NPList;
            }

            int countYear = SktList.Count;
            if (countYear < 1)
            {
                return NPList;
            }

            // 已经缴费年限
            int theCtYears = theYear - SocailStartYear + RetireYears;

            // 现年龄
            int myAge = theYear - BirthYear;

            // 退休年龄
            int retireAge = myAge + RetireYears;

            // theCtYears counts contribution years from SocailStartYear up to retirement. For
            // example, contributions that began 14 years ago with 10 years left give 24. Banlance
            // is then replaced by the projected account balance at retirement.
            Banlance = SktList[countYear - 1];

            // 社平工资
            double SocialSalary = _InsuranceParam.GetAverageSalary(CityId, theYear);

            // 【1】缴费年限不足(1998年及以前参加工作不足10年,之后参加工作不足15年),只发放个人账户累计额
            if ((WorkStartYear <= 1998 && theCtYears < 10) || (WorkStartYear > 1998 && theCtYears < 15))
            {
                // In this case the result is a single lump-sum entry rather than one entry per
                // retired year.
                NPList.Add(Banlance);
            }
            else
            {
                // 需要计发的月数
                int ExpectedLiveMonths = 0;
                int SalaryMonths = 0;
                // The value handed to GetPensionMonths is the retirement age clamped to 40..70.
                // For example, 65 stays 65 and 75 becomes 70.
                ExpectedLiveMonths = Math.Max(retireAge, 40);
                ExpectedLiveMonths = Math.Min(ExpectedLiveMonths, 70);

                SalaryMonths = _InsuranceParam.GetPensionMonths(ExpectedLiveMonths); // 计发月数

                // A month count below 1 ends the calculation with an empty list before the count
                // is used as a divisor.
                if (SalaryMonths < 1)
                {
                    return NPList;
                }

                double SalaryRadio = 0.0;
                double ActSal = 0.0;
                double GrowthRate = SalaryGrowth;

                double Growth = 0.0;
                double RetirePension = 0.0;

                // 计算基础工资
                SalaryRadio = Salary / SocialSalary;
                SalaryRadio = Math.Max(0.6, SalaryRadio);
                SalaryRadio = Math.Min(3, SalaryRadio);

                // Each remaining year counts at the clamped current ratio, each past year counts
                // at 1, and the sum is averaged over theCtYears. Example: ratio 2, 10 years to
                // come and 14 past give (20 + 14) / 24 ≈ 1.42.
                SalaryRadio = (SalaryRadio * RetireYears + theYear - SocailStartYear) / theCtYears;

                // 已确认权益的视同缴费年限数
                int UnRetiredYears = (WorkStartYear > 1998 ? 0 : SocailStartYear - WorkStartYear);
                // For those who started work in or before 1998, this is the years worked before
                // SocailStartYear; otherwise it is 0, and it never goes negative. Each such year
                // adds NGFee to the monthly pension.
                UnRetiredYears = Math.Max(0, UnRetiredYears);

                // There is one entry per year from retirement up to age 95. With myAge 50 and
                // RetireYears 10, InRetiredYear runs 10..45, giving 36 entries.
                for (int InRetiredYear = RetireYears; InRetiredYear < 96 - myAge; InRetiredYear++)
                {
                    //单位时间复利
                    Growth = Math.Pow(1 + GrowthRate, (double)InRetiredYear);
                    ActSal = SocialSalary * Growth;
                    // The monthly pension has three parts: a basic part of grown average salary ×
                    // (1 + ratio) / 2 × theCtYears / 100, the account balance divided by the
                    // payment months, and NGFee per deemed year. Example basic part: 8000 × 1.21 ×
                    // 24 / 100 ≈ 2323. The monthly sum is multiplied by 12 below to give a yearly
                    // figure.
                    RetirePension = ActSal * (((1+ SalaryRadio) / 2) * theCtYears) / 100 + Banlance / SalaryMonths + UnRetiredYears * NGFee;
                    
                    NPList.Add(RetirePension*12);
                }
            }
            return NPList;
        }

        /// <summary>
        /// 05.根据个人保险缴费计算个人社会统筹养老金额
        /// </summary>
        /// <param name="CityId">城市代码</param>
        /// <param name="Year">年份</param>
        /// <param name="Salary">当年工资基础(元年)</param>
        /// <param name="SalaryGrowth">工资增长率</param>
        /// <param name="WorkYears">工作年限</param>
        /// <param name="RetireYears">退休年限</param>
        /// <param name="BirthYear">出生年份</param>
        /// <returns></returns>
        public List<double> GetPension(int CityId, int Year, double Salary, double SalaryGrowth, int WorkYears, int RetireYears, int BirthYear)
        {
            if (CityId < 0 || Year < 0 || WorkYears < 0 || Salary < 0.0 || RetireYears < 0 || BirthYear < 1900 || SalaryGrowth < 0)
            {
                throw new ArgumentException("Argument Cant't less than zero!");
            }

            List<double> NPList = new List<double>();

            // Here the account starts at 0 and spans WorkYears past years plus RetireYears future
            // years. countYear therefore equals WorkYears + RetireYears and serves as the count of
            // contribution years.
            List<double> SktList = GetLifeInsuranceCash(CityId, Year,0, Salary, SalaryGrowth, WorkYears, RetireYears);
            int countYear = SktList.Count;

            double SocialSalary = _InsuranceParam.GetAverageSalary(CityId, Year);

            if (countYear < 1)
            {
                return NPList;
            }

            // Fewer than 15 entries means fewer than 15 contribution years, so only the
            // accumulated account balance is returned, as a single entry.
            if (countYear < 15)
            {
                // 不足15年缴费，只发放个人账户累计额
                NPList.Add(SktList[countYear-1]);
            }
            else
            {
                double SalaryRadio = 0.0;
                double ActSal = 0.0;
                double GrowthRate = SalaryGrowth;
                double Growth = 0.0;
                // Unlike GetPensionForAll, the clamped salary ratio is used directly without
                // averaging over past years, and no NGFee term is added.
                SalaryRadio = Salary / SocialSalary;
                SalaryRadio = Math.Max(0.6, SalaryRadio);
                SalaryRadio = Math.Min(3, SalaryRadio);
                int Age = Year - BirthYear;
                int retireAge = Age + RetireYears;
                // 需要计发的月数
                int ExpectedLiveMonths = 0;
                int SalaryMonths = 0;

                ExpectedLiveMonths = Math.Max(retireAge, 40);
                ExpectedLiveMonths = Math.Min(ExpectedLiveMonths, 70);

                SalaryMonths = _InsuranceParam.GetPensionMonths(ExpectedLiveMonths);
                
                if(SalaryMonths<1)
                {
                    return NPList;
                }
                
                double banlance = SktList[countYear - 1];
                double RetirePension = 0.0;
                // 退休后若干年,退休金发放
                for (int InRetiredYear = RetireYears; InRetiredYear < 96 - Age; InRetiredYear++)
                {
                    //单位时间复利
                    Growth = Math.Pow(1 + GrowthRate, (double)InRetiredYear);
                    ActSal = SocialSalary * Growth;
                    // This is the same formula as GetPensionForAll, with countYear as the
                    // contribution years. Entries continue while Age + InRetiredYear stays below
                    // 96.
                    RetirePension = ActSal * (((1 + SalaryRadio) / 2) * countYear) / 100 + banlance / SalaryMonths;
                    NPList.Add(RetirePension * 12);
                }
            }
            
            return NPList;
        }

        #region 根据缴费类型计算账户资金

        /// <summary>
        /// 根据缴费类型计算账户资金
        /// 1.寿险
        /// 2.住房积金
        /// 3.医疗
        /// 4.失业
        /// </summary>
        /// <param name="CityId">城市代表码</param>
        /// <param name="Year">年限</param>
        /// <param name="Banlance">账户基础余额</param>
        /// <param name="Salary">工资基础</param>
        /// <param name="SalaryGrowth">工资增长增长</param>
        /// <param name="WorkYears">工作年限</param>
        /// <param name="RetireYears">退休年限</param>
        /// <param name="type">缴付类型：0(养老)；1(医疗)；2(失业)；3(住房公积金)</param>
        /// <returns></returns>
        private List<double> GetInsuranceList(int CityId, int Year, double Banlance, double Salary, double SalaryGrowth, int WorkYears, int RetireYears, SocailInsuranceType type)
        {
            // 计算基数
            // The rate is read via reflection by the field named after the enum value, so
            // CityInsuranceParm must keep a field for each SocailInsuranceType name.
            _InsuranceParam.InitRate(CityId, Year);

            List<double> InsuranceList = new List<double>();
            double ActSal = 0.0;
            double AccSalary = 0.0;
            double baseRate = 0.0;
            double GrowthRate = SalaryGrowth;
            double Growth = 0.0;
            double LastSalary = 0.0;
            double BasicSalary = 0.0;

            // BridgeSalary is the running account balance. It starts from the supplied Banlance
            // and grows by each year's contribution.
            double BridgeSalary = Banlance;

            CityInsuranceParm param = _InsuranceParam._citypParm;

            Type theClass = param.GetType();
            System.Reflection.FieldInfo field = theClass.GetField(type.ToString());
            baseRate = Convert.ToDouble(field.GetValue(param));
                 

            // 缴费基数取最近一年的社平工资
            LastSalary = _InsuranceParam.GetAverageSalary(CityId, Year);

            // 计算工作阶段的各年账户金额
            for (int WorkingYear = -WorkYears; WorkingYear < RetireYears; WorkingYear++)
            {
                // 计算增长倍数
                Growth = Math.Pow(1 + GrowthRate, (double)WorkingYear);

                // WorkingYear runs from -WorkYears up to RetireYears - 1, giving WorkYears +
                // RetireYears entries with 0 as the given Year. The average salary and the
                // personal salary are scaled by the same growth. For example, with growth 0.05 the
                // entry for -2 uses 1.05^-2 ≈ 0.907 of today's values.
                BasicSalary = LastSalary * Growth;
                ActSal = Salary * Growth;

                // Each year's salary is clamped to 60%–300% of that year's projected average, the
                // same band GetAfter4Insurance uses.
                AccSalary = Math.Max(ActSal, BasicSalary * 0.6);
                AccSalary = Math.Min(AccSalary, BasicSalary * 3);

                // 增加当年账户余额(缴费*12月)
                BridgeSalary += AccSalary * baseRate * 12;
                // Each entry is the cumulative balance at the end of that year, with no interest
                // added; the last entry is the balance at retirement.
                InsuranceList.Add(BridgeSalary);
            }

            return InsuranceList;
        }

        #endregion
    }
}
