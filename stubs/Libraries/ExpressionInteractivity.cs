// Stand-in for Microsoft.Expression.Interactions (Blend SDK), namespace
// Microsoft.Expression.Interactivity.Core: ActionCommand, as ViewModels/ConfigAlarmsModels.cs creates it
// from methods taking the command parameter. Plain working code.
using System;
using System.Windows.Input;

namespace Microsoft.Expression.Interactivity.Core
{
    /// <summary>A command that is always enabled and hands the command parameter to its action.</summary>
    public sealed class ActionCommand : ICommand
    {
        private readonly Action<object> _action;

        public ActionCommand(Action<object> objectAction)
        {
            _action = objectAction ?? throw new ArgumentNullException(nameof(objectAction));
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => true;

        public void Execute(object parameter) => _action(parameter);
    }
}
