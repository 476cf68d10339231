// Stand-in for Telerik's RadPopupEditor and RadPopupContainer: a drop-down box whose popup (a
// WinForms ToolStripDropDown) shows the associated container's controls, with the opening,
// opened and closed events the forms handle.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Telerik.WinControls.UI
{
    /// <summary>Shows one control in a drop-down below an owner control.</summary>
    internal sealed class PopupHost
    {
        private readonly ToolStripDropDown dropDown = new EnterPassingDropDown();
        private readonly ToolStripControlHost host;
        private readonly Control content;

        public PopupHost(Control content)
        {
            this.content = content;
            host = new ToolStripControlHost(content) { Margin = Padding.Empty, Padding = Padding.Empty, AutoSize = false };
            dropDown.Padding = Padding.Empty;
            dropDown.Items.Add(host);
            dropDown.Opened += (s, e) => Opened?.Invoke(this, EventArgs.Empty);
            dropDown.Closed += (s, e) =>
            {
                // Hidden while closed, so each opening shows it (and raises VisibleChanged) again.
                content.Visible = false;
                Closed?.Invoke(this, EventArgs.Empty);
            };
        }

        public event EventHandler Opened;

        public event EventHandler Closed;

        public bool IsOpen { get { return dropDown.Visible; } }

        public void Show(Control owner)
        {
            content.Visible = true;
            host.Size = content.Size;
            dropDown.Show(owner, new Point(0, owner.Height));
        }

        public void Close()
        {
            if (dropDown.Visible)
            {
                dropDown.Close(ToolStripDropDownCloseReason.CloseCalled);
            }
        }

        /// <summary>Mono's drop-down takes Enter as a click on its only item and closes; this one
        /// leaves Enter to the focused control inside it, whose own handling decides.</summary>
        private sealed class EnterPassingDropDown : ToolStripDropDown
        {
            protected override bool ProcessDialogKey(Keys keyData)
            {
                return keyData != Keys.Enter && base.ProcessDialogKey(keyData);
            }
        }
    }

    public class RadPopupClosedEventArgs : EventArgs
    {
    }

    public delegate void RadPopupClosedEventHandler(object sender, RadPopupClosedEventArgs args);

    /// <summary>The popup content: a panel (PanelContainer) the designer fills with controls.</summary>
    public class RadPopupContainer : UserControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly Panel panel = new Panel();

        public RadPopupContainer()
        {
            panel.Dock = DockStyle.Fill;
            Controls.Add(panel);
            BorderStyle = BorderStyle.FixedSingle;
        }

        public Panel PanelContainer { get { return panel; } }

        /// <summary>Content added to the container itself (not to PanelContainer) takes the
        /// place of the empty panel.</summary>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control != panel && panel.Controls.Count == 0)
            {
                panel.Visible = false;
            }
        }
    }

    /// <summary>Opens and closes the editor's popup.</summary>
    public class PopupEditorElement : RadElement
    {
        private readonly RadPopupEditor owner;

        internal PopupEditorElement(RadPopupEditor owner) { this.owner = owner; }

        public void ShowPopup() { owner.ShowPopup(); }

        public void ClosePopup() { owner.ClosePopup(); }
    }

    [DefaultEvent("PopupOpened")]
    public class RadPopupEditor : UserControl, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly TextBox box = new TextBox();
        private readonly Button face = new Button();
        private readonly PopupEditorElement element;
        private Control associated;
        private PopupHost popup;
        private bool showTextBox = true;

        public RadPopupEditor()
        {
            element = new PopupEditorElement(this);
            box.Dock = DockStyle.Fill;
            face.Dock = DockStyle.Fill;
            face.TextAlign = ContentAlignment.MiddleLeft;
            face.Visible = false;
            face.Click += (s, e) => ShowPopup();
            box.KeyDown += (s, e) => { if (e.KeyCode == Keys.Down && e.Alt) { ShowPopup(); } };
            box.TextChanged += (s, e) => { if (base.Text != box.Text) { base.Text = box.Text; } };
            Controls.Add(box);
            Controls.Add(face);
            Size = new Size(150, 20);
        }

        public event CancelEventHandler PopupOpening;

        public event EventHandler PopupOpened;

        public event RadPopupClosedEventHandler PopupClosed;

        public PopupEditorElement PopupEditorElement { get { return element; } }

        /// <summary>The control shown in the popup (normally a RadPopupContainer); it is hidden
        /// from its form until the popup opens.</summary>
        public Control AssociatedControl
        {
            get { return associated; }
            set
            {
                associated = value;
                popup = null;
                if (value != null)
                {
                    value.Visible = false;
                    popup = new PopupHost(value);
                    popup.Opened += (s, e) => PopupOpened?.Invoke(this, EventArgs.Empty);
                    popup.Closed += (s, e) => PopupClosed?.Invoke(this, new RadPopupClosedEventArgs());
                }
            }
        }

        public void SetAssociatedControlRuntime(Control control)
        {
            AssociatedControl = control;
        }

        /// <summary>False shows the text on a button face instead of an editable box.</summary>
        public bool ShowTextBox
        {
            get { return showTextBox; }
            set
            {
                showTextBox = value;
                box.Visible = value;
                face.Visible = !value;
            }
        }

        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                box.Text = value;
                face.Text = value;
            }
        }

        public override Color BackColor
        {
            get { return base.BackColor; }
            set { base.BackColor = value; face.BackColor = value; }
        }

        internal void ShowPopup()
        {
            if (popup == null || popup.IsOpen)
            {
                return;
            }
            CancelEventArgs args = new CancelEventArgs();
            PopupOpening?.Invoke(this, args);
            if (!args.Cancel)
            {
                popup.Show(this);
            }
        }

        internal void ClosePopup()
        {
            if (popup != null)
            {
                popup.Close();
            }
        }
    }
}
