/*
 * Hosts a Windows Media Player ActiveX control inside this WPF control and ties it to a range
 * slider and a bookmark combo box. On load, the player is placed in the middle grid row through a
 * WindowsFormsHost, pointed at FilePath and started. The first Playing state pauses it at zero and
 * records a "Full Video" bookmark covering the whole file. Moving the slider thumbs seeks the
 * player and sets the start and end times. Add Bookmark stores those times under a caption.
 * Choosing a combo entry plays that range until a timer of its length stops the player. FilePath
 * must be set before Loaded fires.
 */
using SumatraPdf.Net.MediaPlayer;
using System;
using System.Collections.Generic;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Threading;

namespace SumatraPdf.Net.MediaPlayer
{
    /// <summary>
    /// Interaction logic for MediaWindow.xaml
    /// </summary>
    public partial class MediaWindow : UserControl
    {
        /// <summary>
        /// Backing delegates for the public events below; every raising site checks for null,
        /// because no handler need be attached.
        /// </summary>
        private Action<int,string> onMouseButtonDoubleClicked;
        private Action<int,string> onMouseButtonClicked;
        private Action<Object> onBookmarkCreated;
        
        public event Action<int,string> MouseButtonDoubleClicked
        {
            add { onMouseButtonDoubleClicked += value; }
            remove { onMouseButtonDoubleClicked -= value; }

        }
        public event Action<int,string> MouseButtonClicked
        {
            add { onMouseButtonClicked += value; }
            remove { onMouseButtonClicked -= value; }

        }
        /// <summary>
        /// Raised with the new MediaBookmark only when the user confirms a caption in
        /// OnAddBookmark; the built-in "Full Video" entry never raises it.
        /// </summary>
        public event Action<Object> BookmarkCreatedEvent
        {
            add { onBookmarkCreated += value; }
            remove { onBookmarkCreated -= value; }
        }
        private DocumentHeaderViewModel DocumentHeaderViewModel = new DocumentHeaderViewModel();
        private WmpAxLib.WmpAxControl wmpAxControl = null;
        /// <summary>
        /// The range in seconds that the next Add Bookmark stores and that PlayBookmarkedRegion
        /// plays; it is set by thumb moves, thumb double-clicks and bookmark selection.
        /// </summary>
        private double VideoStartTime = 0;
        private double VideoEndTime = 0;
        /// <summary>
        /// Each entry is added under the current Count, so key i matches item i of
        /// BookmarkCollection because entries are only ever appended; key 0 is "Full Video".
        /// </summary>
        private Dictionary<int,MediaBookmark> bookmarkDictionary = new Dictionary<int, MediaBookmark>();
        /// <summary>
        /// While true, the next min or max slider change still seeks and relabels but leaves
        /// VideoStartTime and VideoEndTime untouched; either handler clears it, so it covers a
        /// single change.
        /// </summary>
        private bool IsBookmarkLoaded = false;
        /// <summary>
        /// Makes the next SelectionChanged or DropDownClosed return early, so selecting "Full
        /// Video" from code on the first frame does not stop and replay the player.
        /// </summary>
        private bool IsBookmarkAdded = false;
        private bool IsSelectionChanged = false;
        /// <summary>
        /// Set by OnBookmarkChanged so that the DropDownClosed which follows a selection does not
        /// load and play the same bookmark a second time.
        /// </summary>
        private bool IsDropdownSelected = false;
        /// <summary>
        /// Set by the constructor and cleared at the end of UserControl_Loaded, so reloading the
        /// control into the visual tree never builds a second player.
        /// </summary>
        private bool IsControlInitializeRequired = false;
        private bool IsInitialFrame = true;
        /// <summary>
        /// Set when a thumb is double-clicked; changeStatus then leaves that thumb where it is.
        /// Both flags are cleared when Full Video playback starts and when the player stops.
        /// </summary>
        private bool IsBookmarkOriginSelected = false;
        private bool IsBookmarkEndSelected = false;
        /// <summary>
        /// Cleared around the play/pause in the Stop branch, so the Playing state that this causes
        /// neither restarts a bookmark range nor starts the tracking timer.
        /// </summary>
        private bool IsVideoFrameCallbackTimerUpdationRequired = true;
        /// <summary>
        /// One per MediaWindow; PlayBookmarkedRegion disables the current timer before replacing it.
        /// </summary>
        private System.Timers.Timer bookmarkTimer = null;
        /// <summary>
        /// Ticks once a second on the UI dispatcher while Full Video plays, moving the slider
        /// thumbs to follow playback.
        /// </summary>
        private DispatcherTimer VideoFrameCallbackTimer;
        public delegate void timerTick();
        private timerTick VideoFrameTick;
        private MediaBookmark bm;
        private MediaBookmark ActiveBookMark{get { return bm; } set { bm = value; }}

