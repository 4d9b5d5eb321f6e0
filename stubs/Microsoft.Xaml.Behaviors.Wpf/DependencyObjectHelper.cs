// Stand-in for Microsoft.Xaml.Behaviors.Wpf (not served here): DependencyObjectHelper.GetSelfAndAncestors,
// the element and its parents up to the root (visual parents, else logical parents).
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Microsoft.Xaml.Behaviors;

public static class DependencyObjectHelper
{
    public static IEnumerable<DependencyObject> GetSelfAndAncestors(this DependencyObject dependencyObject)
    {
        while (dependencyObject != null)
        {
            yield return dependencyObject;
            dependencyObject = dependencyObject is Visual or Visual3D
                ? VisualTreeHelper.GetParent(dependencyObject) ?? LogicalTreeHelper.GetParent(dependencyObject)
                : LogicalTreeHelper.GetParent(dependencyObject);
        }
    }
}
