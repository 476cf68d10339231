/*
 * Picks the style AvalonDock applies to a docked item by the item's view model type, and uses the
 * base selector for any other item.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AvalonDock.Layout;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
 
namespace VELVOVO.EHRDisplay.Viewer.View.Pane
{
    internal class PanesStyleSelector : StyleSelector
    {
        public Style EntityViewStyle { get; set; }
        public Style RadiologyViewStyle { get; set; }
        public Style TIUNoteViewStyle { get; set; }

        public override Style SelectStyle(Object item, DependencyObject container)
        {
            // In an if/else chain the first matching type test wins, so the order of these checks
            // decides which style a derived type gets.
            if (item is EntityViewModel)
                return EntityViewStyle;
            else if (item is RadiologyViewModel)
                return RadiologyViewStyle;
            else if (item is DocumentViewModel)
                return TIUNoteViewStyle;

            return base.SelectStyle(item, container);
        }
    }
}
