/*
 * Shows an abstract list and raises DoubleClickedEvent when an item is double-clicked. The handler
 * is attached through the ListBoxItem style, so double-clicks on empty list space raise nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.Message;
using VELVOVO.EHRDisplay.Plugin.AbstractViewer.ViewModel;
using System;

namespace VELVOVO.EHRDisplay.Plugin.AbstractViewer.View
{
	/// <summary>
	/// Abstract list view
	/// </summary>
	public partial class AbstractView : UserControl
	{
		/// <summary>
		/// Double clicked on view
		/// </summary>
		public event Action DoubleClickedEvent;

		/// <summary>
		/// Constructor
		/// </summary>
		public AbstractView()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Double Click Handler
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void DoubleClickHandler(Object sender, MouseEventArgs e)
		{
			// With no subscriber, the double click is ignored.
			if (null != DoubleClickedEvent)
			{
				DoubleClickedEvent();
			}
		}
	}
}
