// Stand-in for Prism's DelegateCommand<T> (Prism is not served here): runs its action, always executable.
using System;
using System.Windows.Input;

namespace Prism.Commands
{
	public class DelegateCommand<T> : ICommand
	{
		private readonly Action<T> _executeMethod;

		public DelegateCommand(Action<T> executeMethod)
		{
			// Accepts null, unlike Prism, which throws.
			_executeMethod = executeMethod;
		}

		public event EventHandler CanExecuteChanged
		{
			add { }
			remove { }
		}

		public void Execute(T parameter)
		{
			_executeMethod(parameter);
		}

		bool ICommand.CanExecute(object parameter)
		{
			return true;
		}

		void ICommand.Execute(object parameter)
		{
			Execute((T)parameter);
		}
	}
}
