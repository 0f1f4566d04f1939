namespace WinProyectECU.Extended {
    using System;
    using System.Windows.Input;

    /// <summary>
    /// An ICommand built from a predicate that tells whether it can run and the action it runs.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Predicate<object> canExecute;
        private readonly Action<object> execute;

        public RelayCommand(Predicate<object> canExecute, Action<object> execute)
        {
            this.canExecute = canExecute;
            this.execute = execute;
        }

        // WPF asks CanExecute again whenever the CommandManager suggests a requery, such as after
        // a connect or disconnect.
        public event EventHandler CanExecuteChanged
        {
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        public bool CanExecute(object parameter)
        {
            return canExecute(parameter);
        }

        public void Execute(object parameter)
        {
            execute(parameter);
        }
    }
}
