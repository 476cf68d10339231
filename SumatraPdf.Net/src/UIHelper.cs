/*
 * Visual tree helpers.
 */
using System.Windows;
using System.Windows.Media;

namespace SumatraPdf.Net
{
    public static class UIHelper
    {
        /// <summary>
        /// Returns the first descendant of the given type, searching depth first in child order,
        /// or null when there is none (for example before a template has been applied).
        /// </summary>
        public static T GetVisualChild<T>(DependencyObject parent) where T : Visual
        {
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                var result = child as T ?? GetVisualChild<T>(child);
                if (result != null)
                    return result;
            }
            return null;
        }
    }
}
