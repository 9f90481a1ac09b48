/*
 * Shared static commands; each CompositeCommand runs every registered child command and can
 * execute only when all registered children can.
 */
using System.Windows.Input;
using Microsoft.Practices.Composite.Presentation.Commands;

namespace CFP.Infrastructure
{
    public class CFPCommands
    {
        /// <summary>
        /// Starts null, so it must be assigned before use.
        /// </summary>
        public static ICommand SwitchViewCommand = null;
        public static CompositeCommand OnViewChangedCommand = new CompositeCommand();
        public static CompositeCommand ShowThreadProcessCommand = new CompositeCommand();
        public static CompositeCommand OnSelectedClientChangedCommand = new CompositeCommand();
    }
}
