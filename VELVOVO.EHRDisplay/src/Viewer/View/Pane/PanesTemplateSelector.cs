/*
 * Chooses the data template for a docked item's content by its view model type: radiology, note or
 * entity, with the base result when none matches.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using AvalonDock.Layout;
using VELVOVO.EHRDisplay.Viewer.ViewModel;
 
namespace VELVOVO.EHRDisplay.Viewer.View.Pane
{
    internal class PanesTemplateSelector : DataTemplateSelector
    {
        public DataTemplate RadiologyViewTemplate { get; set; }
        public DataTemplate EntityViewTemplate { get; set; }
        public DataTemplate TIUNoteViewTemplate { get; set; }

        public override DataTemplate SelectTemplate(Object item, DependencyObject container) 
        {
            // Radiology and document view models are tested before EntityViewModel, so a subtype
            // of it would still get its own template instead of the entity one.
            if (item is RadiologyViewModel)
                return RadiologyViewTemplate;
            else if (item is DocumentViewModel)
                return TIUNoteViewTemplate;
            else if (item is EntityViewModel)
                return EntityViewTemplate;

            return base.SelectTemplate(item, container);
        }
    }
}
