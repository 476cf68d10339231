/*
 * Code-behind for the main window, bound to the shared MainViewModel.This instance. It closes
 * itself when the view model raises CloseEvent and passes bookmark notifications on through its
 * own BookmarkCreatedEvent. On load it restores the window position from WindowPlacement.txt. On
 * closing it sends the save-settings message and writes the current position back to that file.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.EHRDisplay.Viewer.ViewModel;

namespace VELVOVO.EHRDisplay.Viewer.View
{
	public partial class MainWindow : Window
	{
		public MainWindow()
		{
			InitializeComponent();
			this.DataContext = MainViewModel.This;
			MainViewModel.This.CloseEvent += This_CloseEvent;
			MainViewModel.This.BookmarkCreatedEvent += This_BookmarkCreatedEvent;
		}
		private void This_BookmarkCreatedEvent(object obj)
		{
			if (BookmarkCreatedEvent != null)
			{
				BookmarkCreatedEvent(obj);
			}
		}
		public event Action<object> BookmarkCreatedEvent;
		private void This_CloseEvent()
		{
			Close();
		}
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// A missing, unreadable or invalid file raises an exception that is caught here,
				// so the window keeps its default position.
				string placement = File.ReadAllText(GlobalVars.GetDataPath("WindowPlacement.txt"));
				this.SetPlacement(placement);
			}
			catch (Exception)
			{
			}
		}
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			SaveSettingsMessage.SendAsync();
			// Closing runs while the native handle still exists, so GetPlacement can read the live
			// position.
			File.WriteAllText(GlobalVars.GetDataPath("WindowPlacement.txt"), this.GetPlacement());
		}
		private void Exit_Click(object sender, RoutedEventArgs e)
		{
			Close();
		}
		private void About_Click(object sender, RoutedEventArgs e)
		{
			var window = new AboutWindow();
			window.Owner = this;
			window.ShowDialog();
		}
	}
}
