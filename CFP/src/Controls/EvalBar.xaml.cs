/*
 * Nine evaluation bar types, numbered 0 to 8 in declaration order.
 */
using System.Windows;
using System.Windows.Controls;

namespace CFP.Controls
{
    /// <summary>
    /// 直线 条形图
    /// </summary>
    public enum EvalBarType
    {
        Eval1=0,
        Eval2=1,
        Eval3=2,
        Eval4=3,
        Eval5=4,
        Eval6=5,
        Eval7=6,
        Eval8=7,
        Eval9=8
    }
}
