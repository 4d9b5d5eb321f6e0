/*
 * Pairs a sequence of object index search hits with a flag for whether a .NET type was used, and
 * gives the pair F#-style structural equality and hashing. Both hashing overloads fold the flag
 * and then the sequence into one running hash. The typed and comparer-taking Equals overloads
 * compare the sequence with F# generic equality and the flag with ==. The object-typed overloads
 * cast and delegate, so an argument of any other type compares unequal.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.FSharp.Core;

namespace Vallavan.Index.Symbol
{
    [Serializable]
    public sealed class ObjectSymbolIndexResult : IEquatable<ObjectSymbolIndexResult>, IStructuralEquatable
    {
        /// <summary>
        /// Stored by reference as given. Its equality and hash depend on how F# generic equality
        /// treats that particular sequence object.
        /// </summary>
        internal IEnumerable<ObjectIndexSearchResult<SymbolContext>> indexNodes;
        internal bool usesDotNetType;

        public IEnumerable<ObjectIndexSearchResult<SymbolContext>> IndexNodes
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return indexNodes;
            }
        }

        public bool UsesDotNetType
        {
            [System.Diagnostics.DebuggerNonUserCode]
            get
            {
                return usesDotNetType;
            }
        }

        [System.Diagnostics.CodeAnalysis.DynamicDependency(System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicFields | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.PublicProperties | System.Diagnostics.CodeAnalysis.DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(ObjectSymbolIndexResult))]
        public ObjectSymbolIndexResult(IEnumerable<ObjectIndexSearchResult<SymbolContext>> indexNodes, bool usesDotNetType)
        {
            this.indexNodes = indexNodes;
            this.usesDotNetType = usesDotNetType;
        }

        public override string ToString()
        {
            return $"ObjectSymbolIndexResult {{ IndexNodes = {this.IndexNodes}, UsesDotNetType = {this.UsesDotNetType} }}";
        }

        public int GetHashCode(IEqualityComparer comp)
        {
            if (this is not null)
            {
                int hash = 0;
                // Each step adds a field's hash, plus the old hash shifted left 6 and right 2, to
                // a fixed constant. With the starting hash 0 and the flag true, this gives
                // -1640531527 + 1 = -1640531526.
                hash = -1640531527 + ((usesDotNetType ? 1 : 0) + ((hash << 6) + (hash >> 2)));
                // The sequence's hash is folded in second, so swapping these two steps would
                // change every result.
                hash = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, indexNodes) + ((hash << 6) + (hash >> 2)));
                return hash;
            }
            else
                return 0;
        }

        public sealed override int GetHashCode()
        {
            // Passes the F# generic equality comparer, so the plain hash runs through the same
            // comparer-based path as Equals(object, comp) given that comparer.
            return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
        }

        /// <summary>
        /// The sequences are compared first. Because of &amp;&amp;, the flag is checked only when
        /// the sequences match.
        /// </summary>
        public bool Equals(ObjectSymbolIndexResult obj, IEqualityComparer comp)
        {
            if (this is not null)
                if (obj is not null)
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, indexNodes, obj.indexNodes) && usesDotNetType == obj.usesDotNetType;
                else
                    return false;
            else
                return obj is null;
        }

        public bool Equals(object obj, IEqualityComparer comp)
        {
            // A null argument, or one of another type, becomes null through as, and the typed
            // overload reports that as unequal.
            return this.Equals(obj as ObjectSymbolIndexResult, comp);
        }

        /// <summary>
        /// Uses the ER (equivalence-relation) form of F# generic equality instead of a
        /// caller-supplied comparer.
        /// </summary>
        public bool Equals(ObjectSymbolIndexResult obj)
        {
            if (this is not null)
                if (obj is not null)
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(indexNodes, obj.indexNodes) && usesDotNetType == obj.usesDotNetType;
                else
                    return false;
            else
                return obj is null;
        }

        public sealed override bool Equals(object obj)
        {
            return this.Equals(obj as ObjectSymbolIndexResult);
        }
    }
}
