/*
 * The drag-and-drop contracts the viewer's view models implement: a drag source fills DragInfo
 * with the data and effects it offers, and a drop target inspects DropInfo while an item is
 * dragged over it (choosing an adorner and effects) and when it is dropped.
 */
using System.Windows;

namespace VELVOVO.Wpf.DragDrop
{
    public interface IDragSource
    {
        void StartDrag(DragInfo dragInfo);
    }

    public interface IDropTarget
    {
        void DragOver(DropInfo dropInfo);
        void Drop(DropInfo dropInfo);
    }

    /// <summary>
    /// How a drop target marks itself while an item is over it.
    /// </summary>
    public enum DropTargetAdorners
    {
        None,
        Highlight
    }

    public class DragInfo
    {
        /// <summary>
        /// The item the drag started on.
        /// </summary>
        public object SourceItem { get; set; }
        /// <summary>
        /// The data the source hands out; null means nothing is dragged.
        /// </summary>
        public object Data { get; set; }
        public DragDropEffects Effects { get; set; }
    }

    public class DropInfo
    {
        /// <summary>
        /// The dragged data.
        /// </summary>
        public object Data { get; set; }
        /// <summary>
        /// The item under the mouse.
        /// </summary>
        public object TargetItem { get; set; }
        public DropTargetAdorners DropTargetAdorner { get; set; }
        public DragDropEffects Effects { get; set; }
    }
}
