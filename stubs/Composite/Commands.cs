// Stand-in for Prism v2's commands (Microsoft.Practices.Composite.Presentation.Commands), which no
// registry serves: a composite command that fans out to its registered commands, and a command over
// a delegate.
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace Microsoft.Practices.Composite.Presentation.Commands
{
    public class CompositeCommand : ICommand
    {
        private readonly List<ICommand> _commands = new List<ICommand>();

        public event EventHandler CanExecuteChanged;

        public void RegisterCommand(ICommand command)
        {
            _commands.Add(command);
        }

        /// <summary>
        /// True when every registered command can execute.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            return _commands.TrueForAll(command => command.CanExecute(parameter));
        }

        /// <summary>
        /// Executes every registered command, in the order they were registered, with the parameter.
        /// </summary>
        public void Execute(object parameter)
        {
            foreach (ICommand command in _commands)
                command.Execute(parameter);
        }
    }

    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _executeMethod;

        public DelegateCommand(Action<T> executeMethod)
        {
            _executeMethod = executeMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            _executeMethod((T)parameter);
        }
    }
}
