/*
 * Shows an entity's abstracts either as a detailed list or in compact mode. In compact mode,
 * clicks on the text blocks open a popup list or ask for a load. The host calls Display to hand
 * over an entity and listens on LoadEntityEvent for load requests. These come from a double click
 * on a list item, or from a quick double click in compact mode. Handlers on the view model are
 * attached when the DataContext becomes an EntityViewModel. Calls arriving off the UI thread,
 * including the click timer's callback, are re-posted to the dispatcher captured at construction.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Message;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;
using System.Timers;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
	/// <summary>
	/// Entity view displaying the abstracts of an entity in detailed or compact form
	/// </summary>
	public partial class EntityView : UserControl
	{
		/// <summary>
		/// Load Entity Event
		/// </summary>
		public event Action<EHREntityDescriptor> LoadEntityEvent;

		/// <summary>
		/// Write Log
		/// </summary>
		public Action<string> LogEvent;

		/// <summary>
		/// Captured on the constructing thread; CheckAccess is tested against it to decide whether
		/// to re-post.
		/// </summary>
		private System.Windows.Threading.Dispatcher _Dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
		/// <summary>
		/// Counts compact-mode left presses within one timer window; taken and reset to 0 in one
		/// step at each evaluation, since the presses and the timer run on different threads.
		/// </summary>
		private int _ClickCounter = 0;
		private Timer _ClickTimer = null;
		private bool _PopupWasOpen = false;

		/// <summary>
		/// Constructor
		/// </summary>
		public EntityView()
		{
			InitializeComponent();
			// The list and the popup list both raise the same load request.
			AbstractView.DoubleClickedEvent += new Action(AbstractView_DoubleClickedEvent);
			((AbstractView)(Popup.Child)).DoubleClickedEvent += new Action(AbstractView_DoubleClickedEvent);
			// Setup timer for double click testing
			_ClickTimer = new Timer(300); // 300ms
			// The Timers callback runs off the UI thread, which is why the handlers it calls check
			// the dispatcher first.
			_ClickTimer.Elapsed += new ElapsedEventHandler(_ClickTimer_Elapsed);
			// Register available messages
			LogMessage.Register(this, message => Log(message));
		}

		/// <summary>
		/// Abstract View Double Clicked Event
		/// </summary>
		private void AbstractView_DoubleClickedEvent()
		{
			// A double-clicked item loads the whole current entity, the same way a compact double
			// click does.
			viewModel_LoadAbstractsEvent();
		}

		/// <summary>
		/// Display Study Entity 
		/// </summary>
		/// <param name="entity">Study Entity To Display</param>
		public void Display(EHREntityDescriptor entity, System.Threading.CancellationToken cancelToken)
		{
			if (!_Dispatcher.CheckAccess())
			{
				// BeginInvoke returns at once, so an off-thread caller does not wait for loading,
				// and the timing is taken in the re-posted call.
				_Dispatcher.BeginInvoke(new Action(() => Display(entity, cancelToken)));
			}
			else
			{
				// Without a DataContext, the entity is dropped and nothing is logged.
				if (DataContext != null)
				{
					Stopwatch watch = new Stopwatch();
					watch.Start();
					((EntityViewModel)DataContext).EHREntityDescriptor = entity;
					((EntityViewModel)DataContext).LoadAbstracts(cancelToken);
					watch.Stop();
					// Measures only the synchronous LoadAbstracts call on the UI thread.
					Log("LoadAbstracts", "LOAD", watch.ElapsedMilliseconds);
				}
			}
		}

		private void UserControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (DataContext != null && DataContext is EntityViewModel)
			{
				EntityViewModel viewModel = (EntityViewModel)DataContext;
				// The inner list binds to the entity model's abstract model, not to the entity
				// model itself.
				AbstractView.DataContext = viewModel.AbstractViewModel;
				viewModel.ViewAbstractsEvent += new Action(viewModel_ViewAbstractsEvent);
				viewModel.ViewSettingsEvent += new Action(viewModel_ViewSettingsEvent);
				viewModel.LoadAbstractsEvent += new Action(viewModel_LoadAbstractsEvent);
			}
		}

		/// <summary>
		/// Load abstracts
		/// </summary>
		private void viewModel_LoadAbstractsEvent()
		{
			if (!_Dispatcher.CheckAccess())
			{
				_Dispatcher.BeginInvoke(new Action(() => viewModel_LoadAbstractsEvent()));
			}
			else
			{
				// A load is raised only after Display has set a descriptor.
				if (null != LoadEntityEvent && null != ((EntityViewModel)DataContext).EHREntityDescriptor)
				{
					LoadEntityEvent(((EntityViewModel)DataContext).EHREntityDescriptor);
				}
			}
		}

		/// <summary>
		/// Display Settings Dialog
		/// </summary>
		private void viewModel_ViewSettingsEvent()
		{
			VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel.SettingsViewModel viewModel = new VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel.SettingsViewModel();
			// The filter is turned into Yes/No strings. For example, Filter.Notes gives Radiology
			// "No" and Notes "Yes"; any other value keeps the page defaults.
			switch (((EntityViewModel)DataContext).Filter)
			{
				case Filter.All:
					viewModel.GeneralSettings.Radiology = "Yes";
					viewModel.GeneralSettings.Notes = "Yes";
					break;
				case Filter.Notes:
					viewModel.GeneralSettings.Radiology = "No";
					viewModel.GeneralSettings.Notes = "Yes";
					break;
				case Filter.Radiology:
					viewModel.GeneralSettings.Radiology = "Yes";
					viewModel.GeneralSettings.Notes = "No";
					break;
				case Filter.Undefined:
					viewModel.GeneralSettings.Radiology = "Undefined";
					viewModel.GeneralSettings.Notes = "Undefined";
					break;
			}
			// Compact is the inverse of IsDetailed, so a detailed view shows "No".
			viewModel.GeneralSettings.Compact = ((EntityViewModel)DataContext).IsDetailed ? "No" : "Yes";
			Window window = new SettingsView(viewModel) { Owner = Window.GetWindow(this) };
			// Owner ties the dialog to the host window, and ShowDialog blocks until it closes.
			window.ShowDialog();
		}

		/// <summary>
		/// Display Abstracts Popup
		/// </summary>
		private void viewModel_ViewAbstractsEvent()
		{
			if (!_Dispatcher.CheckAccess())
			{
				_Dispatcher.BeginInvoke(new Action(() => viewModel_ViewAbstractsEvent()));
			}
			else
			{
				EntityViewModel viewModel = (EntityViewModel)DataContext;
				// The popup is used only in compact mode. It gets this control's size and opens
				// above it.
				if (!viewModel.IsDetailed)
				{
					Popup.PlacementTarget = this;
					Popup.Width = this.Width;
					Popup.Height = this.Height;
					Popup.Placement = System.Windows.Controls.Primitives.PlacementMode.Top;
					Popup.IsOpen = true;
				}
			}
		}

		/// <summary>
		/// Text Block Mouse Down Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void TextBlock_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
		{
			EntityViewModel viewModel = (EntityViewModel)DataContext;
			// Only left presses in compact mode are counted, and each one restarts the 300 ms
			// window.
			if(!viewModel.IsDetailed && e.ChangedButton == MouseButton.Left)
			{
				_ClickTimer.Stop();
				System.Threading.Interlocked.Increment(ref _ClickCounter);
				_ClickTimer.Start();
			}
		}

		/// <summary>
		/// Click Timer Elapsed
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		void _ClickTimer_Elapsed(object sender, ElapsedEventArgs e)
		{
			_ClickTimer.Stop();
			int clickCount = System.Threading.Interlocked.Exchange(ref _ClickCounter, 0);
			// Example: two presses 200 ms apart restart the timer, which fires 300 ms after the
			// second with a count of 2, so a load is requested. One press opens the popup; three
			// or more do nothing.
			if (clickCount == 1)
			{
				viewModel_ViewAbstractsEvent();
			}
			else if (clickCount == 2)
			{
				viewModel_LoadAbstractsEvent();
			}
		}

		/// <summary>
		/// Write to Log
		/// </summary>
		/// <param name="message"></param>
		private void Log(string message)
		{
			if (LogEvent != null)
			{
				LogEvent(message);
			}
		}

		/// <summary>
		/// Log Method
		/// </summary>
		/// <param name="rpc"></param>
		/// <param name="action"></param>
		/// <param name="timeTaken"></param>
		private void Log(string rpc, string action, long timeTaken)
		{
			// Example result: "Method Log\nMethod: LoadAbstracts\nAction: LOAD\nTime Taken: 42
			// ms\n".
			string logMessage = string.Empty;
			logMessage = "Method Log\n";
			logMessage += String.Format("Method: {0}\n", rpc);
			logMessage += String.Format("Action: {0}\n", action);
			logMessage += String.Format("Time Taken: {0} ms\n", timeTaken);
			Log(logMessage);
		}
	}
}
