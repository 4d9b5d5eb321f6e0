/*
 * Pairs a workspace symbol index with an optional code graph service as an immutable record with
 * structural equality and hashing. Both fields are set once by the constructor and read through
 * the Symbols and Graph properties. Equality compares the symbol index first and the graph option
 * second. Hashing folds in the graph option first and then the symbol index. ToString prints the
 * record through F#'s "%+A" formatter.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;
using static Microsoft.FSharp.Core.ExtraTopLevelOperators;
using LanguagePrimitives = Microsoft.FSharp.Core.LanguagePrimitives;
using Vallavan.Graph;
using Vallavan.Index.Symbol;

namespace Vallavan.Services.ModelContextProtocol.Tools;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class WorkspaceSnapshot : IEquatable<WorkspaceSnapshot>, IStructuralEquatable
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly WorkspaceSymbolIndex SymbolIndex;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<ICodeGraphService> GraphService;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public WorkspaceSymbolIndex Symbols
    {
        [DebuggerNonUserCode]
        get { return this.SymbolIndex; }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpOption<ICodeGraphService> Graph
    {
        [DebuggerNonUserCode]
        get { return this.GraphService; }
    }

    /// <summary>
    /// Tells the trimmer to keep this type's fields and properties, which reflection-based printing
    /// such as the "%+A" in ToString reads.
    /// </summary>
    [DynamicDependency(DynamicallyAccessedMemberTypes.PublicFields | DynamicallyAccessedMemberTypes.NonPublicFields | DynamicallyAccessedMemberTypes.PublicProperties | DynamicallyAccessedMemberTypes.NonPublicProperties, typeof(WorkspaceSnapshot))]
    public WorkspaceSnapshot(WorkspaceSymbolIndex symbols, FSharpOption<ICodeGraphService> graph)
    {
        this.SymbolIndex = symbols;
        this.GraphService = graph;
    }

    public override string ToString()
    {
        // The + flag includes field names in the printed output.
        return PrintFormatToString<FSharpFunc<WorkspaceSnapshot, string>>(new PrintfFormat<FSharpFunc<WorkspaceSnapshot, string>, Unit, string, string, WorkspaceSnapshot>("%+A")).Invoke(this);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            int num = 0;
            // Each step adds the previous accumulator shifted left by 6 and right by 2, the
            // field's hash and a fixed constant, so swapping the field order changes the result;
            // with num at 0, the first step adds only the graph hash to the constant.
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.GraphService) + ((num << 6) + (num >> 2)));
            num = -1640531527 + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, this.SymbolIndex) + ((num << 6) + (num >> 2)));
            return num;
        }

        return 0;
    }

    public sealed override int GetHashCode()
    {
        // Hashes with F#'s generic equality comparer, the same generic equality that
        // Equals(WorkspaceSnapshot) relies on, so equal snapshots hash alike.
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(WorkspaceSnapshot obj, IEqualityComparer comp)
    {
        if ((object)this != null)
        {
            if (obj != null)
            {
                // The graph options are compared only after the indexes match, so two snapshots
                // whose graphs are both None are equal when their indexes are.
                if (LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, SymbolIndex, obj.SymbolIndex))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, GraphService, obj.GraphService);
                }

                return false;
            }

            return false;
        }

        return (object)obj == null;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        // Null and objects of any other type give false.
        WorkspaceSnapshot workspaceSnapshot = obj as WorkspaceSnapshot;
        if (workspaceSnapshot != null)
        {
            return Equals(workspaceSnapshot, comp);
        }

        return false;
    }

    public bool Equals(WorkspaceSnapshot obj)
    {
        if ((object)this != null)
        {
            if (obj != null)
            {
                // Matches the comparer overload field by field, but uses F#'s built-in
                // equivalence-relation equality instead of a supplied comparer.
                if (LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(SymbolIndex, obj.SymbolIndex))
                {
                    return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(GraphService, obj.GraphService);
                }

                return false;
            }

            return false;
        }

        return (object)obj == null;
    }

    public sealed override bool Equals(object obj)
    {
        WorkspaceSnapshot workspaceSnapshot = obj as WorkspaceSnapshot;
        if (workspaceSnapshot != null)
        {
            return Equals(workspaceSnapshot);
        }

        return false;
    }
}
