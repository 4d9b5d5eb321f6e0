/*
 * Walks immutable F# lists node by node, treating a node with a null TailOrNull as the end of the
 * list. Two methods scan annotation index nodes and stop at the first match. The third compares
 * two lists pair by pair. No state is shared between the methods.
 */
namespace App.Comparison {
  internal static class SnapshotComparers {
    /// <summary>
    /// Returns true at the first node whose annotation identifier name equals "EventSubscriber"
    /// ignoring case, so "eventsubscriber" matches. An empty list returns false.
    /// </summary>
    internal static bool ContainsEventSubscriberAnnotation<T>(Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.AnnotationIndexNode<T>> list) {
      while (true) {
        if (list.TailOrNull != null) {
          var source = list;
          var tail = source.TailOrNull;
          Vallavan.Syntax.Identifier identifier = source.HeadOrDefault.Annotation.Identifier;
          if (string.Equals(identifier.Name, "EventSubscriber", System.StringComparison.OrdinalIgnoreCase)) {
            return true;
          }
          list = tail;
        } else {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns true at the first node whose annotation PublishesEvent reports true for, and false
    /// for an empty list.
    /// </summary>
    internal static bool HasAnyAnnotation<T>(Microsoft.FSharp.Collections.FSharpList<Vallavan.Index.Snapshot.AnnotationIndexNode<T>> list) {
      while (true) {
        if (list.TailOrNull != null) {
          var source = list;
          var tail = source.TailOrNull;
          if (Vallavan.Syntax.Extensions.PublishesEvent(source.HeadOrDefault.Annotation)) {
            return true;
          }
          list = tail;
        } else {
          return false;
        }
      }
    }

    /// <summary>
    /// Returns true only when both lists run out together with every pair of items equal, so [1]
    /// against [1; 2] is false.
    /// </summary>
    internal static bool ListsEqual<T>(Microsoft.FSharp.Collections.FSharpList<T> xs, Microsoft.FSharp.Collections.FSharpList<T> ys) {
      while (true) {
        if (xs.TailOrNull != null) {
          var xs_tl = xs;
          if (ys.TailOrNull != null) {
            var ys_tl = ys;
            var ys_hd = ys_tl.HeadOrDefault;
            var xs_hd = xs_tl.HeadOrDefault;
            // A single unequal pair under F# generic equality ends the comparison at once.
            if (Microsoft.FSharp.Core.LanguagePrimitives.HashCompare.GenericEqualityIntrinsic<T>(xs_hd, ys_hd)) {
              ys = ys_tl.TailOrNull;
              xs = xs_tl.TailOrNull;
            } else {
              return false;
            }
          } else {
            return false;
          }
        } else {
          // Once xs is used up, the lists are equal only if ys is used up too.
          return ys.TailOrNull == null;
        }
      }
    }
  }
}
