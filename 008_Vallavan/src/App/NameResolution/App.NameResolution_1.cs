/*
 * Defines F# function objects used in name resolution over query and object symbols. Three
 * selectors read the optional Column, Filter or DataItem of a query element node. Three predicates
 * test a property's identifier against a fixed name. One more predicate matches events against a
 * name captured at construction. The stateless classes each expose a shared static Instance, while
 * EventNamePredicate keeps its target name in a field and needs a separate object per name.
 */
namespace App.NameResolution
{
    using Microsoft.FSharp.Core;
    using Vallavan.Index.Symbol;
    using System;
    
    internal static class QueryElementSelectors
    {
        [Serializable]
        internal sealed class ColumnSelector<T> : FSharpFunc<IAbstractQueryElementSymbolNode<T>, FSharpOption<QueryColumnSymbolNode<T>>>
        {
            /// <summary>
            /// Static fields are per closed generic type, so each T gets its own shared instance.
            /// </summary>
            internal static readonly QueryElementSelectors.ColumnSelector<T> Instance = new QueryElementSelectors.ColumnSelector<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ColumnSelector()
            {
            }
            
            /// <summary>
            /// Returns the node's Column option as it is, so whether a non-column element yields
            /// None is decided by the node and not here.
            /// </summary>
            public override FSharpOption<QueryColumnSymbolNode<T>> Invoke(IAbstractQueryElementSymbolNode<T> node)
            {
                return node.Column;
            }
        }
        
        [Serializable]
        internal sealed class FilterSelector<T> : FSharpFunc<IAbstractQueryElementSymbolNode<T>, FSharpOption<QueryFilterSymbolNode<T>>>
        {
            internal static readonly QueryElementSelectors.FilterSelector<T> Instance = new QueryElementSelectors.FilterSelector<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal FilterSelector()
            {
            }
            
            /// <summary>
            /// Like ColumnSelector, this passes the node's Filter option through unchanged;
            /// DataItemSelector below does the same for DataItem.
            /// </summary>
            public override FSharpOption<QueryFilterSymbolNode<T>> Invoke(IAbstractQueryElementSymbolNode<T> node)
            {
                return node.Filter;
            }
        }
        
        [Serializable]
        internal sealed class DataItemSelector<T> : FSharpFunc<IAbstractQueryElementSymbolNode<T>, FSharpOption<QueryDataItemSymbolNode<T>>>
        {
            internal static readonly QueryElementSelectors.DataItemSelector<T> Instance = new QueryElementSelectors.DataItemSelector<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal DataItemSelector()
            {
            }
            
            public override FSharpOption<QueryDataItemSymbolNode<T>> Invoke(IAbstractQueryElementSymbolNode<T> node)
            {
                return node.DataItem;
            }
        }
        
        /// <summary>
        /// Tests a property node by its identifier name only; the property's value is not examined.
        /// </summary>
        [Serializable]
        internal sealed class MethodPropertyPredicate<T> : FSharpFunc<PropertySymbolNode<T>, bool>
        {
            internal static readonly QueryElementSelectors.MethodPropertyPredicate<T> Instance = new QueryElementSelectors.MethodPropertyPredicate<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal MethodPropertyPredicate()
            {
            }
            
            public override bool Invoke(PropertySymbolNode<T> pin)
            {
                // The name comparison is ordinal and case-insensitive, so a property written as
                // METHOD or method both match; the FieldClass and ObsoleteState predicates below
                // follow the same rule.
                return string.Equals(pin.identifier.Name, "Method", StringComparison.OrdinalIgnoreCase);
            }
        }
        
        [Serializable]
        internal sealed class FieldClassPropertyPredicate<T> : FSharpFunc<PropertySymbolNode<T>, bool>
        {
            internal static readonly QueryElementSelectors.FieldClassPropertyPredicate<T> Instance = new QueryElementSelectors.FieldClassPropertyPredicate<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal FieldClassPropertyPredicate()
            {
            }
            
            public override bool Invoke(PropertySymbolNode<T> pin)
            {
                return string.Equals(pin.identifier.Name, "FieldClass", StringComparison.OrdinalIgnoreCase);
            }
        }
        
        [Serializable]
        internal sealed class ObsoleteStatePropertyPredicate<T> : FSharpFunc<PropertySymbolNode<T>, bool>
        {
            internal static readonly QueryElementSelectors.ObsoleteStatePropertyPredicate<T> Instance = new QueryElementSelectors.ObsoleteStatePropertyPredicate<T>();
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal ObsoleteStatePropertyPredicate()
            {
            }
            
            public override bool Invoke(PropertySymbolNode<T> pin)
            {
                return string.Equals(pin.identifier.Name, "ObsoleteState", StringComparison.OrdinalIgnoreCase);
            }
        }
        
        [Serializable]
        internal sealed class EventNamePredicate<T> : FSharpFunc<EventSymbolNode<T>, bool>
        {
            /// <summary>
            /// Set by the constructor. Invoke compares each event's identifier name with this value
            /// while ignoring case, so a predicate built with OnInsert also matches oninsert.
            /// </summary>
            public string name;
            
            [System.Diagnostics.DebuggerNonUserCode()]
            internal EventNamePredicate(string name)
            {
                this.name = name;
            }
            
            public override bool Invoke(EventSymbolNode<T> e)
            {
                return string.Equals(e.identifier.Name, this.name, StringComparison.OrdinalIgnoreCase);
            }
        }
    }
}
