/*
 * View model behind the header: it exposes the page, fit, zoom, rotate and reset commands, the
 * title and page text, and two slider view models for contrast and brightness. Each command
 * carries its DocumentCommand value and passes it through DocumentCommandEventHandler to
 * DocumentCommandEvent subscribers. Any property change on either slider makes the header raise
 * BrightnessContrastChangedEvent, with both values scaled by 0.05. The instance must be built and
 * updated on the UI thread, since BaseViewModel throws on notifications from other threads.
 */
using System;

namespace SumatraPdf.Net
{
	/// <summary>
	/// Holds one slider's label and value. Value notifies only when it actually changes, so setting
	/// the same value twice raises nothing.
	/// </summary>
	public class SliderViewModel : BaseViewModel
	{
		private string _Name = "";

		public string Name
		{
			get { return _Name; }
			set { _Name = value; NotifyPropertyChanged("Name"); }
		}

		private double _Value = 0;

		public double Value
		{
			get { return _Value; }
			set { if (_Value != value) { _Value = value; NotifyPropertyChanged("Value"); } }
		}
	}

	/// <summary>
	/// Base model for the Message Component ViewModel used as DataContext by its View DocumentHeader
	/// </summary>
	public class DocumentHeaderViewModel : BaseViewModel
	{
		// Fire event to source to handle source activated document command		
		public event Action<DocumentCommand> DocumentCommandEvent;

		/// <summary>
		/// The arguments are brightness, then contrast, each being the slider value times 0.05.
		/// </summary>
		public event Action<double, double> BrightnessContrastChangedEvent;

		#region Props

		private MessageCommand _PageLeftCommand;
		public MessageCommand PageLeftCommand
		{
			get { return _PageLeftCommand; }
			private set { _PageLeftCommand = value; }
		}

		private MessageCommand _PageRightCommand;
		public MessageCommand PageRightCommand
		{
			get { return _PageRightCommand; }
			private set { _PageRightCommand = value; }
		}

		private MessageCommand _FitWidthToPageCommand;
		public MessageCommand FitWidthToPageCommand
		{
			get { return _FitWidthToPageCommand; }
			private set { _FitWidthToPageCommand = value; }
		}

		private MessageCommand _FitToPageCommand;
		public MessageCommand FitToPageCommand
		{
			get { return _FitToPageCommand; }
			private set { _FitToPageCommand = value; }
		}

		private MessageCommand _ZoomInCommand;
		public MessageCommand ZoomInCommand
		{
			get { return _ZoomInCommand; }
			private set { _ZoomInCommand = value; }
		}

		private MessageCommand _ZoomOutCommand;
		public MessageCommand ZoomOutCommand
		{
			get { return _ZoomOutCommand; }
			private set { _ZoomOutCommand = value; }
		}

		private MessageCommand _RotateLeftCommand;
		public MessageCommand RotateLeftCommand
		{
			get { return _RotateLeftCommand; }
			private set { _RotateLeftCommand = value; }
		}

		private MessageCommand _RotateRightCommand;
		public MessageCommand RotateRightCommand
		{
			get { return _RotateRightCommand; }
			private set { _RotateRightCommand = value; }
		}

		private MessageCommand _ResetPageCommand;
		public MessageCommand ResetPageCommand
		{
			get { return _ResetPageCommand; }
			private set { _ResetPageCommand = value; }
		}



		/// <summary>
		/// Every command reports here; with no subscriber the command is dropped.
		/// </summary>
		private void DocumentCommandEventHandler(DocumentCommand documentCommand)
		{
			if (DocumentCommandEvent != null)
			{
				DocumentCommandEvent(documentCommand);
			}
		}

		private string _Title;
		public string Title
		{
			get { return _Title; }
			set { _Title = value; NotifyPropertyChanged("DetailedTitle"); }
		}

		private string _EntityDescription;
		public string EntityDescription
		{
			get { return _EntityDescription; }
			set { _EntityDescription = value; NotifyPropertyChanged("DetailedTitle"); }
		}

		public string DetailedTitle
		{
			// Example: EntityDescription "Invoice" and Title "March" give "Invoice - March". A
			// null part becomes empty, leaving " - March".
			get { return string.Format("{0} - {1}", EntityDescription, Title); }
		}

