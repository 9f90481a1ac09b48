/*
 * Provides the main shell control of the planner, hosted in a DialogFrame. It wires wizard and
 * client commands, tree-view navigation, client search and the toolbar buttons to shared state in
 * GlobalDataInstance. Every view change goes through OnViewChangedCommand to
 * ViewChangedCommandExecuted. That method asks whether to save or discard edits in the active
 * view, keeps users without a current client on the client list, runs SwitchViewCommand, and then
 * brings the tree selection, the toolbar button styles and the client image into line with the new
 * view. Flags stop the tree's selection events and the view-change code from triggering each
 * other.
 */
namespace CFP
{
	#region Using Directives
using CFP.Commands;
using CFP.Dialog;
using CFP.Infrastructure;
using CFP.Modules;
using CFP.Toolbars;
using CFP.Utils;
using Microsoft.Practices.Composite.Presentation.Commands;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Dratezo.Business;
using Dratezo.Tools.DataDictionary;
using VeldeDex.UI.Controls;
	#endregion

	public partial class Shell : UserControl, IDialogCtrl
	{
		/// <summary>
		/// Holds the frame set through the write-only ParentDialogFrame property. It is used as the
		/// owner of the "no client" message box, so it stays null until the host assigns it.
		/// </summary>
		DialogFrame _parentDialogFrame;
		public DialogFrame ParentDialogFrame { set { _parentDialogFrame = value; } }

		public UserControl DialogCtrl => this;

        /// <summary>
        /// Exposes the bottom-right grip so the hosting dialog frame can use it for resizing.
        /// </summary>
        public System.Windows.Shapes.Rectangle ResizeRectangle => this.bottomRightSizeGrip;

        public Shell()
		{
			this.InitializeComponent();
			// Commands are bound before the labels are filled. GlobalDataInstance must already
			// hold a current client and user, and the user's ExpireDate must have a value, or the
			// Value access throws.
			this.BindCommand();
            this.CurrentClientName.DataContext = GlobalDataInstance.Instance.CurrentClient;
            this.CurrentUserName.Text += GlobalDataInstance.Instance.CurrentUser.UserName;
            this.ExpireDate.Text += GlobalDataInstance.Instance.CurrentUser.ExpireDate.Value.ToShortDateString();
            // These toolbar buttons are the only ones NavigateButton restyles when the view
            // changes.
            btnList = new List<Button>();
            btnList.Add(PlannerToolbar.btn_education);
            btnList.Add(PlannerToolbar.btn_investment);
            btnList.Add(PlannerToolbar.btn_insurance);
            btnList.Add(PlannerToolbar.btn_tax);
            btnList.Add(PlannerToolbar.btn_others);
            btnList.Add(PlannerToolbar.btn_retirement);
            btnList.Add(PlannerToolbar.btn_param);
        }

		private void BindCommand()
		{
			// A class handler applies to every TextBox of the application, not just those inside
			// this shell, so any text box selects all its text on focus.
			EventManager.RegisterClassHandler(typeof (TextBox), GotFocusEvent, new RoutedEventHandler(TextBox_GotFocus));

			var newClientCommand = new CommandBinding(ClientCommands.NewClientCommand);
			newClientCommand.Executed += this.NewClientHandle;
			this.CommandBindings.Add(newClientCommand);

			var lastStepCommand = new CommandBinding(ClientCommands.LastStepCommand);
			lastStepCommand.Executed += this.LastStepHandle;
			lastStepCommand.CanExecute += this.LastStepCanExecute;
			this.CommandBindings.Add(lastStepCommand);

			var nextStepCommand = new CommandBinding(ClientCommands.NextStepCommand);
			nextStepCommand.Executed += this.NextStepHandle;
			nextStepCommand.CanExecute += this.NextStepCanExecute;
			this.CommandBindings.Add(nextStepCommand);

			var focusResetCommand = new CommandBinding(ClientCommands.ResetFocusCommand);
			focusResetCommand.Executed += this.ResetFocusHandle;
			this.CommandBindings.Add(focusResetCommand);

			// These delegates are registered with shared composite commands, so executing the
			// command anywhere in the program reaches this shell.
			CFPCommands.OnViewChangedCommand.RegisterCommand(new DelegateCommand<ViewNames>(this.ViewChangedCommandExecuted));
			CFPCommands.ShowThreadProcessCommand.RegisterCommand(new DelegateCommand<bool>(this.ShowThreadProcessCommandExecuted));
            CFPCommands.OnSelectedClientChangedCommand.RegisterCommand(new DelegateCommand<ViewNames>(this.OnGroupCountChanged));
        }

		public void ResetFocus()
		{
			GlobalDataInstance.Instance.ActiveView.ResetFocus();
		}

