/*
 * Gives view models property-change notification tied to the thread that created them. The
 * creating thread's Dispatcher is captured once, and NotifyPropertyChanged refuses calls from any
 * other thread. A notification can also ask WPF's CommandManager to re-evaluate commands, which
 * RelayCommand listens to.
 */
using System.ComponentModel;
using System.Windows.Input;
using System.Windows.Threading;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM
{
    /// <summary>
    /// Implements the base for all the view models.
    /// </summary>
    public class BaseViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Dispatcher object for the current thread
        /// </summary>
        readonly Dispatcher dispatcher = Dispatcher.CurrentDispatcher;

        /// <summary>        
        /// Occurs when a property value changes.        
        /// </summary> 
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>        
        /// Obtains the dispatcher object for this view model.        
        /// </summary>        
        /// <value>The dispatcher object for this view model.</value>
        protected Dispatcher Dispatcher
        {
            // Returns the dispatcher captured at construction, which subclasses can use to send
            // work back to the creating thread.
            get
            {
                return dispatcher;
            }
        }

        #region Public Methods
        /// <summary>        
        /// Notify all property value listeners the value has changed.        
        /// </summary> 
        /// <param name="propertyName">Name of the property which has changed.</param>
        /// <param name="isCommandRelated">Whether command availability should be re-evaluated.</param>
        public void NotifyPropertyChanged(string propertyName, bool isCommandRelated)
        {
            if (PropertyChanged != null)
            {
                // The thread check runs only when someone has subscribed, so calls from the wrong
                // thread pass silently until a view binds.
                if (dispatcher != Dispatcher.CurrentDispatcher)
                {
                    throw new System.InvalidOperationException("Notification is called in the wrong thread.");
                }

                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                if (isCommandRelated)
                {
                    // Makes CommandManager raise RequerySuggested, so the CanExecute of every
                    // RelayCommand is asked again.
                    CommandManager.InvalidateRequerySuggested();
                }
            }
        }


        /// <summary>        
        /// Notify all property value listeners the value has changed.        
        /// </summary> 
        /// <param name="propertyName">Name of the property which has changed.</param>
        public void NotifyPropertyChanged(string propertyName)
        {
            NotifyPropertyChanged(propertyName, false);
        }
        #endregion
    }
}
