using System;
using System.ComponentModel;
using System.Data.Linq;
using System.Globalization;
using System.Reflection;
using System.Xml.Linq;

namespace Dratezo.Tools
{
    /// <summary>
    /// Helpers shared by the data layer, the business layer and the program.
    /// </summary>
    public static class Utils
    {
        /// <summary>
        /// Reads an element's value as T; a missing element or a value that does not convert gives
        /// defaultValue.
        /// </summary>
        public static T ReadXElement<T>(XElement element, T defaultValue)
        {
            if (element == null)
                return defaultValue;
            return ConvertValue<string, T>(element.Value, defaultValue);
        }

        /// <summary>
        /// Converts value to TOut with the invariant culture (Guid and enums by parsing); null or an
        /// unconvertible value gives defaultValue.
        /// </summary>
        public static TOut ConvertValue<TIn, TOut>(TIn value, TOut defaultValue)
        {
            if (value == null)
                return defaultValue;
            try
            {
                Type target = Nullable.GetUnderlyingType(typeof(TOut)) ?? typeof(TOut);
                string text = value as string;
                if (text != null)
                {
                    text = text.Trim();
                    if (target == typeof(Guid))
                        return (TOut)(object)new Guid(text);
                    if (target.IsEnum)
                        return (TOut)Enum.Parse(target, text);
                    if (target == typeof(bool) && (text == "0" || text == "1"))
                        return (TOut)(object)(text == "1");
                    return (TOut)Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
                }
                return (TOut)Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return defaultValue;
            }
        }

        /// <summary>
        /// 以万元为单位显示：value / 10000；round 为 true 时保留两位小数。
        /// </summary>
        public static double Format10KShow(double value, bool round)
        {
            double result = value / 10000;
            return round ? Math.Round(result, 2) : result;
        }

        /// <summary>
        /// The [Description] text of the named enum member, or the name itself when it has none.
        /// </summary>
        public static string GetDescription(Type enumType, string memberName)
        {
            FieldInfo field = enumType.GetField(memberName, BindingFlags.Public | BindingFlags.Static);
            if (field == null)
                return string.Empty;
            DescriptionAttribute[] d = (DescriptionAttribute[])field.GetCustomAttributes(typeof(DescriptionAttribute), false);
            return d.Length > 0 ? d[0].Description : memberName;
        }

        /// <summary>
        /// Turns a stored row-version text (hex, with or without "0x", or a plain number) into
        /// the 8-byte timestamp the parameter procedures compare with. Empty text gives zero, so
        /// every row counts as newer.
        /// </summary>
        public static Binary StringToTimestamp(this string text)
        {
            ulong stamp = 0;
            if (!string.IsNullOrEmpty(text))
            {
                string s = text.Trim();
                if (s.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                    stamp = ulong.Parse(s.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
                else if (!ulong.TryParse(s, NumberStyles.None, CultureInfo.InvariantCulture, out stamp))
                    stamp = ulong.Parse(s, NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            }
            byte[] bytes = BitConverter.GetBytes(stamp);
            if (BitConverter.IsLittleEndian)
                Array.Reverse(bytes);
            return new Binary(bytes);
        }
    }
}
