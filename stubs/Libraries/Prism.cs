// Stand-in for Microsoft.Practices.Prism 4 (Prism.dll): the command and view-model base types the
// program uses, DelegateCommand, DelegateCommand<T> and NotificationObject. Written from the callers;
// plain working code.
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>A command that runs the action it was given.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod = null)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecute = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute();

        public void Execute(object parameter) => _execute();
    }

    /// <summary>A command that runs the action it was given with the command parameter, cast to T.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> _execute;
        private readonly Func<T, bool> _canExecute;

        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod = null)
        {
            _execute = executeMethod ?? throw new ArgumentNullException(nameof(executeMethod));
            _canExecute = canExecuteMethod;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter) => _canExecute == null || _canExecute((T)parameter);

        public void Execute(object parameter) => _execute((T)parameter);
    }
}

namespace Microsoft.Practices.Prism.ViewModel
{
    /// <summary>Base of the view models: raises PropertyChanged for a property name.</summary>
    public abstract class NotificationObject : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }

        /// <summary>Raises PropertyChanged for the property the lambda reads, as in () => Name.</summary>
        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            if (propertyExpression?.Body is not MemberExpression member)
                throw new ArgumentException("The expression must read a property, as in () => Name.", nameof(propertyExpression));
            RaisePropertyChanged(member.Member.Name);
        }
    }
}
