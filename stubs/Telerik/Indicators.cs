// Stand-in for Telerik's RadBarcode and RadWaitingBar: plain controls. The barcode draws its
// value as text in a frame (no symbol encoding); the waiting bar moves a block while waiting.
using System;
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

    public class RadWaitingBar : Control, ISupportInitialize
    {
        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }

        private readonly RadWaitingBarElement element = new RadWaitingBarElement();
        private readonly List<RadElement> indicators = new List<RadElement>();
        private readonly Timer timer = new Timer();
        private int offset;

        public RadWaitingBar()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.OptimizedDoubleBuffer, true);
            timer.Tick += (s, e) => { offset = (offset + 4) % Math.Max(1, Width); Invalidate(); };
            WaitingSpeed = 80;
        }

        public IList<RadElement> WaitingIndicators { get { return indicators; } }

        public WaitingBarStyles WaitingStyle { get; set; }

        /// <summary>Higher is faster, as the tick interval shortens.</summary>
        public int WaitingSpeed
        {
            get { return element.WaitingSpeed; }
            set { element.WaitingSpeed = value; timer.Interval = Math.Max(10, 110 - Math.Min(100, value)); }
        }

        public bool IsWaiting { get { return timer.Enabled; } }

        public RadElement GetChildAt(int index)
        {
            return index == 0 ? element : null;
        }

        public void StartWaiting() { timer.Start(); }

        public void StopWaiting() { timer.Stop(); offset = 0; Invalidate(); }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (timer.Enabled)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, offset, 0, Math.Max(4, Width / 5), Height);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
