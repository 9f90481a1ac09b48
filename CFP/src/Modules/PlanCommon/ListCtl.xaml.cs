/*
 * Scope of a list control: one plan, or all plans together.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using CFP.Utils;
using CFP.Infrastructure;
using CFP.Data;

namespace CFP.Modules.PlanCommon
{
    public enum ListCtlDec
    {
        Plan,    //方案级
        OverAll
    }
}
