// Stand-in for Telerik's RadDateTimePicker and RadCalendar: a text box with a drop button whose
// popup holds a month calendar (with a Today footer button); typed dates are parsed on leave or
// Enter, and a value below MinDate (such as DateTime.MinValue) shows as an empty box.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    public enum HeaderNavigationMode
    {
        None,
        AllowFastNavigation,
        Zoom
    }

    public enum ZoomLevel
    {
        Days,
        Month = Days
    }

    public enum MaskType
    {
        None,
        FreeFormDateTime
    }

    /// <summary>A clickable part of an element tree (the calendar's Today button).</summary>
    public class RadButtonElement : RadElement
    {
        public event EventHandler Click;

        public void PerformClick()
        {
            Click?.Invoke(this, EventArgs.Empty);
        }
    }

    public class RadMaskedEditBoxElement : RadElement
    {
        public MaskType MaskType { get; set; }
    }

    /// <summary>Month calendar with the range and selection names the forms use.</summary>
    public class RadCalendar : MonthCalendar, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadButtonElement todayButton = new RadButtonElement { Text = "Today" };

        public RadCalendar()
        {
            MaxSelectionCount = 1;
        }

        /// <summary>Raised when the selected date changes.</summary>
        public event EventHandler SelectionChanged;

        /// <summary>
        /// Stored only, like HeaderNavigationMode and ZoomLevel below. The MonthCalendar base never
        /// reads them, whereas Telerik's calendar uses them to drive its header navigation and its
        /// view.
        /// </summary>
        public int FastNavigationStep { get; set; }

        public HeaderNavigationMode HeaderNavigationMode { get; set; }

        /// <summary>Whether the picker's popup shows the Today footer button.</summary>
        public bool ShowFooter { get; set; }

        public ZoomLevel ZoomLevel { get; set; }

        public RadButtonElement TodayButton { get { return todayButton; } }

        public DateTime RangeMinDate
        {
            get { return MinDate; }
            set { MinDate = value; }
        }

        public DateTime RangeMaxDate
        {
            get { return MaxDate; }
            set { MaxDate = value; }
        }

        public DateTime SelectedDate
        {
            get { return SelectionStart.Date; }
            set { SetDate(Clamp(value)); }
        }

        public DateTime FocusedDate
        {
            get { return SelectionStart.Date; }
            set { SetDate(Clamp(value)); }
        }

        protected override void OnDateChanged(DateRangeEventArgs drevent)
        {
            base.OnDateChanged(drevent);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private DateTime Clamp(DateTime value)
        {
            return value < MinDate ? MinDate : value > MaxDate ? MaxDate : value;
        }
    }

    public class RadDateTimePickerElement : RadElement
    {
        public RadDateTimePickerElement(RadCalendar calendar)
        {
            Calendar = calendar;
            TextBoxElement = new RadMaskedEditBoxElement();
        }

        public RadCalendar Calendar { get; private set; }

        public RadMaskedEditBoxElement TextBoxElement { get; private set; }
    }

    [DefaultEvent("ValueChanged")]
    public class RadDateTimePicker : UserControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly TextBox box = new TextBox();
        private readonly Button drop = new Button();
        private readonly RadCalendar calendar = new RadCalendar();
        private readonly Button today = new Button();
        private readonly Panel popupPanel = new Panel();
        private readonly PopupHost popup;
        private readonly RadDateTimePickerElement element;
        private DateTime value = DateTime.Now;
        private DateTime minDate = DateTimePicker.MinimumDateTime;
        private DateTime maxDate = DateTimePicker.MaximumDateTime;
        private string shownText = string.Empty;

        public RadDateTimePicker()
        {
            element = new RadDateTimePickerElement(calendar);
            box.Dock = DockStyle.Fill;
            box.BorderStyle = BorderStyle.None;
            drop.Dock = DockStyle.Right;
            drop.Width = 18;
            drop.Text = "v";
            drop.TabStop = false;
            drop.FlatStyle = FlatStyle.Flat;
            Controls.Add(box);
            Controls.Add(drop);
            BorderStyle = BorderStyle.FixedSingle;
            Size = new Size(164, 20);

            calendar.Location = Point.Empty;
            today.Text = "Today";
            today.Dock = DockStyle.Bottom;
            popupPanel.Controls.Add(calendar);
            popupPanel.Controls.Add(today);
            popupPanel.Size = new Size(calendar.Width, calendar.Height + 24);
            popup = new PopupHost(popupPanel);

            drop.Click += (s, e) => ShowDropDown();
            box.KeyDown += (s, e) =>
            {
                if (e.KeyCode == Keys.Enter) { CommitText(); }
                else if (e.KeyCode == Keys.Down && e.Alt) { ShowDropDown(); }
                OnKeyDown(e);
            };
            box.KeyUp += (s, e) => OnKeyUp(e);
            box.Leave += (s, e) => CommitText();
            calendar.DateSelected += (s, e) =>
            {
                Value = calendar.SelectionStart.Date + value.TimeOfDay;
                popup.Close();
            };
            today.Click += (s, e) =>
            {
                // The form's Click handler sets the value.
                calendar.TodayButton.PerformClick();
                popup.Close();
            };
            ShowText();
        }

        public event EventHandler ValueChanged;

        /// <summary>Raised before the calendar opens; setting Cancel keeps it closed.</summary>
        public event CancelEventHandler Opening;

        public RadDateTimePickerElement DateTimePickerElement { get { return element; } }

        public DateTime Value
        {
            get { return value; }
            set
            {
                if (this.value == value)
                {
                    return;
                }
                this.value = value;
                ShowText();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        public DateTime MinDate
        {
            get { return minDate; }
            set { minDate = value; ShowText(); }
        }

        public DateTime MaxDate
        {
            get { return maxDate; }
            set { maxDate = value; }
        }

        /// <summary>The forms set Short; the box always shows the short date.</summary>
        public DateTimePickerFormat Format { get; set; }

        /// <summary>
        /// Stored only: the box never formats with it. Telerik formats the text with CustomFormat
        /// when Format is Custom.
        /// </summary>
        public string CustomFormat { get; set; }

        public bool ReadOnly
        {
            get { return box.ReadOnly; }
            set { box.ReadOnly = value; }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; box.BackColor = value; }
        }

        /// <summary>The shown text; setting it parses a date into Value.</summary>
        public override string Text
        {
            get { return box.Text; }
            set
            {
                box.Text = value;
                CommitText();
            }
        }

        /// <summary>True when the value is below MinDate and the box is shown empty.</summary>
        private bool IsNull { get { return value < minDate; } }

        private void ShowText()
        {
            string text = IsNull ? string.Empty : value.ToShortDateString();
            shownText = text;
            if (box.Text != text)
            {
                box.Text = text;
                base.Text = text;
            }
        }

        private void CommitText()
        {
            if (box.Text == shownText)
            {
                return;   // nothing typed since the value was shown
            }
            string text = box.Text.Trim();
            DateTime parsed;
            if (text.Length == 0)
            {
                Value = DateTime.MinValue;
            }
            else if (DateTime.TryParse(text, CultureInfo.CurrentCulture, DateTimeStyles.AllowWhiteSpaces, out parsed))
            {
                Value = parsed;
            }
            ShowText();
        }

        private void ShowDropDown()
        {
            CancelEventArgs args = new CancelEventArgs();
            Opening?.Invoke(this, args);
            if (args.Cancel || popup.IsOpen)
            {
                return;
            }
            calendar.MaxDate = DateTimePicker.MaximumDateTime;
            calendar.MinDate = minDate;
            calendar.MaxDate = maxDate < minDate ? minDate : maxDate;
            calendar.SelectedDate = IsNull ? DateTime.Today : value.Date;
            today.Visible = calendar.ShowFooter;
            popupPanel.Height = calendar.Height + (today.Visible ? today.Height : 0);
            popup.Show(this);
        }
    }
}
