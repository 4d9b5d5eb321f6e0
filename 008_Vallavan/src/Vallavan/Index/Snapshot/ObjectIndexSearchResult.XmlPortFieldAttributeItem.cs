/*
 * Defines one kind of search result: a subclass of the abstract result type that holds one
 * XmlPortFieldAttributeIndexNode in a readonly field and exposes it through the Item property.
 */
using Microsoft.FSharp.Core;

using System;

using System.Collections;

using System.Diagnostics;

namespace Vallavan.Index.Snapshot
{
    public abstract partial class ObjectIndexSearchResult<c> : IEquatable<ObjectIndexSearchResult<c>>,
    IStructuralEquatable
    {
        public partial class XmlPortFieldAttributeIndex : Vallavan.Index.Snapshot.ObjectIndexSearchResult<c>
        {
            /// <summary>
            /// Hidden from debugger views, so the node appears only once, through Item.
            /// </summary>
            [DebuggerBrowsable(DebuggerBrowsableState.Never)]
            internal readonly Vallavan.Index.Snapshot.XmlPortFieldAttributeIndexNode<c> item;

            /// <summary>
            /// FSharp.Core reflection reads this attribute to treat Item as this case's first
            /// field.
            /// </summary>
            [DebuggerNonUserCode]
            [CompilationMapping(SourceConstructFlags.Field, 42, 0)]
            public Vallavan.Index.Snapshot.XmlPortFieldAttributeIndexNode<c> Item
            {
                [DebuggerNonUserCode]
                get
                {
                    return item;
                }
            }
        }
    }
}
