namespace Vallavan.Prism.Mvvm.Helpers;

using System.Collections.ObjectModel;
using System.Linq;

public static class ObservableCollectionExtensions
{
    /// <summary>
    /// Each step moves the item that belongs at position i into place, so bound views see Move
    /// notifications instead of a Reset. The search also makes this quadratic, and with equal
    /// duplicates IndexOf finds the first match.
    /// </summary>
    public static void Sort<T>(this ObservableCollection<T> collection, Comparison<T> comparison)
    {
        List<T> sorted = [.. collection];

        sorted.Sort(comparison);

        for (int i = 0; i < sorted.Count; i++)
        {
            collection.Move(collection.IndexOf(sorted[i]), i);
        }
    }

    /// <summary>
    /// Inserts an element at the position defined by
    /// <paramref name="compare"/>
    /// </summary>
    public static void InsertSorted<T>(this ObservableCollection<T> collection, T newElement, Func<T, T, int> compare)
    {
        // The new element goes before the first item that compares greater than or equal to it, so
        // it ends up ahead of any equal items.
        int index = collection.Index()
            .Where(x => compare(x.Item, newElement) >= 0)
            .Select(x => x.Index)
            .FirstOrDefault(-1);

        if (index == -1)
        {
            // Add when no item is greater than or equal to the new element
            collection.Add(newElement);
        }
        else
        {
            collection.Insert(index, newElement);
        }
    }
}
