using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using CFP.Modules.Clients;
using CFP.Modules.SolutionManage;
using Dratezo.Entity;
using VeldeDex.UI.Controls;
using Xunit;

namespace CFP.Tests.App
{
    // The client list and the solution list sort by the columns clicked, the last clicked first; the
    // sorter hands its columns to the list's comparer, as a header click does.
    public class ListSortTests
    {
        /// <summary>
        /// Columns come in pairs of name and direction, so an odd count throws
        /// IndexOutOfRangeException at the second read. A name given twice is listed twice in order
        /// but keeps only its last direction.
        /// </summary>
        static List<T> Sort<T>(ListViewCustomComparer comparer, IEnumerable<T> rows, params object[] columns)
        {
            var order = new List<string>();
            var directions = new Dictionary<string, ListSortDirection>();
            for (int i = 0; i < columns.Length; i += 2)
            {
                order.Add((string)columns[i]);
                directions[(string)columns[i]] = (ListSortDirection)columns[i + 1];
            }
            // UseColumns is non-public and is reached by reflection. If it is renamed, GetMethod
            // returns null and Invoke throws NullReferenceException instead of failing an
            // assertion.
            typeof(ListViewCustomComparer).GetMethod("UseColumns", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(comparer, new object[] { order, directions });
            List<T> sorted = rows.ToList();
            sorted.Sort((x, y) => comparer.Compare(x, y));
            return sorted;
        }

        [Fact]
        public void ListsSortByTheirColumnsInTurn()
        {
            var clients = new[]
            {
                new sp_GetUserClientResult { ClientName = "b", TNA = 100m },
                new sp_GetUserClientResult { ClientName = "c" },
                new sp_GetUserClientResult { ClientName = "a", TNA = 100m },
                new sp_GetUserClientResult { ClientName = "d", TNA = 300m },
            };
            // by net assets, highest first and no figure last; equal assets by name
            Assert.Equal("dabc", string.Concat(Sort(new ClientListViewComparer(), clients,
                "Decimal_TNA", ListSortDirection.Descending, "String_ClientName", ListSortDirection.Ascending).Select(c => c.ClientName)));

            var projects = new[]
            {
                new Project { ProjectName = "x", CreateDate = new DateTime(2012, 5, 1) },
                new Project { ProjectName = "y", CreateDate = new DateTime(2011, 5, 1) },
                new Project { ProjectName = "z", CreateDate = new DateTime(2013, 5, 1) },
            };
            // Newest first: z (2013), x (2012), y (2011).
            Assert.Equal("zxy", string.Concat(Sort(new PlanListViewComparer(), projects,
                "Date_CreateDate", ListSortDirection.Descending).Select(p => p.ProjectName)));
        }
    }
}
