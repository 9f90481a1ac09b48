/*
 * Orders two sp_GetUserClientResult rows by walking the sort keys from the base class in turn.
 * Each key names a property, which is read by reflection and compared as a decimal or as text. The
 * first key that gives a non-zero result decides the order, and its sign is flipped for a
 * descending column. Any exception makes the two rows compare equal.
 */
using Dratezo.Entity;
using System;
using System.Reflection;
using VeldeDex.UI.Controls;

namespace CFP.Modules.Clients
{
    /// <summary>
    /// 客户端对ListView支持的比较接口
    /// </summary>
    public class ClientListViewComparer : ListViewCustomComparer
    {
        /// <summary>
        /// 比较
        /// </summary>
        public override int Compare(object x, object y)
        {
            int result;
            try
            {
                sp_GetUserClientResult p1 = (sp_GetUserClientResult)x;
                sp_GetUserClientResult p2 = (sp_GetUserClientResult)y;

                result = 0;
                // Each key has the form type_PropertyName and is split at the first underscore:
                // "decimal_Amount" gives type "decimal" and property "Amount", so the property
                // part may itself contain underscores.
                foreach (string position in base.GetSortColumnList())
                {
                    //得到分隔位置
                    int splitPosition = position.IndexOf('_');
                    //得到类型
                    string valueType = position.Substring(0, splitPosition).ToLower();
                    //得到列名
                    string propertyName = position.Substring(splitPosition + 1);

                    //得到sp_GetUserClientResult类中的属性，用于取数据
                    PropertyInfo pi1 = p1.GetType().GetProperty(propertyName);
                    PropertyInfo pi2 = p2.GetType().GetProperty(propertyName);

                    object value1 = pi1.GetValue(p1, null);
                    object value2 = pi2.GetValue(p2, null);

                    //根据类型进行比较
                    if (valueType == "decimal")
                    {
                        // A null decimal is taken as decimal.MinValue, so nulls sort before every
                        // value in ascending order and after every value in descending order.
                        result = decimal.Compare
                                (
                                    value1 == null ? decimal.MinValue : (decimal)value1,
                                    value2 == null ? decimal.MinValue : (decimal)value2
                                );
                    }
                    else
                    {
                        // Every type other than decimal is compared as ToString() text, with null
                        // as the empty string, so digits under another prefix compare as text,
                        // e.g. "10" before "9".
                        result = string.Compare
                                  (
                                          value1 == null ? "" : value1.ToString(),
                                          value2 == null ? "" : value2.ToString()
                                  );
                    }

                    // A descending sort reverses the comparison.
                    if (sortColumns[position] != System.ComponentModel.ListSortDirection.Ascending)
                    {
                        result = result * -1;
                    }

                    // Later keys are only used to break ties on all earlier keys.
                    if (result != 0)
                    {
                        break;
                    }
                }
                return result;

            }

            catch (Exception)
            {
                // A failed cast, a key with no underscore (Substring gets length -1) or an unknown
                // property name (null PropertyInfo) all end here and make the pair equal.
                return 0;
            }

        }

    }
}
