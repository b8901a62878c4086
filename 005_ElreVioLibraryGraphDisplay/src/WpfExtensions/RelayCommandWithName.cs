/*
 * Wraps an MvvmLight RelayCommand, plain or generic, so it carries a display name. ToString
 * returns that name, while Execute, CanExecute and CanExecuteChanged pass through to the wrapped
 * command. The non-generic wrapper implements IRelayCommandEx, and the generic one implements
 * ICommand.
 */
using System;
using System.Windows.Input;
using GalaSoft.MvvmLight.Command;

namespace ElreVio.LibraryGraphDisplay.WpfExtensions
{
    public class RelayCommandWithName : IRelayCommandEx
    {
        private readonly string _name;
        private readonly RelayCommand _command;

        public RelayCommandWithName(string name, RelayCommand command)
        {
            _name = name;
            _command = command;

            // Re-raises the inner command's CanExecuteChanged with the original sender, so
            // controls subscribed to the wrapper know when to query CanExecute again.
            _command.CanExecuteChanged += (s, e) => CanExecuteChanged?.Invoke(s, e);
        }

        public event EventHandler? CanExecuteChanged;

        public void Execute(object parameter)
        {
            _command.Execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        /// <summary>
        /// Any control that shows the command as text, such as a list or menu entry, displays this
        /// name.
        /// </summary>
        public override string ToString()
        {
            return _name;
        }
    }

    public class RelayCommandWithName<T> : ICommand
    {
        private readonly string _name;
        private readonly RelayCommand<T> _command;

        public RelayCommandWithName(string name, RelayCommand<T> command)
        {
            _name = name;
            _command = command;

            _command.CanExecuteChanged += (s, e) => CanExecuteChanged?.Invoke(s, e);
        }

        public event EventHandler? CanExecuteChanged;

        public void Execute(object parameter)
        {
            // The parameter is passed on untyped, and its conversion to T is left to
            // RelayCommand<T>.
            _command.Execute(parameter);
        }

        public bool CanExecute(object parameter)
        {
            return _command.CanExecute(parameter);
        }

        public override string ToString()
        {
            return _name;
        }
    }
}
