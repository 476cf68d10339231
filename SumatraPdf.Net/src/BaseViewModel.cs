/*
 * Base for view models that raise PropertyChanged, tied to the dispatcher of the thread that
 * constructed the instance. A notification raised from any other thread throws, and
 * command-related ones also ask WPF to re-query CanExecute on every command.
 */
using System;
namespace SumatraPdf.Net
{
	public class BaseViewModel : System.ComponentModel.INotifyPropertyChanged
	{
		private System.Windows.Threading.Dispatcher dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		protected System.Windows.Threading.Dispatcher Dispatcher
		{
			get { return this.dispatcher; }
		}

		public void NotifyPropertyChanged(string propertyName, bool isCommandRelated)
		{
			if (this.PropertyChanged != null)
			{
				// The check runs only when there are subscribers, so a call from another thread
				// must first be marshalled through Dispatcher.
				if (this.dispatcher != System.Windows.Threading.Dispatcher.CurrentDispatcher)
				{
					throw new InvalidOperationException("Notification is called in the wrong thread.");
				}

				this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

				if (isCommandRelated)
				{
					System.Windows.Input.CommandManager.InvalidateRequerySuggested();
				}
			}
		}

		public void NotifyPropertyChanged(string propertyName)
		{
			this.NotifyPropertyChanged(propertyName, false);
		}
	}
}