        private string filePath;
        public string FilePath {
            get {return filePath; } set { this.filePath = value; }
        }
        public string Title
        {
            get { return ((MediaWindowViewModel)this.DataContext).Title; }
            set { ((MediaWindowViewModel)this.DataContext).Title = value; }
        }
        public string EntityDescription
        {
            get { return this.DocumentHeaderViewModel.EntityDescription; }
            set { this.DocumentHeaderViewModel.EntityDescription = value; }
        }
        private bool _Highlight = false;
        /// <summary>
        /// Shows a blue border when true and a transparent one when false; the value is only
        /// stored, and no other code here reads it.
        /// </summary>
        public bool Highlight {
            get
            {
                return _Highlight;
            }
            set
            {
                HighlightBorder.BorderBrush = value ? Brushes.Blue : Brushes.Transparent;
               _Highlight = value;;
            }
        }

        private string description;
        public string Description { get { return description; } set { this.description = value; } }

        private bool doubleClicked;
        public bool MouseDoubleClicked { get { return doubleClicked; } set { this.doubleClicked = value; } }

        /// <summary>
        /// DataContext is created here so the XAML bindings to Title and IsBookmarkEnabled resolve,
        /// with the bookmark bar hidden at first. The player itself is built later in
        /// UserControl_Loaded.
        /// </summary>
        public MediaWindow()
        {
            InitializeComponent();
            try
            {
                this.DataContext = new MediaWindowViewModel();
                ((MediaWindowViewModel)this.DataContext).IsBookmarkEnabled = false;
                slider.MinValueChanged += OnMinValueChanged;
                slider.MaxValueChanged += OnMaxValueChanged;
                slider.LowerSliderDoubleClick += OnLowerSliderDoubleClick;
                slider.UpperSliderDoubleClick += OnUpperSliderDoubleClick;
                IsControlInitializeRequired = true;
                MouseDoubleClicked = false;
            }
            catch (Exception)
            {
                
            }
        }

        /// <summary>
        /// Takes the player's current position as the start time and pins the lower thumb, so the
        /// tracking timer stops moving it.
        /// </summary>
        private void OnLowerSliderDoubleClick(object sender)
        {
            MouseDoubleClicked = true;
            IsBookmarkOriginSelected = true;
            VideoStartTime = wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition;
        }

        private void OnUpperSliderDoubleClick(object sender)
        {
            MouseDoubleClicked = true;
            IsBookmarkEndSelected = true;
            VideoEndTime = wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition;
        }

        /// <summary>
        /// Seeks the player to the new upper value, so the visible frame is the range end, then
        /// shows it as text; for example, 3725.4 seconds gives 01:02:05.
        /// </summary>
        private void OnMaxValueChanged(object sender, double currentPosition)
        {
            wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition = currentPosition;
            TimeSpan time = TimeSpan.FromSeconds(currentPosition);
            EndPoint.Text = getFormattedTime(time);
            if (!IsBookmarkLoaded) VideoEndTime = currentPosition;
            IsBookmarkLoaded = false;
        }

        private void OnMinValueChanged(object sender, double currentPosition)
        {
            wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition = currentPosition;
            TimeSpan time = TimeSpan.FromSeconds(currentPosition);
            StartPoint.Text = getFormattedTime(time);
            if (!IsBookmarkLoaded) VideoStartTime = currentPosition;
            IsBookmarkLoaded = false;
        }

