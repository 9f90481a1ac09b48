/*
 * Builds combo box items from an XML file or from enum members that carry a DescriptionAttribute,
 * and defines an attached Image property. Enum-based methods read enumType.GetFields() and keep
 * the described fields. Each kept field becomes a CboItem holding its description and int value.
 * The Bind overloads fill a ComboBox directly, while the Get overloads return the items. The XML
 * lookup reads the file named by Setting.Instance unless a path is given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;

namespace CFP.Utils
{
    /// <summary>
    /// Holds the attached Image property so XAML can set an ImageSource on any element, read and
    /// written through GetImage and SetImage; its default is null.
    /// </summary>
    public class ImageButtonDependencyObject : DependencyObject
    {

        public static readonly DependencyProperty ImageProperty;

        public static System.Windows.Media.ImageSource GetImage(DependencyObject obj)
        {
            return (System.Windows.Media.ImageSource)obj.GetValue(ImageProperty);
        }

        public static void SetImage(DependencyObject obj, System.Windows.Media.ImageSource value)
        {
            obj.SetValue(ImageProperty, value);
        }

        static ImageButtonDependencyObject()
        {
            FrameworkPropertyMetadata metadata = new FrameworkPropertyMetadata(null);
            ImageProperty = DependencyProperty.RegisterAttached("Image", typeof(System.Windows.Media.ImageSource), typeof(ImageButtonDependencyObject), metadata);
        }
    }

    /// <summary>
    /// ItemName and ItemValue must keep these names, because the Bind methods set DisplayMemberPath
    /// and SelectedValuePath to them as strings.
    /// </summary>
    public class CboItem
    {
        public string ItemName { get; set; }
        public int ItemValue { get; set; }
    }
    /// <summary>
    /// Enum 绑定
    /// </summary>
    public class ComboBoxOP
    {
        public static object GetComboBoxItems(string name)
        {
            return GetComboBoxItems(Setting.Instance.ComboxBoxItemsFile, name);
        }

        /// <summary>
        /// Loads the whole document on each call; the query is deferred, so Item elements are
        /// matched and parsed only when the result is enumerated.
        /// </summary>
        public static object GetComboBoxItems(string fileName, string name)
        {
            XDocument xml = XDocument.Load(fileName);
            // An Item whose parent has name Gender, value 1 and text Male yields Name Male and
            // Value 1. An Item whose parent lacks a name attribute, or that lacks a value
            // attribute or a numeric value, throws during enumeration.
            var items = from p in xml.Descendants("Item")
                        where p.Parent.Attribute("name").Value == name
                        select new { Name = p.Value, Value = int.Parse(p.Attribute("value").Value) };
            return items;
        }

        public static void BindComboBoxItems(Type enumType, ComboBox cbo)
        {
            if (!enumType.IsEnum)
                return;
            if (cbo == null)
                return;

            cbo.Items.Clear();
            cbo.DisplayMemberPath = "ItemName";
            cbo.SelectedValuePath = "ItemValue";
            // GetFields also returns the enum's instance value field, which has no
            // DescriptionAttribute and so is skipped, as are undescribed members.
            FieldInfo[] fieldInfos = enumType.GetFields();
            int count = fieldInfos.Count();
            for (int i = 0; i < count; i++)
            {
                FieldInfo info = fieldInfos[i];
                DescriptionAttribute[] atributeArr = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                // The unboxing cast to int needs the enum's underlying type to be int; other
                // underlying types throw InvalidCastException.
                if (atributeArr.Length > 0)
                    cbo.Items.Add(new CboItem { ItemName = atributeArr[0].Description, ItemValue = (int)Enum.Parse(enumType, info.Name) });
            }
        }

        public static void BindComboBoxItems(Type enumType, int startIndex, int endIndex, ComboBox cbo)
        {
            if (!enumType.IsEnum)
                return;
            if (cbo == null)
                return;

            cbo.Items.Clear();
            cbo.DisplayMemberPath = "ItemName";
            cbo.SelectedValuePath = "ItemValue";

            FieldInfo[] fieldInfos = enumType.GetFields();
            if (fieldInfos == null)
                return;
            int count = fieldInfos.Count();

            // The indexes are positions in the GetFields array, not enum values, and endIndex is
            // exclusive: start 1 and end 3 visit positions 1 and 2. A rejected range returns after
            // the box was already cleared, leaving it empty.
            if (startIndex < 0 || endIndex > count)
                return;

            for (int i = startIndex; i < endIndex; i++)
            {
                FieldInfo info = fieldInfos[i];
                DescriptionAttribute[] atributeArr = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (atributeArr.Length > 0)
                    cbo.Items.Add(new CboItem { ItemName = atributeArr[0].Description, ItemValue = (int)Enum.Parse(enumType, info.Name) });
            }
        }

        public static List<CboItem> GetComboBoxItems(Type enumType)
        {
            // Returns null for a non-enum type but an empty list for an enum with no described
            // members.
            if (!enumType.IsEnum)
                return null;


            FieldInfo[] fields = enumType.GetFields();
            List<CboItem> items = new List<CboItem>();
            int count = fields.Count();
            for (int i = 0; i < count; i++)
            {
                FieldInfo info = fields[i];
                DescriptionAttribute[] atributeArr = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                if (atributeArr.Length > 0)
                    items.Add(new CboItem { ItemName = atributeArr[0].Description, ItemValue = (int)Enum.Parse(enumType, info.Name) });
            }
            return items;
        }

        public static object GetComboBoxItems(Type enumType,Enum startIndex, Enum endIndex)
        {
            // The bounds must be defined values of enumType; a bound of another enum type makes
            // Enum.IsDefined throw.
            if (!enumType.IsEnum || !Enum.IsDefined(enumType, startIndex) || !Enum.IsDefined(enumType, endIndex))
                return null;


            FieldInfo[] fields = enumType.GetFields();
            List<CboItem> items = new List<CboItem>();
            int count = fields.Count();
            for (int i = 0; i < count; i++)
            {
                FieldInfo info = fields[i];
                // Skips the instance value field, whose name Enum.Parse could not parse.
                if (!info.IsStatic)
                    continue;
                // The range is inclusive by numeric value: with A=1, B=2, C=5 and bounds B and C,
                // B and C are kept and A is not. The bounds go through Convert.ToInt16, so a bound
                // outside the Int16 range throws OverflowException.
                if ((int)Enum.Parse(enumType, info.Name) >= Convert.ToInt16(startIndex) && (int)Enum.Parse(enumType, info.Name) <= Convert.ToInt16(endIndex))
                {
                    DescriptionAttribute[] atributeArr = (DescriptionAttribute[])info.GetCustomAttributes(typeof(DescriptionAttribute), false);
                    if (atributeArr.Length > 0)
                        items.Add(new CboItem { ItemName = atributeArr[0].Description, ItemValue = (int)Enum.Parse(enumType, info.Name) });
                }
            }
            return items;
        }
    }
}
