// Stand-in for the Telerik WinForms editors RenbeLia uses (RadLabel, RadButton, RadPanel,
// RadTextBox, RadCheckBox, RadRadioButton): each is the WinForms control of the same kind with
// the few extra members the forms set or read.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI
{
    public class RadLabel : Label, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadElement root = new RadElement();

        public RadLabel()
        {
            AutoSize = true;
        }

        public ContentAlignment TextAlignment
        {
            get { return TextAlign; }
            set { TextAlign = value; }
        }

        /// <summary>Kept for the forms that set it; a plain label shows no item tooltips.</summary>
        public bool ShowItemToolTips { get; set; }

        /// <summary>
        /// An element with no children in this stub, so GetChildAt on it gives null. In Telerik the
        /// root holds the control's element tree.
        /// </summary>
        public RadElement RootElement { get { return root; } }
    }

    public class RadButton : Button, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

    }

    public class RadPanel : Panel, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

    }

    /// <summary>The inner text box part of a RadTextBox; its settings go to the owning TextBox.</summary>
    public class RadTextBoxItem
    {
        private readonly TextBox owner;

        public RadTextBoxItem(TextBox owner) { this.owner = owner; }

        public Color BackColor
        {
            get { return owner.BackColor; }
            set { owner.BackColor = value; }
        }

        public bool IsFocused { get { return owner.Focused; } }
    }

    public class RadTextBoxElement : RadElement
    {
        public RadTextBoxElement(TextBox owner) { TextBoxItem = new RadTextBoxItem(owner); }

        public RadTextBoxItem TextBoxItem { get; private set; }
    }

    public class RadTextBox : TextBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadElement root = new RadElement();
        private readonly RadTextBoxElement element;

        public RadTextBox()
        {
            element = new RadTextBoxElement(this);
        }

        /// <summary>Hint text for an empty box; the plain TextBox does not draw it, so it is only kept.</summary>
        public string NullText { get; set; }

        public bool ShowNullText { get; set; }

        public RadTextBoxElement TextBoxElement { get { return element; } }

        /// <summary>
        /// Also empty here and not linked to TextBoxElement, unlike Telerik, where the text box
        /// element sits in the root's tree.
        /// </summary>
        public RadElement RootElement { get { return root; } }
    }

    public class StateChangedEventArgs : EventArgs
    {
        public StateChangedEventArgs(ToggleState state) { ToggleState = state; }

        public ToggleState ToggleState { get; private set; }
    }

    public delegate void StateChangedEventHandler(object sender, StateChangedEventArgs args);

    internal static class Toggle
    {
        public static ToggleState From(CheckState state)
        {
            return state == CheckState.Checked ? ToggleState.On
                 : state == CheckState.Indeterminate ? ToggleState.Indeterminate : ToggleState.Off;
        }

        public static CheckState To(ToggleState state)
        {
            return state == ToggleState.On ? CheckState.Checked
                 : state == ToggleState.Indeterminate ? CheckState.Indeterminate : CheckState.Unchecked;
        }
    }

    public class RadCheckBox : CheckBox, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public event StateChangedEventHandler ToggleStateChanged;

        public ToggleState ToggleState
        {
            get { return Toggle.From(CheckState); }
            set { CheckState = Toggle.To(value); }
        }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        /// <summary>A read-only box ignores clicks but still shows its state.</summary>
        public bool ReadOnly
        {
            get { return !AutoCheck; }
            set { AutoCheck = !value; }
        }

        /// <summary>
        /// Stored only: the CheckBox base never reads it. Telerik wraps the check box text when it
        /// is set.
        /// </summary>
        public bool TextWrap { get; set; }

        protected override void OnCheckStateChanged(EventArgs e)
        {
            base.OnCheckStateChanged(e);
            ToggleStateChanged?.Invoke(this, new StateChangedEventArgs(ToggleState));
        }
    }

    public class RadRadioButton : RadioButton, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        public event EventHandler CheckStateChanged;

        public CheckState CheckState
        {
            get { return Checked ? CheckState.Checked : CheckState.Unchecked; }
            set { Checked = value == CheckState.Checked; }
        }

        public ToggleState ToggleState
        {
            get { return Checked ? ToggleState.On : ToggleState.Off; }
            set { Checked = value == ToggleState.On; }
        }

        public bool IsChecked
        {
            get { return Checked; }
            set { Checked = value; }
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            base.OnCheckedChanged(e);
            CheckStateChanged?.Invoke(this, e);
        }
    }
}
