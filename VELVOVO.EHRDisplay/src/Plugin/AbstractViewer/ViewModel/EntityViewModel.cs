/*
 * Backs the view of one health-record entity and fills its preview list with the exam's image
 * series. LoadAbstracts cancels any earlier load, clears the list, copies the descriptor's status
 * and name into bindable properties and starts the loader. The loader reports each series through
 * SeriesCreatedEvent, possibly from another thread. The handler moves that call onto the
 * dispatcher captured at construction before adding an AbstractItem. The three commands do no work
 * themselves; they only raise events for the host to handle.
 */
#region

using System.Collections.ObjectModel;
using System;
using System.Threading;
using System.Windows.Threading;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.MVVM;

#endregion

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel
{
    public class EntityViewModel : BaseViewModel
    {
        private object           _Locker     = new object();
        private string           _ExamStatus = "";
        private string           _ExamDescription = "";
        /// <summary>
        /// Captured once so that series reported from loader threads can be added on the thread
        /// that owns the bound collection.
        /// </summary>
        private readonly Dispatcher                			_Dispatcher;
        private EHREntityDescriptor _EHREntityDescriptor;
        private AbstractViewModel 	_AbtractViewModel;
        private Filter 				_Filter;
        private Mode 				_Mode;
        private RelayCommand 		_ViewSettingsCommand;
		private RelayCommand 		_ViewAbstractsCommand;
		private RelayCommand 		_LoadAbstractsCommand;
        private AbstractLoader      AbstractLoader = new AbstractLoader();

        /// <summary>
        /// The setter also notifies AbstractItemCollection, because that property only forwards to
        /// the current AbstractViewModel and a binding to it must refresh when the model is
        /// replaced.
        /// </summary>
        public AbstractViewModel AbstractViewModel
        {
            get { return _AbtractViewModel; }
            private set
            {
            	if (ReferenceEquals(this._AbtractViewModel, value)) return;

                this._AbtractViewModel = value;
                
                NotifyPropertyChanged("AbstractItemCollection");
                NotifyPropertyChanged ("AbstractViewModel");
            }
        }

        /// <summary>
        /// The constructor sets AbstractViewModel before anything can read it, so this getter has a
        /// model to forward to.
        /// </summary>
        public ObservableCollection<AbstractItem> AbstractItemCollection
        {
            get { return this.AbstractViewModel.AbstractItemCollection; }
        }

        /// <summary>
        /// Raised by the matching commands; with no subscriber, executing a command does nothing.
        /// </summary>
        public event Action ViewSettingsEvent;

        public event Action ViewAbstractsEvent;

        public event Action LoadAbstractsEvent;

        public EntityViewModel()
        {
            this.Mode 		= Plugin.Mode.Detailed;
            this.Filter 	= Plugin.Filter.Undefined;
            
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so the view model must
            // be constructed on the UI thread for the marshalling in the series handler to reach
            // the view.
            _Dispatcher = Dispatcher.CurrentDispatcher;

            this.AbstractViewModel = new AbstractViewModel();

			// Subscribed before any load can start, so no series reported by the loader is missed.
			AbstractLoader.SeriesCreatedEvent += AbstractLoader_SeriesCreatedEvent;

			ViewSettingsCommand = new RelayCommand(p => OnViewSettings());
			ViewAbstractsCommand = new RelayCommand(p => OnViewAbstracts());
			LoadAbstractsCommand = new RelayCommand(p => OnLoadAbstracts());
        }

        private void OnLoadAbstracts()
        {
			if (LoadAbstractsEvent != null)
				LoadAbstractsEvent();
        }

        private void OnViewAbstracts()
        {
			if (ViewAbstractsEvent != null)
				ViewAbstractsEvent();
        }

        /// <summary>
        /// Derived from Mode rather than stored, which is why the Mode setter also raises
        /// IsDetailed.
        /// </summary>
        public bool IsDetailed
        {
        	get { return this.Mode == Plugin.Mode.Detailed; }
        }

        public Filter Filter
        {
        	get { return _Filter; }
        	set
			{
				if (_Filter == value) return;

				_Filter = value;

				NotifyPropertyChanged ("Filter");
			}
        }

        public Mode Mode
        {
        	get { return _Mode; }
        	set
			{
				if (_Mode == value) return;

				_Mode = value;

				NotifyPropertyChanged ("IsDetailed");
				NotifyPropertyChanged ("Mode");
			}
        }

        public RelayCommand ViewSettingsCommand
        {
        	get { return _ViewSettingsCommand; }
        	set
			{
				if (ReferenceEquals(_ViewSettingsCommand, value)) return;

				_ViewSettingsCommand = value;

				NotifyPropertyChanged ("ViewSettingsCommand");
			}
		}

        public RelayCommand ViewAbstractsCommand
        {
        	get { return _ViewAbstractsCommand; }
        	set
			{
				if (ReferenceEquals(_ViewAbstractsCommand, value)) return;

				_ViewAbstractsCommand = value;

				NotifyPropertyChanged ("ViewAbstractsCommand");
			}
		}

        public RelayCommand LoadAbstractsCommand
        {
        	get { return _LoadAbstractsCommand; }
        	set
			{
				if (ReferenceEquals(_LoadAbstractsCommand, value)) return;

				_LoadAbstractsCommand = value;

				NotifyPropertyChanged ("LoadAbstractsCommand");
			}
		}

        private void OnViewSettings()
        {
            if (ViewSettingsEvent != null)
                ViewSettingsEvent();
        }

        /// <summary>
        /// When called off the UI thread, the handler queues itself on the captured dispatcher and
        /// returns. The queued call passes CheckAccess and adds the item, so every Add runs on the
        /// UI thread in the order the calls were queued.
        /// </summary>
        void AbstractLoader_SeriesCreatedEvent(SeriesDescriptor Series)
        {
            if (!_Dispatcher.CheckAccess())
            {
                _Dispatcher.BeginInvoke((Action)(() => this.AbstractLoader_SeriesCreatedEvent(Series)));
                return;
            }

            this.AbstractViewModel.Add (new AbstractItem(Series));
        }

        public string ExamStatus
        {
            get { return _ExamStatus; }
            set
            {
                if (string.Equals(_ExamStatus, value, StringComparison.Ordinal)) return;

                _ExamStatus = value;

                NotifyPropertyChanged("ExamStatus");
            }
        }

        public string ExamDescription
        {
            get { return _ExamDescription; }
            set
            {
                if (string.Equals(_ExamDescription, value, StringComparison.Ordinal)) return;

                _ExamDescription = value;

                NotifyPropertyChanged("ExamDescription");
            }
        }

        public EHREntityDescriptor EHREntityDescriptor
        {
        	get { return _EHREntityDescriptor; }
        	set
            {
                if (ReferenceEquals(_EHREntityDescriptor, value)) return;

                this._EHREntityDescriptor = value;
                
                NotifyPropertyChanged ("EHREntityDescriptor");
            }
        }

        /// <summary>
        /// Cancelling before clearing keeps series from an earlier exam out of the new list. With
        /// no descriptor, the status and description are blanked and nothing is loaded.
        /// </summary>
        public void LoadAbstracts()
        {
            AbstractLoader.CancelLoadAsync();
            this.AbstractViewModel.Clear();

            if (EHREntityDescriptor == null)
            {
                ExamStatus      = "";
                ExamDescription = "";
                return;
            }

            ExamStatus      = EHREntityDescriptor.Status;
            ExamDescription = EHREntityDescriptor.DisplayName;

            AbstractLoader.LoadExamAsync(EHREntityDescriptor);
        }

        /// <summary>
        /// Cancels any running asynchronous load and clears the list before checking the
        /// descriptor. An empty token is handed to the parameterless overload, which does both
        /// again. Any other token goes to the loader's LoadExam instead of LoadExamAsync.
        /// </summary>
        public void LoadAbstracts(CancellationToken cancelToken)
        {
            AbstractLoader.CancelLoadAsync();
            this.AbstractViewModel.Clear();

            if (EHREntityDescriptor == null)
            {
                ExamStatus      = "";
                ExamDescription = "";
                return;
            }

            // default(CancellationToken) equals CancellationToken.None, so a caller passing
            // default also takes this path.
            if (cancelToken == CancellationToken.None)
            {
                this.LoadAbstracts();
                return;
            }

            ExamStatus      = EHREntityDescriptor.Status;
            ExamDescription = EHREntityDescriptor.DisplayName;

            AbstractLoader.LoadExam(EHREntityDescriptor, cancelToken);
        }
    }
}
