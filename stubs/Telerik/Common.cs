// Stand-in for the Telerik WinForms core (Telerik.WinControls): the element tree that the
// designer code reaches through GetChildAt, the theme manager component and the shared enums.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;

namespace Telerik.WinControls
{
    /// <summary>A node of a control's element tree; the stand-in controls build a small one so
    /// the designer's GetChildAt casts find the element types they expect.</summary>
    public class RadElement
    {
        private readonly List<RadElement> children = new List<RadElement>();

        public RadElement() { }

        public RadElement(params RadElement[] kids) { children.AddRange(kids); }

        public string Name { get; set; }

        public string Text { get; set; }

        public bool AutoSize { get; set; }

        public bool StretchVertically { get; set; }

        public Rectangle ControlBounds { get; set; }

        public virtual Color BackColor { get; set; }

        public RadElement GetChildAt(int index)
        {
            return index >= 0 && index < children.Count ? children[index] : null;
        }
    }

    /// <summary>Theme registry component; the stand-in controls keep the platform look.</summary>
    public class RadThemeManager : Component
    {
    }

    public enum RadDropDownStyle
    {
        DropDown,
        DropDownList
    }
}

namespace Telerik.WinControls.Enumerations
{
    public enum ToggleState
    {
        Off,
        On,
        Indeterminate
    }

    public enum SortStyle
    {
        None,
        Ascending,
        Descending
    }

    public enum WaitingBarStyles
    {
        Indeterminate,
        DotsLine
    }
}