		private void ShowThreadProcessCommandExecuted(bool parameter)
		{
			// Hidden rather than Collapsed keeps the animation's layout space, so the layout does
			// not shift when busy state toggles.
			BusyAnimation.Visibility = parameter ? Visibility.Visible : Visibility.Hidden;
		}

        private void OnGroupCountChanged(ViewNames parameter)
        {
            // The count runs from 0 to 6 and picks the image file. For example, a client with two
            // plan groups shows "/Images/client2.PNG". The ViewNames parameter is ignored.
            int plansCount = GetPlansCount();
            string uri = string.Format("/Images/client{0}.PNG", plansCount);

            System.Windows.Media.Imaging.BitmapImage bi = new System.Windows.Media.Imaging.BitmapImage();
            bi.BeginInit();
            bi.UriSource = new Uri(uri, UriKind.Relative);
            bi.EndInit();
            ImageClient.Source = bi;
        }

		private void ViewChangedCommandExecuted(ViewNames view)
		{
			// Without a switch command nothing happens at all: no prompt, no tree or toolbar
			// update.
			if (CFPCommands.SwitchViewCommand == null)
			{
				return;
			}

			bool isModified = Common.ActiveViewModified();
			if (this.CheckCurrentViewModified(isModified))
			{
				IClientView activeView = GlobalDataInstance.Instance.ActiveView;
                // When the user chooses to save, the switch and the tree sync run inside Save's
                // callback, after the save. If Save returns false, the tree is re-synced to the
                // still-active view and the toolbar and client image are left as they were.
                if (!activeView.Save(() =>
				          {
				              CFPCommands.SwitchViewCommand.Execute(view);
				              this.SynchronizeSelectedItemofTreeView();
				          }))
				{
					this.SynchronizeSelectedItemofTreeView();
					return;
				}
			}
			else
			{
				if (isModified)
				{
					// Declining to save discards the active view's edits before leaving it.
					GlobalDataInstance.Instance.ActiveView.Cancel();
				}

				// With no client chosen and not creating one, every view except Questionnaire is
				// redirected to ClientListView. The prompt is skipped when ClientListView
				// itself was requested, and the switch is skipped when it is already active.
				if (GlobalDataInstance.Instance.CurrentClientID == Guid.Empty && !GlobalDataInstance.Instance.IsNewClient
					&& view != ViewNames.Questionnaire)
				{
					if (view != ViewNames.ClientListView)
					{
                        Common.MessageBoxShow(this._parentDialogFrame, "当前客户为空,请选择当前客户!");
					}
					if (GlobalDataInstance.Instance.ActiveView == null || GlobalDataInstance.Instance.ActiveView.ViewName != ViewNames.ClientListView)
					{
						CFPCommands.SwitchViewCommand.Execute(ViewNames.ClientListView);
						// After the redirect to the client list, the shared client's name is
						// overwritten with a placeholder label.
						GlobalDataInstance.Instance.CurrentClient.ClientName = "未选择";
					}

					this.SynchronizeSelectedItemofTreeView();
					return;
				}

				CFPCommands.SwitchViewCommand.Execute(view);
				this.SynchronizeSelectedItemofTreeView();
			}

			this.NavigateButton(view);
			// Passing StartViewFlag triggers OnGroupCountChanged through the shared command, which
			// refreshes the client image for the current plan groups.
			CFPCommands.OnSelectedClientChangedCommand.Execute(ViewNames.StartViewFlag);
		}

		private void ResetFocusHandle(object sender, ExecutedRoutedEventArgs e)
		{
			GlobalDataInstance.Instance.ActiveView.ResetFocus();
		}

		private void NewClientHandle(object sender, ExecutedRoutedEventArgs e)
		{
			// The flag must be set before the view change, so the no-client check in
			// ViewChangedCommandExecuted lets ClientInformation open with an empty client ID.
			GlobalDataInstance.Instance.IsNewClient = true;
			CFPCommands.OnViewChangedCommand.Execute(ViewNames.ClientInformation);
		}

		#region Wizard CommandHandle

		private bool CheckCurrentViewModified(bool isModified)
		{
			// Unmodified views skip the dialog. Otherwise the result is the user's answer to the
			// save prompt.
			if (!isModified)
				return false;

            return Common.ShowMessageDialog(null, "当前的内容已经被修改,是否保存?");
		}

		private void LastStepHandle(object sender, ExecutedRoutedEventArgs e)
		{
			// Wizard steps follow the numeric order of ViewNames, from ClientListView up to
			// IncomeInformation; a step back or forward is the neighbouring enum value. Both the
			// Execute and CanExecute handlers check the same bounds.
			if (GlobalDataInstance.Instance.ActiveView.ViewName > ViewNames.ClientListView)
			{
				// Subtracting 1 from the enum value gives the previous wizard step, which goes
				// through the normal view-change path and its save prompt.
				CFPCommands.OnViewChangedCommand.Execute((ViewNames)(GlobalDataInstance.Instance.ActiveView.ViewName - 1));
			}
		}