        /// <summary>
        /// Uses only the Hours, Minutes and Seconds fields, so fractions are dropped and whole days
        /// are lost: 59.9 s shows 00:00:59, and 90000 s (25 h) shows 01:00:00.
        /// </summary>
        private string getFormattedTime(TimeSpan time)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}",
                                       time.Hours, time.Minutes, time.Seconds);
        }

        /// <summary>
        /// Runs its setup only once. It creates the player, hosts it in grid row 1 between the
        /// header and the bookmark bar, and attaches two PlayStateChange handlers and the click
        /// forwarders. It then starts playback. The tracking timer is created here but left
        /// stopped.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!IsControlInitializeRequired) return;
                wmpAxControl = new WmpAxLib.WmpAxControl();

                System.Windows.Forms.Integration.WindowsFormsHost host =
                       new System.Windows.Forms.Integration.WindowsFormsHost();
                host.Child = wmpAxControl.getChild();
                Grid.SetRow(host, 1);
                AxHost.Children.Add(host);
                // filePath must already be set here; the later duration lookups also read it.
                wmpAxControl.setURL(this.filePath);

                wmpAxControl.MediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(OnMediaPlayerPlayStateChange);
                wmpAxControl.MediaPlayer.PlayStateChange += new AxWMPLib._WMPOCXEvents_PlayStateChangeEventHandler(axWindowsMediaPlayerControl_FirstFrame);
                wmpAxControl.PageDoubleClickedEvent += _MediaPlayer_DoubleClickEvent;
                wmpAxControl.PageClickedEvent += _MediaPlayer_PageClickedEvent;

                // Starting playback is what brings the first Playing state, on which
                // axWindowsMediaPlayerControl_FirstFrame pauses at zero and adds the Full Video
                // bookmark.
                wmpAxControl.MediaPlayer.Ctlcontrols.play();
                VideoFrameCallbackTimer = new DispatcherTimer();
                VideoFrameCallbackTimer.Interval = TimeSpan.FromSeconds(1);
                VideoFrameCallbackTimer.Tick += new EventHandler(timer_Tick);
                VideoFrameTick = new timerTick(changeStatus);
                UpdateVideoDuration();
            }
            catch (Exception)
            {
               
            }
            // Cleared even when the setup threw, so a failed setup is not retried on a later
            // Loaded.
            IsControlInitializeRequired = false;
        }
       
        /// <summary>
        /// DispatcherTimer already ticks on the UI thread, so Invoke runs changeStatus
        /// synchronously there.
        /// </summary>
        private void timer_Tick(object sender, EventArgs e)
        {
            this.Dispatcher.Invoke(VideoFrameTick);
        }

        /// <summary>
        /// Only while the active bookmark is "Full Video" (compared without regard to case) are the
        /// thumbs moved to the current position; a named bookmark keeps its range shown, and a
        /// thumb pinned by double-click is skipped.
        /// </summary>
        void changeStatus()
        {
            if (!IsBookmarkOriginSelected)
                if (ActiveBookMark != null)
                    if (string.Compare(ActiveBookMark.BookmarkName, "Full Video", true) == 0)
                       slider.LowerValue = wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition;
            if (!IsBookmarkEndSelected)
                if (ActiveBookMark != null)
                    if (string.Compare(ActiveBookMark.BookmarkName, "Full Video", true) == 0)
                        slider.UpperValue = wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition;
        }

        private void axWindowsMediaPlayerControl_FirstFrame(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            if (e.newState == 3)// Playing
            {
                try
                {
                    // Only on the first Playing state. It pauses and rewinds, refreshes the title,
                    // then adds "Full Video" from 0 to the media duration, under key 0 when the
                    // dictionary is empty. IsBookmarkAdded is set before SelectedIndex so
                    // OnBookmarkChanged skips its stop and replay.
                    if (IsInitialFrame)
                    {
                        wmpAxControl.MediaPlayer.Ctlcontrols.pause();
                        wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition = 0;
                        UpdateVideoDuration();
                        ActiveBookMark = new MediaBookmark();
                        int bookmarkIndex = bookmarkDictionary.Count;
                        string bookmarkDescription = string.Empty;

                        // The duration is read from a separate WindowsMediaPlayer object through
                        // newMedia, not from the hosted player.
                        var player = new WMPLib.WindowsMediaPlayer();
                        WMPLib.IWMPMedia media = player.newMedia(this.filePath);

                        ActiveBookMark.MediaStartTime = 0;
                        ActiveBookMark.MediaEndTime = media.duration;
                        bookmarkDescription = "Full Video";

                        ActiveBookMark.BookmarkName = bookmarkDescription;
                        bookmarkDictionary.Add(bookmarkIndex, ActiveBookMark);
                        BookmarkCollection.Items.Add(bookmarkDescription);
                        IsBookmarkAdded = true;
                        BookmarkCollection.SelectedIndex = 0;
                        IsInitialFrame = false;
                    }
                    else
                    {
                        // On later Playing states, a named bookmark restarts its range and end
                        // timer. With Full Video or no bookmark, the thumbs are unpinned and the
                        // tracking timer starts.
                        if (IsVideoFrameCallbackTimerUpdationRequired)
                        {
                            if (ActiveBookMark != null)
                            {
                                if (string.Compare(ActiveBookMark.BookmarkName, "Full Video", true) != 0)
                                {
                                    PlayBookmarkedRegion();
                                }
                                else
                                {
                                    IsBookmarkOriginSelected = false;
                                    IsBookmarkEndSelected = false;
                                    VideoFrameCallbackTimer.Start();
                                }
                            }
                            else
                            {
                                IsBookmarkOriginSelected = false;
                                IsBookmarkEndSelected = false;
                                VideoFrameCallbackTimer.Start();
                            }
                        }

                    }
                }
                catch (Exception)
                {

                }
            }
            else if (e.newState == 1)//Stop
            {
                // On Stop, from the range timer or a selection change, tracking stops and the
                // thumbs snap back to the active bookmark's range. The player then seeks to the
                // lower value, and play followed by pause shows that frame. Example: after a 10–25
                // s bookmark ends, the slider shows 10 to 25 and the player waits at 10 s.
                IsBookmarkOriginSelected = false;
                IsBookmarkEndSelected = false;
                VideoFrameCallbackTimer.Stop();
                slider.IsExternalValue = true;
                slider.LowerValue = (ActiveBookMark == null) ? 0 : ActiveBookMark.MediaStartTime;
                slider.UpperValue = (ActiveBookMark == null) ? 0 : ActiveBookMark.MediaEndTime;
                IsVideoFrameCallbackTimerUpdationRequired = false;
                wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition = slider.LowerValue;
                wmpAxControl.MediaPlayer.Ctlcontrols.play();
                wmpAxControl.MediaPlayer.Ctlcontrols.pause();
                IsVideoFrameCallbackTimerUpdationRequired = true;
                slider.IsExternalValue = false;
            }
        }

        /// <summary>
        /// Sets the header to the file name, four spaces and the length, for example "clip.mp4
        /// Duration: 00:02:05" for 125 s; on any failure the title is left as it was.
        /// </summary>
        private void UpdateVideoDuration()
        {
            try
            {
                var player = new WMPLib.WindowsMediaPlayer();
                WMPLib.IWMPMedia media = player.newMedia(this.filePath);
                string title = string.Format("{0}    Duration: {1}", System.IO.Path.GetFileName(this.filePath), getFormattedTime(TimeSpan.FromSeconds(media.duration)));
                ((MediaWindowViewModel)this.DataContext).Title = title;
            }
            catch (Exception)
            {
               
            }
        }

        /// <summary>
        /// Forwards the hosted player's click value together with FilePath so subscribers know
        /// which media window raised it.
        /// </summary>
        private void _MediaPlayer_DoubleClickEvent(int button)
        {
            if (onMouseButtonDoubleClicked != null)
                onMouseButtonDoubleClicked(button, this.filePath);
        }

        private void _MediaPlayer_PageClickedEvent(int button)
        {
            if (onMouseButtonClicked != null)
                onMouseButtonClicked(button, this.filePath);
        }
        /// <summary>
        /// Runs on every play state change and copies the current media duration into
        /// slider.Maximum; a duration of zero leaves the maximum unchanged.
        /// </summary>
        private void OnMediaPlayerPlayStateChange(object sender, AxWMPLib._WMPOCXEvents_PlayStateChangeEvent e)
        {
            try
            {
                double duration = wmpAxControl.MediaPlayer.currentMedia.duration;
                if (duration > 0) slider.Maximum = duration;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Needs UserControl_Loaded to have run first, because wmpAxControl is only created there.
        /// It stops both timers, empties the host grid and then disposes the player.
        /// </summary>
        public void Unload()
        {
            if (VideoFrameCallbackTimer != null) VideoFrameCallbackTimer.Stop();
            if (bookmarkTimer != null) bookmarkTimer.Enabled = false;
            if (wmpAxControl.MediaPlayer != null)
            {
                AxHost.Children.Clear();
                wmpAxControl.MediaPlayer.Dispose();
            }
        }

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            Console.WriteLine("DocumentWindow - Width {0}", this.ActualWidth);
        }

        /// <summary>
        /// Stores the current VideoStartTime and VideoEndTime. A blank caption becomes "Bookmark :
        /// n" with n = Count + 1, so with Full Video and one saved bookmark the name is "Bookmark :
        /// 3".
        /// </summary>
        private void OnAddBookmark(object sender, RoutedEventArgs e)
        {
            try
            {
                BookmarkCaption bookmarkCaptionDialog = new BookmarkCaption();
                bookmarkCaptionDialog.Owner = Window.GetWindow(this);
                if (bookmarkCaptionDialog.ShowDialog() == true)
                {
                    MediaBookmark bookmark = new MediaBookmark();
                    int bookmarkIndex = bookmarkDictionary.Count;
                    string bookmarkDescription = string.Empty;
                    bookmark.MediaStartTime = VideoStartTime;
                    bookmark.MediaEndTime = VideoEndTime;
                    bookmarkDescription = bookmarkCaptionDialog.BookmarkDescription;
                    bookmarkDescription = string.IsNullOrEmpty(bookmarkDescription) ? string.Format("Bookmark : {0}", bookmarkIndex + 1) : bookmarkDescription;
                    bookmark.BookmarkName = bookmarkDescription;
                    bookmarkDictionary.Add(bookmarkIndex, bookmark);
                    BookmarkCollection.Items.Add(bookmarkDescription);
                    if (BookmarkCollection.Items.Count >= 1)
                    {
                        // IsBookmarkAdded is cleared so the selection change below is handled
                        // normally, which stops the player and plays the new range.
                        IsBookmarkAdded = false;
                        BookmarkCollection.SelectedIndex = bookmarkIndex;
                        // No drop-down closes after a selection from code, so a later close that
                        // replays this entry must not be skipped.
                        IsDropdownSelected = false;
                    }

                    if (onBookmarkCreated != null)
                    {
                        onBookmarkCreated(bookmark);
                    }
                }
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Stops the player, loads the chosen bookmark's times and plays its range. Errors from
        /// stop are swallowed so the selection still proceeds. IsDropdownSelected makes the
        /// DropDownClosed that follows do nothing.
        /// </summary>
        private void OnBookmarkChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (IsBookmarkAdded)
                {
                    IsBookmarkAdded = false;
                    return;
                }
                try
                {
                    wmpAxControl.MediaPlayer.Ctlcontrols.stop();
                }
                catch (Exception)
                {
                }
                ComboBox combo = sender as ComboBox;
                int selectedIndex = combo.SelectedIndex;
                // A selection of -1 (nothing selected) has no key, so the lookup throws
                // KeyNotFoundException and the outer catch skips playback.
                ActiveBookMark = bookmarkDictionary[selectedIndex];
                VideoStartTime = ActiveBookMark.MediaStartTime;
                VideoEndTime = ActiveBookMark.MediaEndTime;
                IsBookmarkLoaded = true;
                IsSelectionChanged = true;
                IsDropdownSelected = true;
                PlayBookmarkedRegion();
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// Arms a timer for the range length in milliseconds, for example 10 to 25 s gives 15000
        /// ms. It moves the thumbs to the range, seeks to its start and plays. A zero or negative
        /// length makes the Timer constructor throw ArgumentException, which is caught, so nothing
        /// plays.
        /// </summary>
        private void PlayBookmarkedRegion()
        {
            try
            {
                if (bookmarkTimer != null && bookmarkTimer.Enabled)
                {
                    bookmarkTimer.Enabled = false;
                }
                double duration = VideoEndTime - VideoStartTime;
                bookmarkTimer = new System.Timers.Timer(duration * 1000);
                bookmarkTimer.Elapsed += new ElapsedEventHandler(bookmarkDurationElapsed);
                bookmarkTimer.Enabled = true;
                // IsExternalValue is held true only while the thumbs are set from code, and
                // cleared right after.
                slider.IsExternalValue = true;
                slider.LowerValue = VideoStartTime;
                slider.UpperValue = VideoEndTime;
                wmpAxControl.MediaPlayer.Ctlcontrols.currentPosition = VideoStartTime;
                wmpAxControl.MediaPlayer.Ctlcontrols.play();
                slider.IsExternalValue = false;
            }
            catch (Exception)
            {

            }
        }

        /// <summary>
        /// The player is stopped once the range length has passed since play started, and the Stop
        /// branch then returns to the bookmark start. Disabling the timer that fired, not a newer
        /// one in bookmarkTimer, makes it fire once, as AutoReset is on by default.
        /// </summary>
        private void bookmarkDurationElapsed(object sender, ElapsedEventArgs e)
        {
            wmpAxControl.MediaPlayer.Ctlcontrols.stop();
            ((System.Timers.Timer)sender).Enabled = false;
        }

        /// <summary>
        /// The checkbox state is copied into IsBookmarkEnabled, which the bookmark bar's Visibility
        /// binds to; a null IsChecked converts to false.
        /// </summary>
        private void OnEnableBookmarkStateChanged(object sender, RoutedEventArgs e)
        {
            CheckBox chkBookmarkState = (CheckBox)sender;

            if (chkBookmarkState == null)
            {
                return;
            }
            ((MediaWindowViewModel)this.DataContext).IsBookmarkEnabled = Convert.ToBoolean(chkBookmarkState.IsChecked);
        }

        /// <summary>
        /// Forwards the WPF click count and FilePath on every mouse button press over the control.
        /// </summary>
        private void UserControl_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (onMouseButtonClicked != null)
                onMouseButtonClicked(e.ClickCount, this.filePath);
        }

        private void UserControl_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            if (onMouseButtonDoubleClicked != null)
                onMouseButtonDoubleClicked(e.ClickCount, this.filePath);
        }

        /// <summary>
        /// Lets a user replay the entry that is already selected, since choosing it again raises no
        /// SelectionChanged. The close is ignored when it follows an add from code or a selection
        /// just handled.
        /// </summary>
        private void OnBookmarkDropDownClosed(object sender, EventArgs e)
        {
            try
            {
                if (IsBookmarkAdded)
                {
                    IsBookmarkAdded = false;
                    return;
                }
                if (IsDropdownSelected)
                {
                    IsDropdownSelected = false;
                    return;
                }
                try
                {
                    wmpAxControl.MediaPlayer.Ctlcontrols.stop();
                }
                catch (Exception)
                {
                }
                ComboBox combo = sender as ComboBox;
                int selectedIndex = combo.SelectedIndex;
                ActiveBookMark = bookmarkDictionary[selectedIndex];
                VideoStartTime = ActiveBookMark.MediaStartTime;
                VideoEndTime = ActiveBookMark.MediaEndTime;
                IsBookmarkLoaded = true;
                IsDropdownSelected = false;
                PlayBookmarkedRegion();
            }
            catch (Exception)
            {

            }
        }
    }
}
