namespace Vallavan.Prism.Mvvm.Helpers;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

public static class TreeHelper
{
    /// <summary>
    /// Searches up the visual tree from a <paramref name="dependencyObject"/> for
    /// one of given <typeparamref name="TResult"/>.
    /// </summary>
    /// <param name="dependencyObject">A dependency object residing somewhere in the
    /// visual tree.
    /// </param>
    public static TResult? VisualAncestor<TResult>(DependencyObject dependencyObject) where TResult : class
    {
        // Walks parents until a match is found or the root returns null; a null start returns
        // null.
        for (dependencyObject = dependencyObject != null ? VisualTreeHelper.GetParent(dependencyObject) : null!; dependencyObject != null && dependencyObject is not TResult; dependencyObject = VisualTreeHelper.GetParent(dependencyObject))
        {
            // NOP
        }

        return dependencyObject as TResult;
    }


    /// <summary>
    /// Searches up the visual tree from a <paramref name="dependencyObject"/> for
    /// one of given <typeparamref name="TResult"/>.
    /// </summary>
    /// <param name="dependencyObject">A dependency object residing somewhere in the
    /// visual tree.
    /// </param>
    public static TResult? VisualAncestorOrSelf<TResult>(this DependencyObject dependencyObject) where TResult : class
    {
        // Checks the start node itself before walking up.
        return (dependencyObject as TResult) ?? VisualAncestor<TResult>(dependencyObject);
    }

    /// <summary>
    /// Searches down the visual tree for child <see cref="DependencyObject"/>-s of
    /// specific, <typeparamref name="T"/>, type, on the current <paramref name="obj"/>-s
    /// layer only.
    /// </summary>
    /// <typeparam name="T">Type of the <see cref="DependencyObject"/>-s to search
    /// for.</typeparam>
    /// <param name="obj">The visual tree node whose children to search.</param>
    /// <returns>A collection of direct child <see cref="DependencyObject"/>-s
    /// from the visual tree.</returns>
    public static IEnumerable<T> VisualChildren<T>(DependencyObject? obj) where T : DependencyObject
    {
        if (obj == null)
        {
            yield break;
        }

        // Only direct children are visited; deeper matches are not returned.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
        {
            if (VisualTreeHelper.GetChild(obj, i) is T subtype)
            {
                yield return subtype;
            }
        }
    }

    /// <summary>Recursively looks for a child in the children of the specified
    /// parent element.</summary>
    /// <typeparam name="T">The type of the child that is being sought.</typeparam>
    /// <param name="obj">The parent element whose children to search.</param>
    /// <returns>The tree node of the desired type if found; otherwise null.</returns>
    public static T? VisualDescendant<T>(DependencyObject? obj) where T : DependencyObject
    {
        if (obj is null)
        {
            return null;
        }

        // Depth-First Search
        int childCount = VisualTreeHelper.GetChildrenCount(obj);

        // Depth first, so a match deep inside an earlier child wins over a shallower match in a
        // later child.
        for (int i = 0; i < childCount; i++)
        {
            if (VisualTreeHelper.GetChild(obj, i) is DependencyObject child)
            {
                T? returnSubtype;

                // A match is returned without searching below it.
                if ((returnSubtype = child as T) != null)
                {
                    return returnSubtype;
                }

                returnSubtype = VisualDescendant<T>(child);

                if (returnSubtype != null)
                {
                    return returnSubtype;
                }
            }
        }

        return null;
    }

    /// <summary>
    /// Try-pattern wrapper; false means no descendant of type T, including when obj is null.
    /// </summary>
    public static bool TryVisualDescendant<T>(DependencyObject? obj, [NotNullWhen(true)] out T? result) where T : DependencyObject
    {
        result = VisualDescendant<T>(obj);

        return result != null;
    }

    /// <summary>
    /// Searches down the whole visual tree for child <see cref="DependencyObject"/>-s
    /// of specific, <typeparamref name="T"/>, type.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This is a generator, which enumerates descendants of the given visual
    /// <paramref name="parent"/>. The search is performed by using an
    /// <see href="https://msdn.microsoft.com/en-us/library/system.windows.media.visualtreehelper.getchildrencount(v=vs.110).aspx"><see cref="VisualTreeHelper.GetChildrenCount(DependencyObject)"/></see>
    /// and <see href="https://msdn.microsoft.com/en-us/library/system.windows.media.visualtreehelper.getchild(v=vs.110).aspx"><see cref="VisualTreeHelper.GetChild(DependencyObject,int)"/></see> tree traversal pattern.
    /// </para>
    /// <para>
    /// Each enumerated descendant is of <see cref="Type"/> <typeparamref name="T"/>.
    /// If a found <see cref="DependencyObject"/> is of type <typeparamref name="T"/>,
    /// this method will continue to find its descendants.
    /// </para>
    /// </remarks>
    /// <param name="parent">The visual parent to enumerate <typeparamref name="T"/>
    /// descendants of.</param>
    /// <returns>Descendant <see cref="DependencyObject"/>-s, which are of specified
    /// <see cref="Type"/>, <typeparamref name="T"/>.</returns>
    public static IEnumerable<T> VisualDescendants<T>(DependencyObject parent) where T : DependencyObject
    {
        // The search continues below each match, so nested matches are all yielded, parents before
        // their children.
        if (parent == null)
        {
            yield break;
        }

        int childCount = VisualTreeHelper.GetChildrenCount(parent);

        for (int i = 0; i < childCount; ++i)
        {
            DependencyObject child = VisualTreeHelper.GetChild(parent, i);

            if (child is T obj)
            {
                yield return obj;
            }

            // Each level nests one more enumerator, so very deep trees cost depth times the work
            // for every yielded item.
            foreach (T descendant in VisualDescendants<T>(child))
            {
                yield return descendant;
            }
        }
    }
}
