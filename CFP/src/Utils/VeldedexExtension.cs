using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Xml;
using System.Xml.Linq;
using Dratezo.Entity;

namespace CFP.Utils
{
    /// <summary>
    /// The screens' conversions of text, XML values and amounts: what does not parse gives the
    /// default (0 unless one is given), and a null receiver is no error.
    /// </summary>
    public static class VeldedexExtension
    {
        public static double ToDouble(this string s)
        {
            return ToDouble(s, 0);
        }

        public static double ToDouble(this string s, double def)
        {
            double d;
            return s != null && double.TryParse(s.Trim(), NumberStyles.Any, CultureInfo.CurrentCulture, out d) ? d : def;
        }

        public static double ToDouble(this XElement s)
        {
            return ToDouble(s, 0);
        }

        public static double ToDouble(this XElement s, double def)
        {
            return s == null ? def : s.Value.ToDouble(def);
        }

        public static double ToDouble(this XmlNode s)
        {
            return s == null ? 0 : s.InnerText.ToDouble();
        }

        public static int ToInt32(this string s)
        {
            return ToInt32(s, 0);
        }

        /// <summary>
        /// A whole number; text with decimals is rounded.
        /// </summary>
        public static int ToInt32(this string s, int def)
        {
            int i;
            if (s == null)
                return def;
            if (int.TryParse(s.Trim(), NumberStyles.Integer, CultureInfo.CurrentCulture, out i))
                return i;
            double d = s.ToDouble(double.NaN);
            return double.IsNaN(d) || d > int.MaxValue || d < int.MinValue ? def : (int)Math.Round(d);
        }

        public static int ToInt32(this XElement s)
        {
            return ToInt32(s, 0);
        }

        public static int ToInt32(this XElement s, int def)
        {
            return s == null ? def : s.Value.ToInt32(def);
        }

        public static byte ToByte(this object o)
        {
            return Convert.ToByte(o);
        }

        public static T ToEnum<T>(this string s) where T : struct
        {
            return ToEnum(s, default(T));
        }

        /// <summary>
        /// The member of that name or number, else def.
        /// </summary>
        public static T ToEnum<T>(this string s, T def) where T : struct
        {
            T value;
            return s != null && Enum.TryParse(s.Trim(), out value) ? value : def;
        }

        public static T ToEnum<T>(this XElement s) where T : struct
        {
            return ToEnum(s, default(T));
        }

        public static T ToEnum<T>(this XElement s, T def) where T : struct
        {
            return s == null ? def : s.Value.ToEnum(def);
        }

        public static string TryTrim(this string s)
        {
            return s == null ? null : s.Trim();
        }

        public static string ToStringOrNull(this object o)
        {
            return o == null ? null : o.ToString();
        }

        public static string ToStringEmpty(this object o)
        {
            return o == null ? string.Empty : o.ToString();
        }

        public static string ValueOrEmpty(this XElement e)
        {
            return e == null ? string.Empty : e.Value;
        }

        /// <summary>
        /// The member's [Description] text, else its name.
        /// </summary>
        public static string GetDescription(this Enum e)
        {
            return Dratezo.Tools.Utils.GetDescription(e.GetType(), e.ToString());
        }

        /// <summary>
        /// A deep copy, so that edits leave the original as it was; null stays null.
        /// </summary>
        public static XElement Copy(this XElement e)
        {
            return e == null ? null : new XElement(e);
        }

        /// <summary>
        /// Same elements, attributes and values throughout (both null counts as equal).
        /// </summary>
        public static bool EqualsEx(this XElement a, XElement b)
        {
            if (a == null || b == null)
                return a == b;
            return XNode.DeepEquals(a, b);
        }

        public static bool HasElement(this XElement e, string name)
        {
            return e != null && e.Element(name) != null;
        }

        /// <summary>
        /// Null, or neither child elements nor text.
        /// </summary>
        public static bool IsNullOrEmpty(this XElement e)
        {
            return e == null || (!e.HasElements && string.IsNullOrEmpty(e.Value));
        }

        public static bool NotNullOrEmpty(this XElement e)
        {
            return !e.IsNullOrEmpty();
        }

        public static bool HasValue(this XElement e)
        {
            return e != null && !string.IsNullOrEmpty(e.Value.Trim());
        }

        public static bool HasVal<T>(this List<T> list)
        {
            return list != null && list.Count > 0;
        }

        public static void ClearEx<TKey, TValue>(this Dictionary<TKey, TValue> d)
        {
            if (d != null)
                d.Clear();
        }

        /// <summary>
        /// Neither NaN nor infinite.
        /// </summary>
        public static bool IsOK(this double d)
        {
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }

        public static double ToF2(this double d)
        {
            return Math.Round(d, 2);
        }

        public static string ToFN(this double d, int digits)
        {
            return d.ToString("F" + digits);
        }

        /// <summary>
        /// An amount in yuan, with thousands separators and two decimals.
        /// </summary>
        public static string ToMoney(this double d)
        {
            return d.ToString("N2");
        }

        /// <summary>
        /// An amount in units of 10,000 yuan (万元), two decimals.
        /// </summary>
        public static string To10KMoney(this double d)
        {
            return d.To10KF2().ToString("N2");
        }

        public static double To10KF2(this double d)
        {
            return Dratezo.Tools.Utils.Format10KShow(d, true);
        }

        /// <summary>
        /// The project's id, 0 for no project.
        /// </summary>
        public static int GetProjectID(this Project p)
        {
            return p == null ? 0 : p.ProjectId;
        }

        /// <summary>
        /// Shows the exception to the developer; release builds leave it to the log.
        /// </summary>
        [Conditional("DEBUG")]
        public static void ShowDebugException(this Exception e)
        {
            MessageBox.Show(e.ToString(), e.GetType().Name, MessageBoxButton.OK, MessageBoxImage.Error);
        }
    }
}
