using System.Windows.Controls;

namespace CFP.Utils
{
    /// <summary>
    /// Base of the plan screens that are not ClientViews (education, insurance, tax, debt and
    /// overall plan); each implements IClientView itself.
    /// </summary>
    public class CustomCtl : UserControl
    {
    }
}
