/*
 * Turns the mutable node set of one dependency-kind entry into a frozen set, built with the
 * equality comparer held in the builder's options.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using Microsoft.FSharp.Core;
using Vallavan.Workspace;
using Vallavan.Syntax;
using Vallavan.Basis;
using Vallavan.Index.Symbol;
using IcedTasks;

namespace App.NameResolution;

static internal partial class DependencyGraphSequences
{
    [global::System.Serializable]
    [global::System.Runtime.InteropServices.StructLayout(global::System.Runtime.InteropServices.LayoutKind.Auto, CharSet = global::System.Runtime.InteropServices.CharSet.Auto)]
    [global::System.Runtime.CompilerServices.SpecialName]
    internal sealed class NodeSetFreezer
    {
        /// <summary>
        /// Kept so that every set frozen by this instance uses the same builder options.
        /// </summary>
        public global::Vallavan.Index.ObjectDependencyGraphBuilder Builder;

        public NodeSetFreezer(global::Vallavan.Index.ObjectDependencyGraphBuilder builder)
        {
            this.Builder = builder;
        }

        internal global::System.Collections.Frozen.FrozenSet<global::Vallavan.Index.ObjectGraphNode> Invoke(global::System.Collections.Generic.KeyValuePair<global::Vallavan.Index.ObjectDependencyKind, global::System.Collections.Generic.HashSet<global::Vallavan.Index.ObjectGraphNode>> entry)
        {
            // Only the entry's value is used; the dependency kind in its key plays no part in the
            // result.
            return global::System.Collections.Frozen.FrozenSet.ToFrozenSet<global::Vallavan.Index.ObjectGraphNode>(entry.Value, this.Builder.options.bbq);
        }
    }
}
