/*
 * Hosts three parameter controls as a client view: Load and Save each pass straight to all three
 * in a fixed order, and the save command calls Save with no completion callback. Focus goes only
 * to the financial parameter control.
 */
using System;
using System.Windows.Input;
using CFP.Commands;
using CFP.Infrastructure;

namespace CFP.Modules.ParamSetting
{
    /// <summary>
    /// 参数设置: the user's own financial parameters, education fees and default client template,
    /// each on its tab; Save stores all three.
    /// </summary>
    public partial class MainPage : ClientView
    {
        public MainPage()
        {
            InitializeComponent();
            BindCommand();
        }

        public override ViewNames ViewName
        {
            get { return ViewNames.ParamSetting; }
        }

        protected override void BindCommand()
        {
            CommandBinding save = new CommandBinding(ClientCommands.SaveClientCommand);
            save.Executed += delegate { Save(null); };
            CommandBindings.Add(save);
        }

        public override void Load()
        {
            FinancialParamCtl.Load();
            EducationFeeCtl.Load();
            UserTemplateCtl.Load();
        }

        public override bool Save(Action threadCompletedHandle)
        {
            // The non-short-circuit & makes all three controls save even when an earlier one
            // returns false; the result is true only if every one succeeds.
            bool saved = FinancialParamCtl.Save(null) & EducationFeeCtl.Save(null) & UserTemplateCtl.Save(null);
            if (threadCompletedHandle != null)
                threadCompletedHandle();
            return saved;
        }

        public override void ResetFocus()
        {
            FinancialParamCtl.ResetFocus();
        }
    }
}
