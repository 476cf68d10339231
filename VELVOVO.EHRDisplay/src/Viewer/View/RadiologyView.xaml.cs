/*
 * Radiology pane that embeds a Windows Forms ImageViewer in WPF and drives it from messenger
 * notifications. On load it reuses the viewer held by the RadiologyViewModel, or creates one and
 * stores it there. It then hosts the viewer in the grid and reads the viewer's settings from two
 * files, and writes them back on unload. Load, display and close messages are run on the UI
 * thread's dispatcher before reaching the viewer. Exam load failures are passed on to the view
 * model.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using VELVOVO.EHRDisplay.Common;
using VELVOVO.EHRDisplay.Viewer.Message;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
using VELVOVO.EHRDisplay.RadCore.Net;
using System.Windows.Forms.Integration;
using System.Collections.Generic;

namespace VELVOVO.EHRDisplay.Viewer.View
{
	/// <summary>
	/// Interaction logic for RadiologyView.xaml
	/// </summary>
	public partial class RadiologyView : UserControl
	{
		private ImageViewer imageViewer;
		public ImageViewer ImageViewer {
			get => imageViewer;
			private set => imageViewer = value; 
		}

		public RadiologyView()
		{
			InitializeComponent();
			EntityLoadMessage.Register(this, action => OnEntityLoad(action));
			EntityCloseMessage.Register(this, action => OnEntityClose(action));
			EntityDisplayMessage.Register(this, action => OnEntityDisplay(action));
			// Sent from a pool thread when the main window closes; the viewer is used on its own thread.
			SaveSettingsMessage.Register(this, action => Dispatcher.Invoke(() => SaveSettings()));
		}

		/// <summary>
		/// Saves the workstation and common settings to disk.
		/// </summary>
		private void SaveSettings()
		{
			string[] settings = ImageViewer.SaveSettings();
			// Only a two-element result is written, element 0 to the common file and element 1 to
			// the workstation file; a null or other-length result leaves both files unchanged.
			if(settings != null && settings.Length == 2)
			{
				try 
				{
					File.WriteAllText(GlobalVars.GetDataPath("CommonSettings.txt"), settings[0]);
					File.WriteAllText(GlobalVars.GetDataPath("WorkstationSettings.txt"), settings[1]);
				}
				catch (Exception) {}
			}
		}

		/// <summary>
		/// Reads the workstation and common settings from disk.
		/// </summary>
		private void ReadSettings()
		{
			// An element stays null when its file can't be read, and a failure on the first file
			// also skips the second, so the viewer gets whatever was read before the exception.
			string[] settings = new string[2];
			try 
			{
				settings[0] = File.ReadAllText(GlobalVars.GetDataPath("CommonSettings.txt"));
				settings[1] = File.ReadAllText(GlobalVars.GetDataPath("WorkstationSettings.txt"));
			}
			catch (Exception) {}
			ImageViewer.ReadSettings(settings);
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			RadiologyViewModel viewModel = (RadiologyViewModel)DataContext;
			// Keeping the viewer on the view model lets a later load of this control reuse the
			// same viewer; only a newly created viewer gets the load-failed handler, so it is
			// subscribed once.
			if (viewModel.ImageViewer == null)
			{
				ImageViewer = new ImageViewer();
				ImageViewer.ExamLoadFailedEvent += ImageViewer_ExamLoadFailedEvent;
				viewModel.ImageViewer = ImageViewer;
			}
			else
			{
				ImageViewer = viewModel.ImageViewer;
			}
			// Every load puts a new host in row 1, the star-sized row of Root, in place of the
			// host of an earlier load.
			WindowsFormsHost host = new WindowsFormsHost();
			host.Child = ImageViewer;
			Grid.SetRow(host, 1);
			Root.Children.Clear();
			Root.Children.Add(host);
			ReadSettings();
		}

		private void OnEntityLoad(List<ImageSet> ImageSetList)
		{
			Application.Current.Dispatcher.Invoke(() =>
			{
				FileLogger.Write("Loading report/note...");
				this.ImageViewer.StartLoad(ImageSetList);
			});
		}

		private void OnEntityDisplay(EntityDisplayMessage.Data data)
		{
			// Only RADLGY entities reach the viewer; other entity types are ignored here.
			if (data.SeriesDescriptor.EntityType == EHREntityType.RadiologyReport)
				Application.Current.Dispatcher.Invoke(() => this.ImageViewer.Display(data.EntityDescriptor));
		}

		private void OnEntityClose(EHREntityDescriptor Entity) 
		{
			if (Entity.EntityType == EHREntityType.RadiologyReport)
				Application.Current.Dispatcher.Invoke(() => this.ImageViewer.Close(Entity));
		}

		private void UserControl_Unloaded(object sender, RoutedEventArgs e)
		{
			this.SaveSettings();
		}

		private void ImageViewer_ExamLoadFailedEvent(int obj)
		{
			RadiologyViewModel viewModel = (RadiologyViewModel)DataContext;
			viewModel.ExamFailed(obj);
		}

	}
}