		private void LastStepCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// These handlers read ActiveView without a null check, so a view must be active
			// whenever the command manager queries them.
			e.CanExecute = (GlobalDataInstance.Instance.ActiveView.ViewName > ViewNames.ClientListView);
		}

		private void NextStepHandle(object sender, ExecutedRoutedEventArgs e)
		{
			if (GlobalDataInstance.Instance.ActiveView.ViewName < ViewNames.IncomeInformation)
			{
				CFPCommands.OnViewChangedCommand.Execute((ViewNames)(GlobalDataInstance.Instance.ActiveView.ViewName + 1));
			}
		}

		private void NextStepCanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			e.CanExecute = (GlobalDataInstance.Instance.ActiveView.ViewName < ViewNames.IncomeInformation);
		}

		#endregion

		#region 客户搜索

		private void SearchTextBox_TextChanged(object sender, TextChangedEventArgs e)
		{
			// Text made only of whitespace closes the popup, but a non-blank query is passed to
			// Refresh untrimmed.
			if (string.IsNullOrEmpty(this.SearchTextBox.Text.Trim()))
			{
				this.SearchContentPopup.IsOpen = false;
				return;
			}
			this.SearchContentPopup.IsOpen = true;
			this.ClientSearchResults.Refresh(this.SearchTextBox.Text);
		}

		private void AdvancedSearchLink_Click(object sender, MouseButtonEventArgs e)
		{
			bool isModified = Common.ActiveViewModified();

			if (this.CheckCurrentViewModified(isModified))
			{
				// It uses the same save-or-discard prompt as a view change, but without a
				// callback. Save's result is ignored, and the search dialog opens in every case.
				GlobalDataInstance.Instance.ActiveView.Save(null);
			}
			else if (isModified)
			{
				GlobalDataInstance.Instance.ActiveView.Cancel();
			}

			AdvancedSearchDlgCtrl searchDlg = new AdvancedSearchDlgCtrl();
			Common.ShowDialog(searchDlg);
		}

		#endregion

		#region Treeview selected item changed event

		private void TreeView_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
		{
			TreeViewItem item = e.NewValue as TreeViewItem;
			// A set _ignoreTreeviewSelected flag marks a selection made by this code, which must
			// not start another view change. Items without a Tag are ignored the same way.
			if (this._ignoreTreeviewSelected || item == null || item.Tag == null)
			{
				e.Handled = true;
				return;
			}
			string itemTagStr = item.Tag.ToStringOrNull();
			if (string.IsNullOrEmpty(itemTagStr))
			{
                // An empty tag shows a message and changes nothing. The literal tag "calc" starts
                // the external calculator.
                Common.MessageBoxShow("需要定制开发......");
			}
			else if (itemTagStr.Equals("calc"))
			{
				this.RunCalc();
			}
			else
			{
				// The view change is deferred at Background priority so it runs after the tree
				// finishes its own selection change. _ignoreSynchronizedOperation stops the change
				// from re-selecting tree items while the user's click is still in progress.
				this.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(() =>
				                                                                {
				                                                                    try
				                                                                    {
				                                                                        this._ignoreSynchronizedOperation = true;
				                                                                        CFPCommands.OnViewChangedCommand.Execute(item.Tag);
				                                                                    }
				                                                                    finally
				                                                                    {
				                                                                        this._ignoreSynchronizedOperation = false;
				                                                                    }
				                                                                }));
			}
			e.Handled = true;
		}

		private void RunCalc()
		{
			// ApplicationPath is joined directly to the relative parts, so it must end with a path
			// separator for the calculator path to resolve.
			var p = new Process
			        {
			        	StartInfo =
			        		{
			        			FileName = Setting.Instance.ApplicationPath + "calc\\calc.exe",
			        			UseShellExecute = true,
			        			WorkingDirectory = Setting.Instance.ApplicationPath + "calc"
			        		}
			        };
			p.Start();
		}

		/// <summary>
		/// While true, selection events from the navigator tree are swallowed. Setters save and
		/// restore the previous value so nested changes stay correct.
		/// </summary>
		private bool _ignoreTreeviewSelected = false;

		private void SynchronizeSelectedItemofTreeView()
		{
			if (this._ignoreSynchronizedOperation)
			{
				return;
			}
			// If no tree item matches the active view, the current selection is cleared under the
			// ignore flag. That way the tree never highlights a view that is not shown.
			if (this.SynchronizeSelectedItemofTreeView(this.NavigatorTreeView.Items))
			{
				return;
			}

			if (this.NavigatorTreeView.SelectedItem != null)
			{
				bool ignoreTemp = this._ignoreTreeviewSelected;
				this._ignoreTreeviewSelected = true;
				try
				{
					var treeviewItem = this.NavigatorTreeView.SelectedItem as TreeViewItem;
					if (treeviewItem != null)
					{
						treeviewItem.IsSelected = false;
					}
				}
				finally
				{
					this._ignoreTreeviewSelected = ignoreTemp;
				}
			}
		}

		private bool SynchronizeSelectedItemofTreeView(ItemCollection items)
		{
			// The search is depth-first. An item whose tag names a ViewNames member is a leaf
			// candidate. Only items whose tag is not a view name, such as group nodes, have their
			// children searched. Enum.IsDefined with a string matches member names exactly.
			if (items == null || items.Count < 1)
			{
				return false;
			}
			foreach (TreeViewItem item in items)
			{
				string tag = item.Tag.ToStringEmpty();
				if (Enum.IsDefined(typeof(ViewNames), tag))
				{
					ViewNames view = tag.ToEnum<ViewNames>();
					if (view != GlobalDataInstance.Instance.ActiveView.ViewName)
					{
						// A view item for some other view is skipped, and its children are not
						// searched.
						continue;
					}

					if (!item.IsSelected)
					{
						bool ignoreTemp = this._ignoreTreeviewSelected;
						this._ignoreTreeviewSelected = true;
						try
						{
							this._ignoreTreeviewSelected = true;
							item.IsSelected = true;
						}
						finally
						{
							this._ignoreTreeviewSelected = ignoreTemp;
						}
					}

					// True is returned once the matching item is found, even when it was already
					// selected, so the caller does not clear the selection.
					return true;
				}
				if (this.SynchronizeSelectedItemofTreeView(item.Items))
				{
					return true;
				}
			}
			return false;
		}

		private void treeView_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
		{
			TreeView tv = sender as TreeView;
			// Clicking where there is no selection does nothing. Otherwise the selected item is
			// marked selected again.
			if (tv == null || tv.SelectedValue == null)
			{
				return;
			}
			var item = tv.SelectedItem as TreeViewItem;
			if (item != null)
			{
				item.IsSelected = true;
			}
		}

		#endregion

		private void TextBox_GotFocus(object sender, RoutedEventArgs e)
		{
			TextBox tb = sender as TextBox;
			if (tb != null)
			{
				tb.SelectAll();
			}
		}

        #region 左上角功能导航
        private bool _ignoreSynchronizedOperation = false;
        private List<Button> btnList;

        #endregion

        private void FeedBack(object sender, MouseButtonEventArgs e)
        {
            FeedBackDlg dlg = new FeedBackDlg();
            // The feedback dialog gets its own taskbar entry, with maximize and minimize disabled.
            ModelDialog.Show(new DialogFrame(dlg) { MaximizeButtonState = WindowButtonState.Disable, MinimizeButtonState = WindowButtonState.Disable, ShowInTaskbar = true }, null);
        }

        private void TextBlock_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            Process p = new Process();
            // Only the file name is set, so opening the help file relies on the process start
            // settings of the runtime.
            p.StartInfo.FileName = Setting.Instance.HelpFile;
            p.Start();
        }

        private void NavigateButton(ViewNames view)
        {
            // A button whose CommandParameter is not a ViewNames value gets null here, never
            // equals the view, and always receives the normal toolbar style. If the resource key
            // is not found, TryFindResource returns null and the button loses its style.
            if (btnList == null || btnList.Count < 1)
            {
                return;
            }
            foreach (var btn in btnList)
            {
                ViewNames? btnView = btn.CommandParameter as ViewNames?;
                string styleKey = (view == btnView) ? "NavigationButtonStyle" : "MainToolBarButton";
                btn.Style = this.TryFindResource(styleKey) as Style;
            }

        }

        private int GetPlansCount()
        {
            int result = 0;
            try
            {
                // Each of the six plan groups adds one. If ClientData throws, the catch keeps the
                // count reached so far instead of failing the image update.
                if (ClientData.HasGroup(PlanGroup.投资类))
                {
                    result++;
                }
                if (ClientData.HasGroup(PlanGroup.保险类))
                {
                    result++;
                }
                if (ClientData.HasGroup(PlanGroup.退休类))
                {
                    result++;
                }
                if (ClientData.HasGroup(PlanGroup.税务类))
                {
                    result++;
                }
                if (ClientData.HasGroup(PlanGroup.教育金类))
                {
                    result++;
                }
                if (ClientData.HasGroup(PlanGroup.特殊资金类))
                {
                    result++;
                }

            }
            catch
            {
            }
            return result;
        }

        private void ClientSearchResults_OnChangeClient()
        {
            // Clearing the text also raises TextChanged, which closes the popup. The explicit
            // close makes sure it is shut even so.
            this.SearchTextBox.Text = string.Empty;
            this.SearchContentPopup.IsOpen = false;
        }
    }
}
