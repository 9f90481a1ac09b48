/*
 * Orders BusinessPlan items in a sortable list by the base class's sort columns, in order. Each
 * column key is a type prefix, an underscore and a property name; the property is read by
 * reflection and compared as decimal, date or text by that prefix. The first column that differs
 * decides, a non-ascending direction reverses it, and any exception counts the pair as equal.
 */
using System;
using System.Collections.Generic;
using Dratezo.Entity;
using VeldeDex.UI.Controls;
using Dratezo.Business;
using System.Reflection;

namespace CFP.Utils
{
    /// <summary>
    /// 方案列表排序
    /// </summary>
    public class PlanViewListViewComparer : ListViewCustomComparer
    {
        public override int Compare(object x, object y)
        {
            try
            {
                BusinessPlan px = x as BusinessPlan;
                BusinessPlan py = y as BusinessPlan;
                int result = 0;

                List<string> columns = base.GetSortColumnList();
                foreach (string column in columns)
                {
                    // A key "Date_CreateDate" gives the type "date" and the property "CreateDate";
                    // the prefix is lowercased before matching.
                    int start = column.IndexOf('_');
                    string columnType = column.Substring(0, start).ToLower();

                    string columnName = column.Substring(start + 1);

                    PropertyInfo porpertyX = px.GetType().GetProperty(columnName);
                    PropertyInfo propertyY = py.GetType().GetProperty(columnName);

                    object objX = porpertyX.GetValue(px, null);
                    object objY = propertyY.GetValue(py, null);

                    if (columnType == "decimal")
                    {
                        // A null decimal counts as -1, so it sorts before zero and any positive
                        // amount.
                        result = decimal.Compare(objX == null ? -1 : (decimal)objX, objY == null ? -1 : (decimal)objY);
                    }
                    else if (columnType == "date")
                    {
                        // A null date counts as DateTime.MinValue and sorts first in ascending
                        // order.
                        result = DateTime.Compare(objX == null ? DateTime.MinValue : (DateTime)objX, objY == null ? DateTime.MinValue : (DateTime)objY);
                    }
                    else
                    {
                        result = string.Compare(objX == null ? "" : objX.ToString(), objY == null ? "" : objY.ToString());
                    }

                    // sortColumns maps each key to its direction; any direction other than
                    // Ascending flips the sign.
                    if (sortColumns[column] != System.ComponentModel.ListSortDirection.Ascending)
                    {
                        result = -1 * result;
                    }
                    if (result != 0)
                    {
                        break;
                    }

                }
                return result;
            }
            catch (Exception)
            {
                // A failure such as a missing property or a failed cast makes the pair compare as
                // equal instead of breaking the sort.
                return 0;
            }

        }
    }
}
