/*
 * Base class for client editing views. Derived views override the virtual Save, Load, export,
 * Cancel and ResetFocus hooks; here those hooks do nothing, and Save simply returns true.
 * BindCommand looks up two named elements: a text box that takes keyboard focus when it becomes
 * visible, and a grid whose Enter and arrow keys move focus between fields. SubmitLastOne pushes
 * the focused text box's pending text into its binding source.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using CFP.Infrastructure;
using CFP.Utils;
using AllowArrowNavigationDirection = CFP.Utils.AllowArrowNavigationDirection;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using UserControl = System.Windows.Controls.UserControl;

namespace CFP.Modules
{
	public class ClientView : UserControl, IClientView
	{
		#region Constructor

        protected String _oldObjectString = "";
        /// <summary>
        /// BindCommand looks up the element with this name to receive focus; a derived view can
        /// assign another name before BindCommand runs.
        /// </summary>
        protected string _firstControlName = "FirstControl";
        public ClientView()
		{
			
        }
        #endregion

        #region Properties
        public System.Guid CurrentClientID
        {
            get;
            set;
        }
        public virtual CFP.Infrastructure.ViewNames ViewName { get; set; }

        public virtual bool IsModified { get; set; }


		#endregion

		#region Methods

        #region Public
        /// <summary>
        /// Returns true without calling the handler.
        /// </summary>
        public virtual bool Save(Action threadCompletedHandle)
        {
            return true;
        }

        public virtual void Load()
        {

        }
        public virtual void ExportToPDF()
        {

        }
        public virtual void ExportToExcel()
        {

        }
        public virtual void ResetFocus()
        { }
        public virtual void Cancel()
        {

        }
        #endregion

        #endregion


        #region Protected
        /// <summary>
        /// A TextBox Text binding normally updates its source only when the box loses focus, so
        /// text still being typed in the focused box would be missed by a save; this pushes it
        /// through. It returns without doing anything when there is no focus scope, the focused
        /// element is not a TextBox, or its Text has no binding.
        /// </summary>
        protected void SubmitLastOne()
        {
            var focusScope = System.Windows.Input.FocusManager.GetFocusScope(this);
            if (focusScope == null)
                return;
            IInputElement element = System.Windows.Input.FocusManager.GetFocusedElement(focusScope);
            TextBox textBox = element as TextBox;
            if (textBox == null)
                return;
            BindingExpression be = BindingOperations.GetBindingExpression(textBox, TextBox.TextProperty);
            if (be != null)
                be.UpdateSource();
        }
        #endregion

        #region Private

        /// <summary>
        /// Either element is skipped if it is missing or of another type, so views without them
        /// still work. Each call adds one more handler to the same events.
        /// </summary>
        protected virtual void BindCommand()
        {
            object control = this.FindName(_firstControlName);
            if (control != null && control is TextBox)
            {
                TextBox txtbox = control as TextBox;
                txtbox.IsVisibleChanged += new System.Windows.DependencyPropertyChangedEventHandler(FirstControl_IsVisibleChanged);
            } 
           
            object objGrid = this.FindName("ClientGrid");
            if (objGrid != null && objGrid is Grid)
            {
                Grid gridClient = objGrid as Grid;
                gridClient.PreviewKeyDown += new KeyEventHandler(Grid_PreviewKeyDown);
            }
        }

        /// <summary>
        /// Preview events tunnel from the root, so the grid sees the key before the focused child
        /// does. Enter always moves focus to the next control. Up and Down move focus only when the
        /// source element's FlagAttached.PositionProperty allows that direction; otherwise the key
        /// reaches the control unchanged.
        /// </summary>
        protected void Grid_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			try
			{
				if (e.Key == Key.Return)
				{
					UIElement el = e.OriginalSource as UIElement;
					// Marking Enter as handled stops the focused control, for example a multi-line
					// text box, from also acting on it.
					e.Handled = true;
					el.MoveFocus(new TraversalRequest(FocusNavigationDirection.Next));
				}
				else if (e.Key == System.Windows.Input.Key.Up)
				{
					UIElement el = e.OriginalSource as UIElement;
					// When this value is null, the Up key is left to the control.
					var p = el.GetValue(FlagAttached.PositionProperty);
					if (p != null)
					{
						AllowArrowNavigationDirection direction = (AllowArrowNavigationDirection)p;
						// Both allows Up and Down movement.
						if (direction == AllowArrowNavigationDirection.Up || direction == AllowArrowNavigationDirection.Both)
						{
							e.Handled = true;
							el.MoveFocus(new TraversalRequest(FocusNavigationDirection.Up));
						}
					}
				}
				else if (e.Key == System.Windows.Input.Key.Down)
				{
					UIElement el = e.OriginalSource as UIElement;
					var p = el.GetValue(FlagAttached.PositionProperty);
					if (p != null)
					{
						AllowArrowNavigationDirection direction = (AllowArrowNavigationDirection)p;
						if (direction == AllowArrowNavigationDirection.Down || direction == AllowArrowNavigationDirection.Both)
						{
							e.Handled = true;
							el.MoveFocus(new TraversalRequest(FocusNavigationDirection.Down));
						}
					}
				}
			}
			catch
			{}
		}


        /// <summary>
        /// Runs when the control is shown and when it is hidden; only the switch to visible moves
        /// focus, so the first field gets focus each time the view appears.
        /// </summary>
        private void FirstControl_IsVisibleChanged(Object sender, System.Windows.DependencyPropertyChangedEventArgs e)
        {
            bool newVlaue = (bool)e.NewValue;
            if (!newVlaue)
                return;
            if (sender is TextBox)
           ((TextBox)sender).Focus();
        }
        #endregion
    }
}
