/*
 * Holds the WPF value converters that XAML bindings use to turn stored numbers, enum names and
 * years into display values and back. Several read the client's birth year from
 * ClientData.Get().ClientInfo at the moment of conversion, so they need client data to be loaded,
 * and their results shift with the current calendar year. The education, sum and year converters
 * substitute defaults for missing or unparsable input. Converters that only work one way return
 * null or -1 from ConvertBack, or throw NotSupportedException there.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

using CFP.Utils;
using Dratezo.Tools;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using Dratezo.PlanAlgorithm;

namespace CFP.Utils
{
    public class NumberConverter : System.Windows.Data.IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            // The binding's ConverterParameter serves as the format string passed to
            // Common.FormatterNumber.
            string formatString = VeldedexExtension.ToStringEmpty(parameter);
            double dValue = VeldedexExtension.ToStringOrNull(value).ToDouble();
            return Common.FormatterNumber(dValue, formatString);
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            string formatString = VeldedexExtension.ToStringEmpty(parameter);
            // ConvertBack passes the raw value through without parsing it to double first.
            return Common.FormatterNumber(value, formatString);
        }
    }
    /// <summary>
    /// Adds up the bound values into a single display string. The parameter chooses the mode: -1
    /// subtracts the last value instead of adding it, and an integer above 1 multiplies the total.
    /// </summary>
    public class SumConverter : IMultiValueConverter
    {
        #region IMultiValueConverter 成员

        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            double sum = 0.0;
            double item = 0.0;
            int tick = 1;
            if (parameter != null)
                int.TryParse(parameter.ToString(), out tick);
            for (int i = 0; i < values.Length; i++)
            {
                // Null, unset and empty values are skipped entirely. Text that is not a number
                // contributes 0, because TryParse zeroes item on failure.
                if (values[i] != null && values[i] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(values[i].ToString()))
                {
                    double.TryParse(values[i].ToString(), out item);
                    if (tick == -1 && i == values.Length - 1)
                    {
                        // With parameter -1 and the values "100" and "30", the total is 100 - 30 =
                        // 70. The subtraction happens only if the last value is present.
                        item = -item;
                    }
                    sum += item;
                }
            }
            if (tick > 1)
            {
                // With parameter 12 and the values 100 and 50, the total is 150 * 12 = 1800.
                sum *= tick;
            }
            // The result has group separators and at most two decimals, so 1800 shows as "1,800"
            // in cultures that use a comma separator.
            return  sum.ToString("###,##0.##");
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        #endregion
    }

    /// <summary>
    /// Converts between a stored enum name and a combo index. With no parameter it uses
    /// EducationPhase; with any parameter it uses EducationType.
    /// </summary>
    internal sealed class CboEduFormatter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
            {
                EducationPhase eduPhase = EducationPhase.小学;
                if (value != null)
                {
                    // The check is by name, so a missing or unknown name falls back to the default
                    // member instead of making Enum.Parse throw.
                    if (Enum.IsDefined(typeof(EducationPhase), value.ToString()))
                    {
                        eduPhase = (EducationPhase)Enum.Parse(typeof(EducationPhase), value.ToString());
                    }
                }
                return (int)eduPhase;
            }
            EducationType eduType = EducationType.高等教育;
            if (value != null)
            {
                if (Enum.IsDefined(typeof(EducationType), value.ToString()))
                {
                    eduType = (EducationType)Enum.Parse(typeof(EducationType), value.ToString());
                }
            }
            // When the parameter is "1", the combo has no 学龄前教育 choice, so that value is shown as
            // 高等教育 instead.
            if (eduType == EducationType.学龄前教育 && string.Equals(parameter.ToString(), "1"))
            {
                eduType = EducationType.高等教育;
            }
            return (int)eduType;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            if (parameter == null)
            {
                EducationPhase eduPhase = EducationPhase.小学;
                int iValue = (int)eduPhase;
                if (value != null)
                {
                    // If the text is not an integer, TryParse sets iValue to 0 rather than keeping
                    // the default.
                    int.TryParse(value.ToString(), out iValue);
                }
                try
                {
                    eduPhase = (EducationPhase)iValue;
                }
                catch
                {
                }
                // The enum name, not the number, is what gets written back to the source.
                return eduPhase.ToString();
            }
            EducationType eduType = EducationType.高等教育;
            int itypeValue = (int)eduType;
            if (value != null)
            {
                int.TryParse(value.ToString(), out itypeValue);
            }
            try
            {
                eduType = (EducationType)itypeValue;
            }
            catch
            {
            }
            // The same "1" rule is applied here, so 学龄前教育 can never be written back when the
            // parameter is "1".
            if (eduType == EducationType.学龄前教育 && string.Equals(parameter.ToString(), "1"))
            {
                eduType = EducationType.高等教育;
            }
            return eduType.ToString();
        }
    }
    /// <summary>
    /// Turns a year plus a step offset into the client's age in that year, as a string.
    /// </summary>
    internal sealed class YearFormatbyStep : IMultiValueConverter
    {
        /// <summary>
        /// values[0] is the year; Values[1] is the itme's step
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            int year, step, birYear;
            // A year or step that is missing or unset falls back to the current year and 0, which
            // gives the client's age this year. Unparsable text becomes 0 instead.
            year = DateTime.Now.Year;
            step = 0;
            birYear = ClientData.Get().ClientInfo.ClientBirth.Year;
            if (values != null&&values.Length>=2)
            {
                if (values[0] != null && values[0] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(values[0].ToString()))
                {
                    int.TryParse(values[0].ToString(), out year);
                }
                if (values[1] != null && values[1] != DependencyProperty.UnsetValue && !string.IsNullOrEmpty(values[1].ToString()))
                {
                    int.TryParse(values[1].ToString(), out step);
                }
            }
            // For example, a year 20 years after the birth year with a step of 5 gives "25".
            return (year + step - birYear).ToString();
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
    /// <summary>
    /// 年龄与生日（具体到年）之间的装换，顾客的生日必须正确，注意：这两个值是相反的
    /// </summary>
    internal sealed class AgeToBirthFormatter : IValueConverter
    {
        /// <summary>
        /// Both directions subtract the value from the current year. An age of 40 gives the year 40
        /// years ago, and that year gives back 40, so the same formula serves both ways.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            int iValue = VeldedexExtension.ToStringOrNull(value).ToInt32();
            int now = DateTime.Now.Year;
            return now - iValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
                                  System.Globalization.CultureInfo culture)
        {
            int iValue = VeldedexExtension.ToStringOrNull(value).ToInt32();
            int now = DateTime.Now.Year;
            return now - iValue;
        }
    }
    /// <summary>
    /// Turns a stored integer into the description text of an enum. The parameter names which enum
    /// to use. The "CarInsuranceType" case instead takes a comma-separated list of indexes.
    /// </summary>
    internal sealed class ComboBoxIndexConvert:IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            int iValue = VeldedexExtension.ToStringOrNull(value).ToInt32();
            String desc = string.Empty;
            String enumStr = string.Empty;
            Type ctype = null;
            string typeName = VeldedexExtension.ToStringOrNull(parameter);
            switch (typeName)
            {
                case "AuxiliaryPlanType":
                    ctype = typeof(AuxiliaryPlanType);
                    enumStr = ((AuxiliaryPlanType)iValue).ToString();
                    break;
                case "FamilyMember":
                    ctype = typeof(FamilyMember);
                    enumStr = ((FamilyMember)iValue).ToString();
                    break;
                case "InsuranceMember":
                    ctype = typeof(InsuranceMember);
                    enumStr = ((InsuranceMember)iValue).ToString();
                    break;
                case "LifeInsuranceType":
                    ctype = typeof(LifeInsuranceType);
                    enumStr = ((LifeInsuranceType)iValue).ToString();
                    break;
                case "InsurancePayMethod":
                    ctype = typeof(InsurancePayMethod);
                    enumStr = ((InsurancePayMethod)iValue).ToString();
                    break;
                case "CarType":
                    ctype = typeof(CarClass);
                    enumStr = ((CarClass)iValue).ToString();
                    break;
                case "InsuranceLimit":
                    ctype = typeof(InsuranceLimit);
                    enumStr = ((InsuranceLimit)iValue).ToString();
                    break;
                case "PlanType":
                    ctype = typeof(PlanType);
                    enumStr = ((PlanType)iValue).ToString();
                    break;
                case "Priority":
                    ctype = typeof(PlanPriority);
                    enumStr = ((PlanPriority)iValue).ToString();
                    break;
                case "ProductAddress":
                    ctype = typeof(CarProducingPlace);
                    enumStr = ((CarProducingPlace)iValue).ToString();
                    break;
                case "CarAge":
                    ctype = typeof(CarAgeType);
                    enumStr = ((CarAgeType)iValue).ToString();
                    break;
                case "CarInsuranceType":
                    ctype = typeof(CarInsuranceTypeList);
                    break;
                case "PayBackMethod":
                    ctype = typeof(PayBackMethod);
                    enumStr = ((PayBackMethod)iValue).ToString();
                    break;
            }
            // This branch builds one description per listed index and joins them, each followed by
            // a space.
            if (typeName == "CarInsuranceType")
            {
                string dataStr = VeldedexExtension.ToStringOrNull(value);
                if (string.IsNullOrEmpty(dataStr))
                {
                    return string.Empty;
                }
                string[] dataArr = dataStr.Trim().Split(',');
                FieldInfo[] f = ctype.GetFields();
                int length = dataArr.Length;
                int fLength = f.Length;
                for (int i = 0; i < length; i++)
                {
                    iValue = dataArr[i].ToInt32();
                    // Index i reads the type's public field i + 1, skipping the first field.
                    // Indexes beyond the field list are ignored, so "0,2" yields the descriptions
                    // of fields 1 and 3.
                    if (iValue >= 0 && iValue + 1 < fLength)
                    {
                        FieldInfo f1 = f[iValue + 1];
                        DescriptionAttribute[] d = f1.GetCustomAttributes(typeof(DescriptionAttribute), false) as DescriptionAttribute[];
                        // A field without a DescriptionAttribute adds nothing to the text.
                        if (d != null && d.Length >= 1)
                        {
                            desc += d[0].Description + " ";
                        }
                    }
                }
                return desc;
            }
            // The check is by name. An integer with no matching member turns into a numeric string
            // that is not a name, so the result stays empty.
            if (Enum.IsDefined(ctype, enumStr))
            {
                desc = Dratezo.Tools.Utils.GetDescription(ctype, enumStr);
            }
            return desc;
        }

        public object ConvertBack(object value, Type targetType, object parameter,
          System.Globalization.CultureInfo culture)
        {
            // Always returns -1, so edits are never converted back into an enum value.
            return -1;
        }
    }
    /// <summary>
    /// 提取年和年龄的对应关系，值是正整数的转换为年，否则转换为年份
    /// </summary>
    internal sealed class YearAndAgeFormat : IValueConverter
    {
        public object ConvertBack(object value, Type targetType, object parameter,
                                          System.Globalization.CultureInfo culture)
        {
            // Converts back by adding the client's birth year to the value. With a birth year of
            // 1980, an age of 30 becomes 2010.
            int cryYear = ClientData.Get().ClientInfo.ClientBirth.Year;
            int iValue = VeldedexExtension.ToStringOrNull(value).ToInt32();
            return iValue + cryYear;
        }

        public object Convert(object value, Type targetType, object parameter,
                              System.Globalization.CultureInfo culture)
        {
            int cryYear = ClientData.Get().ClientInfo.ClientBirth.Year;
            int iValue = VeldedexExtension.ToStringOrNull(value).ToInt32();
            // Only positive values are treated as years and turned into ages by subtracting the
            // birth year. A value of zero or below, including text that yields 0, is returned as
            // it is.
            if (iValue > 0)
            {
                return iValue - cryYear;
            }
            return iValue;
        }
    }
}
