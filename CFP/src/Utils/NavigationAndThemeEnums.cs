/*
 * Arrow-key navigation limits, defaulting to Both, plus the one available theme.
 */
using System.Windows;
using System.Windows.Controls;
using Dratezo.Business;
using CFP.Infrastructure;
using CFP.Modules;

namespace CFP.Utils
{
    public enum AllowArrowNavigationDirection
    {
        Both = 0, // Default.
        Up,       // Disallow down.
        Down,     // Disallow up.
        None      // Disallow all.
    }
    internal enum VeldedexTheme
    {
        ExpressionDark
    }
}
