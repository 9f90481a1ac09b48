/*
 * Holds social-insurance parameters as XML. LoadContent wraps the Months and MonthSalary elements
 * into paraXml, and both must be assigned beforehand. The salary lookups search city Salary
 * elements for the latest year strictly before the requested one; the getter reads that element,
 * and the setter overwrites the same element in place. InitRate copies one city-year Rate element
 * into a fresh CityInsuranceParm through reflection.
 */
using System;
using System.Linq;
using Microsoft.VisualBasic;
using System.Xml.Linq;
using System.Xml.XPath;
namespace Dratezo.PlanAlgorithm
{
    #region 参数
    public class SocialInsuranceParam : AlgorithmParam
    {

        internal CityInsuranceParm _citypParm;
        public SocialInsuranceParam():base(ParameterType.SocailInsurance)
        {
        }
        public XElement Months { get; set; }
        public XElement MonthSalary { get; set; }

        public override void LoadContent()
        {
            if (Months == null || MonthSalary == null)
            {
                throw new Exception("set moths and monthsalary parameter first");
            }
            // Both elements become children of a new Root, and the lookups below query that tree
            // through GetValue.
            paraXml = new XElement("Root", Months, MonthSalary);
        }

        public double GetAverageSalary(int CityId, int Year)
        {
            var salary = GetValue<XElement>("SalaryStandard");
            // The lookup takes the newest Salary whose Year is strictly less than the given Year.
            // For example, entries for 2010, 2011 and 2012 queried with 2012 return the 2011
            // value. If no earlier entry exists, the result is 0.
            var salaries = from tmp in salary.Elements("City").Where((city) => (int)city.Attribute("Id") == CityId)
                     from item in tmp.Elements("Salary")
                     select new { tmp = tmp, salary = item } into a
                         where (int)a.salary.Attribute("Year") < Year
                         orderby (int)a.salary.Attribute("Year") descending
                         select (double)a.salary;
            return salaries.FirstOrDefault();
        }

        public void SetAverageSalary(int CityId, int Year,double value)
        {
            var salary = GetValue<XElement>("SalaryStandard");
            var salaries = from tmp in salary.Elements("City").Where((city) => (int)city.Attribute("Id") == CityId)
                     from item in tmp.Elements("Salary")
                     select new { tmp = tmp, salary = item } into a
                         where (int)a.salary.Attribute("Year") < Year
                         orderby (int)a.salary.Attribute("Year") descending
                         select a.salary;
            
            // First throws InvalidOperationException if no earlier entry exists. The edit changes
            // the XML tree itself, so later GetAverageSalary calls return the new value.
            XElement item_salary = salaries.First();
            item_salary.SetValue(value);

        }
        public int GetPensionMonths(int RetireYear)
        {
            
            var months = GetValue<XElement>("Months");
            // The Age attribute is compared with the RetireYear argument, and an age with no match
            // returns 0.
            var result =  from m in months.Elements("Month") where  (int)m.Attribute("Age") == RetireYear select (int)m;
            return result.FirstOrDefault();
        }

        internal void InitRate(int CityId, int Year)
        {
            // Each call replaces _citypParm. If the city has no Rate for the exact Year, it keeps
            // its default field values.
            _citypParm = new CityInsuranceParm();
            var salary = GetValue<XElement>("SalaryStandard");
            var rates = from city in salary.Elements("City").Where((city) => (int)city.Attribute("Id") == CityId)
                     from item in city.Elements("Rate")
                     select new { tmp = city, rates = item } into a
                         where (int)a.rates.Attribute("Year") == Year
                         select a.rates;
            if (rates.Count() > 0)
            {
                XElement rate = rates.First();
                Type t = _citypParm.GetType();
                var fieldinfos = t.GetFields();
                foreach (var item in fieldinfos)
                {
                    // Every public field of CityInsuranceParm needs a child element of the same
                    // name under Rate, or Element returns null and reading Value throws. Parsing
                    // uses the invariant culture so values like "0.08" read the same under any
                    // locale.
                    item.SetValue(this._citypParm,Convert.ChangeType( rate.Element(item.Name).Value,item.FieldType, System.Globalization.CultureInfo.InvariantCulture));
                }
            }
        }
    }
    #endregion
}
