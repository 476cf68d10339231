// Stand-in for Telerik's RadBarcode and RadWaitingBar: plain controls. The barcode draws its
// value as text in a frame (no symbol encoding); the waiting bar only holds its settings.
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.Enumerations;

namespace Telerik.WinControls.UI.Barcode.Symbology
{
    public abstract class SymbologyBase
    {
        public int Version { get; set; }
    }

    public class QRCode : SymbologyBase
    {
    }
}

namespace Telerik.WinControls.UI
{
    public class RadBarcode : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private string value = string.Empty;

        public RadBarcode()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
        }

        /// <summary>
        /// Only stored here: OnPaint ignores Symbology and its Version, whereas Telerik's barcode
        /// uses the symbology to encode Value.
        /// </summary>
        public Barcode.Symbology.SymbologyBase Symbology { get; set; }

        public string Value
        {
            get { return value; }
            set { this.value = value ?? string.Empty; Invalidate(); }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
            TextRenderer.DrawText(e.Graphics, value, Font, ClientRectangle, ForeColor,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.WordBreak);
        }
    }

    public class WaitingBarSeparatorElement : RadElement
    {
        public bool Dash { get; set; }
    }

    public class WaitingBarContentElement : RadElement
    {
        public WaitingBarContentElement() : base(new WaitingBarSeparatorElement()) { }

        public WaitingBarStyles WaitingStyle { get; set; }
    }

    public class RadWaitingBarElement : RadElement
    {
        public RadWaitingBarElement() : base(new WaitingBarContentElement()) { }

        public int WaitingSpeed { get; set; }
    }

    public class DotsLineWaitingBarIndicatorElement : RadElement
    {
    }

    /// <summary>Holds the bar's settings; nothing starts it, so it draws nothing.</summary>
    public class RadWaitingBar : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadWaitingBarElement element = new RadWaitingBarElement();
        private readonly List<RadElement> indicators = new List<RadElement>();

        public IList<RadElement> WaitingIndicators { get { return indicators; } }

        public WaitingBarStyles WaitingStyle { get; set; }

        public int WaitingSpeed { get; set; }

        public RadElement GetChildAt(int index)
        {
            return index == 0 ? element : null;
        }
    }
}
