/*
 * Declares the plan-screen commands as static routed commands owned by PlanCommands, each carrying
 * display text, a name and one default key gesture. Views handle them through CommandBindings; the
 * fields themselves carry no behavior. Most commands carry Ctrl+N, ImportCommand carries Ctrl+Q,
 * and ViewReport and ImportReport use F10 and F12.
 */
using System.Windows.Input;

namespace CFP.Commands
{
    /// <summary>
    /// Only static fields: each command is built once, when PlanCommands is first touched, and
    /// command bindings match these exact instances.
    /// </summary>
    public class PlanCommands
    {
        public static RoutedUICommand ImportCommand = new RoutedUICommand("Import data", "ImportData", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.Q, ModifierKeys.Control) });
        public static RoutedUICommand EducationFeeSettingCommand = new RoutedUICommand("EduFee Setting", "EduFeeSetting", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });
        /// <summary>
        /// The display text is the same string as the name, "RefreshCommand", so a menu item or
        /// button that shows the command's Text shows that string.
        /// </summary>
        public static RoutedUICommand RefreshCommand = new RoutedUICommand("RefreshCommand", "RefreshCommand", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        public static RoutedUICommand LoadSolution = new RoutedUICommand("LoadSolution", "LoadSolution", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });



        public static RoutedUICommand Delete = new RoutedUICommand("Delete", "Delete", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        public static RoutedUICommand Priority = new RoutedUICommand("Priority", "Priority", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });


        public static RoutedUICommand ReFinancialDiagnosis = new RoutedUICommand("ReFinancialDiagnosis", "ReFinancialDiagnosis", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });


        public static RoutedUICommand ViewPlan = new RoutedUICommand("ViewPlan", "ViewPlan", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        /// <summary>
        /// Typed as RoutedCommand though built as RoutedUICommand, so its Text property is
        /// reachable only after a cast to RoutedUICommand; ReEvaluation is declared the same way.
        /// </summary>
        public static RoutedCommand GeneratePlanReport = new RoutedUICommand("GeneratePlanReport", "GeneratePlanReport", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        /// <summary>
        /// F10 and F12 are plain function keys with no modifier, the only plan gestures that are
        /// not Ctrl combinations.
        /// </summary>
        public static RoutedUICommand ViewReport = new RoutedUICommand("ViewReport", "ViewReport", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.F10) });

        public static RoutedUICommand ImportReport = new RoutedUICommand("ImportReport", "ImportReport", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.F12) });

        public static RoutedUICommand AdvEvaluation = new RoutedUICommand("AdvEvaluation", "AdvEvaluation", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        public static RoutedUICommand ViewResult= new RoutedUICommand("ViewResult", "ViewResult", typeof(PlanCommands),
                                       new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });

        public static RoutedCommand ReEvaluation = new RoutedUICommand("ReEvaluation", "ReEvaluation", typeof(PlanCommands),
                                      new InputGestureCollection() { new KeyGesture(Key.N, ModifierKeys.Control) });








    }
}
