// Stand-in for Telerik's rich-text editor (RadRichTextEditor with its RadRichTextBox element,
// document, selection, caret and history, and the track-changes options): a WinForms RichTextBox.
// Each editing command (Insert and the Change* formatting calls) records the text before it in
// the history, so Undo steps back one command; inserts made while track changes is on are
// decorated as the insert options say. Paragraph spacing has no RichTextBox counterpart: its
// commands only take their history step.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls;
using Telerik.WinControls.RichTextEditor.UI;
using Telerik.WinForms.Documents.Model;
using Telerik.WinForms.Documents.Model.Revisions;
using Telerik.WinForms.RichTextEditor;
using DrawingColor = System.Drawing.Color;

namespace Telerik.WinForms.Documents.Model
{
    public struct PointF
    {
        public PointF(float x, float y) { X = x; Y = y; }

        public float X { get; set; }

        public float Y { get; set; }
    }

    public enum LineSpacingType
    {
        Auto,
        AtLeast
    }

    /// <summary>The caret; SetPosition moves it to the character nearest a point of the view.</summary>
    public class DocumentPosition
    {
        private readonly RichTextBox box;

        internal DocumentPosition(RichTextBox box) { this.box = box; }

        public void SetPosition(PointF point)
        {
            int index = point.X <= 0 && point.Y <= 0 ? 0 : box.GetCharIndexFromPosition(new Point((int)point.X, (int)point.Y));
            box.Select(Math.Max(0, index), 0);
        }
    }

    public class DocumentSelection
    {
        private readonly RichTextBox box;

        internal DocumentSelection(RichTextBox box) { this.box = box; }

        public void SelectAll() { box.SelectAll(); }

        /// <summary>Drops the selection (the text stays), leaving the caret where it started.</summary>
        public void Clear() { box.Select(box.SelectionStart, 0); }
    }

    /// <summary>Undo history: the document's content before each editing command.</summary>
    public class DocumentHistory
    {
        private readonly RichTextBox box;
        private readonly Stack<KeyValuePair<string, string>> steps = new Stack<KeyValuePair<string, string>>();

        internal DocumentHistory(RichTextBox box) { this.box = box; }

        public bool CanUndo { get { return steps.Count > 0; } }

        internal void Record()
        {
            string rtf;
            try { rtf = box.Rtf; }
            catch (NotSupportedException) { rtf = null; }
            steps.Push(new KeyValuePair<string, string>(rtf, box.Text));
        }

        public void Undo()
        {
            if (steps.Count == 0)
            {
                return;
            }
            KeyValuePair<string, string> step = steps.Pop();
            bool readOnly = box.ReadOnly;
            box.ReadOnly = false;
            if (step.Key != null)
            {
                box.Rtf = step.Key;
                if (box.Text != step.Value && box.Text.StartsWith(step.Value, StringComparison.Ordinal))
                {
                    // Drop the closing paragraph mark some RTF readers add.
                    box.Select(step.Value.Length, box.TextLength - step.Value.Length);
                    box.SelectedText = string.Empty;
                }
            }
            else
            {
                box.Text = step.Value;
            }
            box.ReadOnly = readOnly;
        }

        public void Clear() { steps.Clear(); }
    }

    public class RadDocument
    {
        internal RadDocument(RichTextBox box)
        {
            Selection = new DocumentSelection(box);
            History = new DocumentHistory(box);
            CaretPosition = new DocumentPosition(box);
            LineSpacing = 1;
        }

        public DocumentSelection Selection { get; private set; }

        public DocumentHistory History { get; private set; }

        public DocumentPosition CaretPosition { get; private set; }

        public double LineSpacing { get; set; }
    }
}

namespace Telerik.WinForms.Documents.Model.Revisions
{
    public enum RevisionDecoration
    {
        None,
        Underline
    }

    public class RevisionColor
    {
        public RevisionColor(Telerik.WinControls.RichTextEditor.UI.Color color) { Color = color; }

        public Telerik.WinControls.RichTextEditor.UI.Color Color { get; private set; }
    }

    /// <summary>How tracked text of one kind is shown.</summary>
    public class RevisionOptions
    {
        public RevisionDecoration Decoration { get; set; }

        public RevisionColor ColorOptions { get; set; }
    }

    public class TrackChangesOptions
    {
        public TrackChangesOptions()
        {
            Insert = new RevisionOptions { Decoration = RevisionDecoration.Underline };
        }

        public RevisionOptions Insert { get; private set; }
    }
}

namespace Telerik.WinControls.RichTextEditor.UI
{
    /// <summary>A colour as the editor API takes it; converts to and from System.Drawing.Color.</summary>
    public struct Color
    {
        private readonly DrawingColor value;

        public Color(DrawingColor value) { this.value = value; }

        public static implicit operator Color(DrawingColor color) { return new Color(color); }

        public static implicit operator DrawingColor(Color color) { return color.value; }
    }

    public class FontFamily
    {
        public FontFamily(string source) { Source = source; }

        public string Source { get; private set; }
    }

    /// <summary>The editor's main element: the document and the track-changes settings.</summary>
    public class RichTextBoxElement : RadRichTextBox
    {
        internal RichTextBoxElement(RichTextBox box) : base(box)
        {
            Document = new RadDocument(box);
            TrackChangesOptions = new TrackChangesOptions();
        }

        public RadDocument Document { get; private set; }

        public TrackChangesOptions TrackChangesOptions { get; private set; }
    }
}

