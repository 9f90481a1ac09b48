/*
 * Declares the client-screen commands as static RoutedUICommand fields, each with display text, a
 * name, ClientCommands as owner and one default key gesture. The fields hold no handlers; a view
 * acts on a command only through a CommandBinding for it, and a gesture fires the command along
 * the focused element's route.
 */
using System.Windows.Input;

namespace CFP.Commands
{
    /// <summary>
    /// Fields are created once, when ClientCommands is first used, and command bindings match these
    /// exact instances, so XAML and code must reference these fields rather than new commands with
    /// the same name.
    /// </summary>
    public class ClientCommands
    {
        //Client commands
        public static RoutedUICommand SetDefaultClientCommand = new RoutedUICommand("Default Client", "DefaultClient", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.Q, ModifierKeys.Control) });
        public static RoutedUICommand NewClientCommand = new RoutedUICommand("New Client", "NewClient", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });
        /// <summary>
        /// Edit, delete and reset focus use keys with no modifier (Return, Delete, Escape), so they
        /// fire whenever the focused element lets these keys reach the command bindings.
        /// </summary>
        public static RoutedUICommand EditClientCommand = new RoutedUICommand("Edit Client", "EditClient", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.Return) });
        public static RoutedUICommand SaveClientCommand = new RoutedUICommand("Save Client", "SaveClient", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.S, ModifierKeys.Control) });
        public static RoutedUICommand LastStepCommand = new RoutedUICommand("Last Step", "LastStep", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.F5) });
        public static RoutedUICommand NextStepCommand = new RoutedUICommand("Next Step", "NextStep", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.F6) });
        public static RoutedUICommand DeleteClientCommand = new RoutedUICommand("Delete Client", "DeleteClient", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.Delete) });
        public static RoutedUICommand ResetFocusCommand = new RoutedUICommand("Reset Focus", "ResetFocus", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.Escape) });
        public static RoutedUICommand ExportExcel = new RoutedUICommand("Export Excel", "ExportExcel", typeof(ClientCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.P, ModifierKeys.Control) });
        public static RoutedUICommand ExportReport = new RoutedUICommand("Export Report", "ExportReport", typeof(ClientCommands),
                                     new InputGestureCollection() { new KeyGesture(Key.R, ModifierKeys.Control) });
    }
}
