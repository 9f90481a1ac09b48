using System;

namespace Veldedex.Tools
{
    /// <summary>
    /// 数据格式化类
    /// </summary>
    public class DataFormat
    {
        /// <summary>
        /// 格式化数值数据
        /// </summary>
        /// <param name="original">原始数据</param>
        /// <param name="field">参数名</param>
        /// <returns>格式化后数据</returns>
        public static string getFormattedValue(string original, string field)
        {
            string output = "--";
            double value;

            // Null or empty input gives "--", while text that will not parse as a double gives
            // "NaN".
            if (string.IsNullOrEmpty(original))
                return output;

            if (!double.TryParse(original, out value))
                return "NaN";

            string readable;
            // field must not be null. An unknown field name leaves the output as "--".
            switch (field.ToLower())
            {
                case "totalcost"://总投入
                case "totaldividend"://累计分红
                case "marketvalue"://市值
                case "shares"://投资金额
                case "floatearn"://累计收益
                case "realearn":
                    readable = formatValue(value);
                    if (string.IsNullOrEmpty(readable))
                        break;
                    output = readable + "元";
                    break;
                case "nav":
                case "navchange":
                    output = formatPrice(value);
                    break;
                case "share":
                    readable = formatValue(value);
                    if (!string.IsNullOrEmpty(readable))
                    {
                        output = readable + "份";
                    }
                    break;
                default:
                    break;
            }
            return output;
        }

        /// <summary>
        /// 格式化价格类型数据（净值数据）
        /// </summary>
        /// <param name="input">要格式化价格</param>
        /// <returns>格式化后价格</returns>
        protected static string formatPrice(double input)
        { 
            // The value is rounded to four decimals, for example 1.23456 becomes "1.2346元".
            return input.ToString("#0.0000元");
        }

        /// <summary>
        /// 格式转换数值类型数据
        /// </summary>
        /// <param name="input">要格式化数值</param>
        /// <returns>格式化后数值</returns>
        protected static string formatValue(double input)
        {
            // Values up to 10000 in magnitude keep full digits, so 10000 gives "10,000.00".
            // 12345.6 gives "1.23万", and 250000000 gives "2.50亿".
            if (Math.Abs(input) <= 10000)
            {
                return input.ToString("#,##0.00");
            }
            else if (Math.Abs(input) > 10000 && Math.Abs(input) <= 100000000)
            {
                double rmb = input / 10000;
                return rmb.ToString("#,##0.00万");
            }
            else if (Math.Abs(input) > 100000000)
            {
                return (input / 100000000).ToString("#,##0.00亿");
            }
            // This is reached only for NaN, where every comparison is false. Callers then keep
            // their default output.
            return "";
        }
    }
}
