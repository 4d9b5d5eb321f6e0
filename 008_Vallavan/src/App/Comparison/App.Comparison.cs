/*
 * Scans F# lists of annotation symbol nodes and reports whether any annotation meets a test. One
 * test matches on the identifier name, and the other calls Extensions.PublishesEvent. Both walk
 * the list from the head in a loop, return true at the first match, and return false once the
 * empty list is reached.
 */
namespace App.Comparison
{
    using Microsoft.FSharp.Collections;
    using Microsoft.FSharp.Core;
    using Vallavan.Index.Symbol;
    using Vallavan.Syntax;
    using System;
    
    internal static class AnnotationQueries
    {
        internal static bool HasEventSubscriber<T>(FSharpList<AnnotationSymbolNode<T>> list)
        {
            while(true)
            {
                FSharpList<AnnotationSymbolNode<T>> tail;
                // An empty F# list has a null TailOrNull, so this check returns false when the
                // list is empty or every node has already been examined.
                tail = list.TailOrNull;
                if (tail != null)
                {
                }
                else
                {
                    return false;
                }
                FSharpList<AnnotationSymbolNode<T>> list_1 = list;
                FSharpList<AnnotationSymbolNode<T>> list_2 = list_1.TailOrNull;
                AnnotationSymbolNode<T> head = list_1.HeadOrDefault;
                Annotation annotation = head.Annotation;
                Identifier identifier = annotation.Identifier;
                // The comparison is ordinal and case-insensitive, so an annotation named
                // eventsubscriber also counts as a match.
                if (string.Equals(identifier.Name, "EventSubscriber", StringComparison.OrdinalIgnoreCase))
                {
                    break;
                }
                list = list_2;
            }
            return true;
        }
        
        internal static bool AnyCouldDocument<T>(FSharpList<AnnotationSymbolNode<T>> list)
        {
            while(true)
            {
                FSharpList<AnnotationSymbolNode<T>> tail;
                tail = list.TailOrNull;
                if (tail != null)
                {
                }
                else
                {
                    return false;
                }
                FSharpList<AnnotationSymbolNode<T>> list_1 = list;
                FSharpList<AnnotationSymbolNode<T>> list_2 = list_1.TailOrNull;
                AnnotationSymbolNode<T> head = list_1.HeadOrDefault;
                if (Extensions.PublishesEvent(head.Annotation))
                {
                    break;
                }
                list = list_2;
            }
            return true;
        }
    }
}