		private string _PageInfo = "";
		public string PageInfo
		{
			get { return _PageInfo; }
			set { _PageInfo = value; NotifyPropertyChanged("PageInfo"); }
		}

		/// <summary>
		/// Bound through BoolToVisibilityConverter to the paging toolbar's visibility, as IsImage
		/// is to the slider toolbar.
		/// </summary>
		private bool _IsPageable = false;
		public bool IsPageable
		{
			get { return _IsPageable; }
			set
			{
				_IsPageable = value;
				NotifyPropertyChanged("IsPageable");
			}
		}

		private bool _CanPageLeft = false;
		public bool CanPageLeft
		{
			get { return _CanPageLeft; }
			set
			{
				_CanPageLeft = value;
				NotifyPropertyChanged("CanPageLeft");
			}
		}

		private bool _CanPageRight = false;
		public bool CanPageRight
		{
			get { return _CanPageRight; }
			set
			{
				_CanPageRight = value;
				NotifyPropertyChanged("CanPageRight");
			}
		}

		private bool _IsImage = false;
		public bool IsImage
		{
			get { return _IsImage; }
			set
			{
				_IsImage = value;
				NotifyPropertyChanged("IsImage");
			}
		}

		private SliderViewModel _ContrastViewModel;
		public SliderViewModel ContrastViewModel
		{
			get { return _ContrastViewModel; }
			set { _ContrastViewModel = value; }
		}

		private SliderViewModel _BrightnessViewModel;
		public SliderViewModel BrightnessViewModel
		{
			get { return _BrightnessViewModel; }
			set { _BrightnessViewModel = value; }
		}

		#endregion

		#region Constructor

		public DocumentHeaderViewModel()
		{
			// All commands share one handler, and the DocumentCommand value passed in tells
			// subscribers which button was pressed.
			PageLeftCommand = new MessageCommand(DocumentCommand.PageLeft, DocumentCommandEventHandler);
			PageRightCommand = new MessageCommand(DocumentCommand.PageRight, DocumentCommandEventHandler);
			FitWidthToPageCommand = new MessageCommand(DocumentCommand.FitWidthToPage, DocumentCommandEventHandler);
			FitToPageCommand = new MessageCommand(DocumentCommand.FitToPage, DocumentCommandEventHandler);

			ZoomInCommand = new MessageCommand(DocumentCommand.ZoomIn, DocumentCommandEventHandler);
			ZoomOutCommand = new MessageCommand(DocumentCommand.ZoomOut, DocumentCommandEventHandler);
			RotateLeftCommand = new MessageCommand(DocumentCommand.RotateLeft, DocumentCommandEventHandler);
			RotateRightCommand = new MessageCommand(DocumentCommand.RotateRight, DocumentCommandEventHandler);
			ResetPageCommand = new MessageCommand(DocumentCommand.ResetPage, DocumentCommandEventHandler);


			// The handler is attached after the initializer sets Value, so construction raises no
			// BrightnessContrastChangedEvent. Contrast starts at 20, which scales to 1.0, and
			// brightness starts at 0.
			ContrastViewModel = new SliderViewModel() { Name = "C", Value = 20, };
			ContrastViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SliderViewModel_PropertyChanged);

			BrightnessViewModel = new SliderViewModel() { Name = "B", Value = 0, };
			BrightnessViewModel.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(SliderViewModel_PropertyChanged);
		}

		/// <summary>
		/// Restores the construction defaults. Because Value notifies only on change, this raises
		/// BrightnessContrastChangedEvent once for each slider not already at its default, so zero
		/// to two times.
		/// </summary>
		public void ResetBrightnessContrast()
		{
			ContrastViewModel.Value = 20;
			BrightnessViewModel.Value = 0;			
		}

		#endregion

		#region Slider events

		/// <summary>
		/// Both values are read fresh whichever slider changed. With the view's ranges, contrast
		/// 0..40 maps to 0.0..2.0 and brightness -20..20 maps to -1.0..1.0; for example, contrast
		/// 30 gives 1.5.
		/// </summary>
		void SliderViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			if (BrightnessContrastChangedEvent != null)
			{
				BrightnessContrastChangedEvent(BrightnessViewModel.Value * 0.05, ContrastViewModel.Value * 0.05);
			}
		}

		#endregion
	}
}
