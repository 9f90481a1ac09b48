/*
 * Orders Project items in the plan list by the base class's sort columns, taken in order. Each
 * column key has a type prefix and a property name split at the first underscore; the property is
 * read by reflection from both items and compared as decimal, date or text according to the
 * prefix. Null values become -1, DateTime.MinValue or an empty string. The first column giving a
 * nonzero result decides the order, and any exception makes the pair compare as equal.
 */
using System;
using System.Collections.Generic;
using Dratezo.Entity;
using VeldeDex.UI.Controls;
using Dratezo.Business;
using System.Reflection;

namespace CFP.Modules.SolutionManage
{
    /// <summary>
    /// 方案列表排序
    /// </summary>
    public class PlanListViewComparer : ListViewCustomComparer
    {
        public override int Compare(object x, object y)
        {
            try
            {
                Project px = x as Project;
                Project py = y as Project;
                int result = 0;

                List<string> columns = base.GetSortColumnList();
                foreach (string column in columns)
                {
                    int start = column.IndexOf('_');
                    // For "String_ProjectName" the prefix "string" matches neither branch below,
                    // so ProjectName is compared as text.
                    string columnType = column.Substring(0, start).ToLower();

                    string columnName = column.Substring(start + 1);
                    
                    PropertyInfo porpertyX = px.GetType().GetProperty(columnName);
                    PropertyInfo propertyY = py.GetType().GetProperty(columnName);

                    
                    object objX = porpertyX.GetValue(px, null);
                    object objY = propertyY.GetValue(py, null);

                    if (columnType == "decimal")
                    {
                        // A null decimal counts as -1 and sorts ahead of zero and positive values.
                        result = decimal.Compare(objX == null ? -1 : (decimal)objX, objY == null ? -1 : (decimal)objY);
                    }
                    else if (columnType == "date")
                    {
                        result = DateTime.Compare(objX == null ? DateTime.MinValue : (DateTime)objX, objY == null ? DateTime.MinValue : (DateTime)objY);
                    }
                    else
                    {
                        result = string.Compare(objX == null ? "" : objX.ToString(), objY == null ? "" : objY.ToString());
                    }

                    // A descending entry for the column reverses the result for that key.
                    if (sortColumns[column] != System.ComponentModel.ListSortDirection.Ascending)
                    {
                        result = -1 * result;
                    }
                    // Later columns only matter when every earlier column compares equal.
                    if(result != 0)
                    {
                        break;
                    }

                }
                return result;
            }
            catch (Exception)
            {
                // A missing property or failed cast makes the two items compare as equal.
                return 0;
            }
           
        }
    }
}