namespace Telerik.WinForms.RichTextEditor
{
    /// <summary>The editing element; its settings go to the RichTextBox it fronts.</summary>
    public class RadRichTextBox : RadElement
    {
        internal readonly RichTextBox Box;

        internal RadRichTextBox(RichTextBox box) { Box = box; }

        public bool IsReadOnly
        {
            get { return Box.ReadOnly; }
            set { Box.ReadOnly = value; }
        }

        public bool AcceptsTab
        {
            get { return Box.AcceptsTab; }
            set { Box.AcceptsTab = value; }
        }

        public override DrawingColor BackColor
        {
            get { return Box.BackColor; }
            set { Box.BackColor = value; }
        }

        public DrawingColor BorderColor { get; set; }

        public DrawingColor SelectionFillColor { get; set; }
    }
}

namespace Telerik.WinControls.UI
{
    public class RadRichTextEditor : UserControl, System.ComponentModel.ISupportInitialize
    {
        private readonly RichTextBox box = new RichTextBox();
        private readonly RichTextBoxElement element;

        public RadRichTextEditor()
        {
            box.Dock = DockStyle.Fill;
            box.BorderStyle = BorderStyle.None;
            box.TextChanged += (s, e) => OnTextChanged(e);
            Controls.Add(box);
            BorderStyle = BorderStyle.FixedSingle;
            element = new RichTextBoxElement(box);
        }

        public RichTextBoxElement RichTextBoxElement { get { return element; } }

        public RadDocument Document { get { return element.Document; } }

        public bool IsReadOnly
        {
            get { return box.ReadOnly; }
            set { box.ReadOnly = value; }
        }

        public bool AcceptsTab
        {
            get { return box.AcceptsTab; }
            set { box.AcceptsTab = value; }
        }

        public bool IsTrackChangesEnabled { get; set; }

        public DrawingColor BorderColor { get; set; }

        public DrawingColor SelectionFill { get; set; }

        public override string Text
        {
            get { return box.Text; }
            set { box.Text = value ?? string.Empty; }
        }

        public override Font Font
        {
            get { return base.Font; }
            set { base.Font = value; box.Font = value; }
        }

        public RadElement GetChildAt(int index)
        {
            return index == 0 ? element : null;
        }

        /// <summary>Inserts text at the caret (replacing any selection); with track changes on, the
        /// new text gets the insert decoration and colour.</summary>
        public void Insert(string text)
        {
            Document.History.Record();
            Edit(() =>
            {
                int start = box.SelectionStart;
                box.SelectedText = text;
                if (IsTrackChangesEnabled && text.Length > 0)
                {
                    RevisionOptions options = element.TrackChangesOptions.Insert;
                    box.Select(start, text.Length);
                    if (options.Decoration == RevisionDecoration.Underline)
                    {
                        ApplyFont(f => new Font(f, f.Style | FontStyle.Underline));
                    }
                    if (options.ColorOptions != null)
                    {
                        box.SelectionColor = options.ColorOptions.Color;
                    }
                    box.Select(start + text.Length, 0);
                }
            });
        }

        public void ChangeFontFamily(Telerik.WinControls.RichTextEditor.UI.FontFamily family)
        {
            Document.History.Record();
            Edit(() => ApplyFont(f => new Font(family.Source, f.Size, f.Style)));
        }

        /// <summary>Sets the selection's size in device-independent pixels (as the editor measures).</summary>
        public void ChangeFontSize(double size)
        {
            Document.History.Record();
            float points = (float)(size * 72.0 / 96.0);
            Edit(() => ApplyFont(f => new Font(f.FontFamily, points, f.Style)));
        }

        public void ChangeParagraphLineSpacing(double spacing, LineSpacingType type)
        {
            Document.History.Record();
            Document.LineSpacing = spacing;
        }

        public void ChangeParagraphSpacingAfter(double spacing)
        {
            Document.History.Record();
        }

        public void BeginInit() { }

        public void EndInit() { }

        /// <summary>Runs an edit even when the box is read-only to the user.</summary>
        private void Edit(Action action)
        {
            bool readOnly = box.ReadOnly;
            box.ReadOnly = false;
            try { action(); }
            finally { box.ReadOnly = readOnly; }
        }

        /// <summary>The selection's font; the box's font where the selection has none (such as a
        /// line break, where some RichTextBox implementations fail).</summary>
        private Font FontAtSelection()
        {
            try { return box.SelectionFont ?? box.Font; }
            catch (NullReferenceException) { return box.Font; }
        }

        private void SetFont(Font font)
        {
            try { box.SelectionFont = font; }
            catch (NullReferenceException) { }
        }

        /// <summary>Changes the font of each character of the selection, keeping its other styles.</summary>
        private void ApplyFont(Func<Font, Font> change)
        {
            int start = box.SelectionStart;
            int length = box.SelectionLength;
            if (length == 0)
            {
                SetFont(change(FontAtSelection()));
                return;
            }
            int runStart = start;
            while (runStart < start + length)
            {
                box.Select(runStart, 1);
                Font font = FontAtSelection();
                int runEnd = runStart + 1;
                while (runEnd < start + length)
                {
                    box.Select(runEnd, 1);
                    Font next = FontAtSelection();
                    if (!next.Equals(font))
                    {
                        break;
                    }
                    runEnd++;
                }
                box.Select(runStart, runEnd - runStart);
                SetFont(change(font));
                runStart = runEnd;
            }
            box.Select(start, length);
        }
    }
}
