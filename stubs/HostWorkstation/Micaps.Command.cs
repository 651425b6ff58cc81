// Plain stand-in for the host workstation framework: view model commands.
using System;
using System.Windows.Input;

namespace Micaps.Command
{
    /// <summary>
    /// ICommand that runs an action; always executable.
    /// </summary>
    public class DelegateCommand : ICommand
    {
        private Action execute;

        public DelegateCommand(Action execute)
        {
            this.execute = execute;
        }

        public event EventHandler CanExecuteChanged;

        public bool CanExecute(object parameter)
        {
            return true;
        }

        public void Execute(object parameter)
        {
            execute();
        }
    }
}
