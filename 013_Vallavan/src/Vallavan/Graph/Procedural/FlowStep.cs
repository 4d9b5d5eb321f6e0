/*
 * A record for one step of a graph walk, holding the current node, the next node, the depth and a
 * completion flag. Only the flag can change after construction, through the Completed setter.
 * Equality and hashing use all four fields. Ordering is delegated to FlowStepComparer.
 */
using System;
using System.Collections;
using App.Comparison;
using Microsoft.FSharp.Core;

namespace Vallavan.Graph.Procedural;

[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class FlowStep : IEquatable<FlowStep>, IStructuralEquatable, IComparable<FlowStep>, IComparable, IStructuralComparable
{
    internal int nodeId;
    internal int nextNodeId;
    internal int depthLevel;
    /// <summary>
    /// The Completed setter can change this field after construction, so the results of Equals and
    /// GetHashCode for the same instance can change too.
    /// </summary>
    public bool isCompleted;

    public FlowStep(int node, int nextNode, int depth, bool completed)
    {
        this.nodeId = node;
        this.nextNodeId = nextNode;
        this.depthLevel = depth;
        this.isCompleted = completed;
    }

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public int Node => nodeId;

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public int NextNode => nextNodeId;

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public int Depth => depthLevel;

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public bool Completed
    {
        get => isCompleted;
        set => isCompleted = value;
    }

    /// <summary>
    /// The record is formatted with F# structured printing using the "%+A" format, so the output
    /// lists the field values instead of just the type name.
    /// </summary>
    public override string ToString() => ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<FlowStep, string>>(new PrintfFormat<FSharpFunc<FlowStep, string>, Unit, string, string, FlowStep>("%+A")).Invoke(this);

    /// <summary>
    /// A non-null argument is ordered by FlowStepComparer.CompareSteps. A null argument returns 1,
    /// which places every instance after null.
    /// </summary>
    public int CompareTo(FlowStep obj)
    {
        if (obj != null)
            return FlowStepComparer.CompareSteps(this, obj, null);

        return 1;
    }

    public int CompareTo(object obj) => CompareTo((FlowStep)obj);

    public int CompareTo(object obj, IComparer comp) => FlowStepComparer.EqualsSteps(this, obj, (FlowStep)obj, null);

    /// <summary>
    /// The comparer argument is not used. Each field is folded in, from isCompleted to nodeId, as
    /// hash = constant + field + (hash &lt;&lt; 6) + (hash &gt;&gt; 2), starting from 0. For
    /// example, with isCompleted true, the first step gives -1640531527 + 1 + 0 + 0. Arithmetic is
    /// unchecked, so it wraps silently.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        int hash = 0;
        hash = -1640531527 + ((isCompleted ? 1 : 0) + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (depthLevel + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (nextNodeId + ((hash << 6) + (hash >> 2)));
        hash = -1640531527 + (nodeId + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The comparer is not consulted, so equality is always the field-by-field check below.
    /// </summary>
    public bool Equals(FlowStep obj, IEqualityComparer comp) => Equals(obj);

    public bool Equals(object obj, IEqualityComparer comp) => obj is FlowStep other && Equals(other, comp);

    /// <summary>
    /// All four fields must match, including the mutable completion flag. A null argument is never
    /// equal.
    /// </summary>
    public bool Equals(FlowStep obj)
    {
        return obj != null
            && nodeId == obj.nodeId
            && nextNodeId == obj.nextNodeId
            && depthLevel == obj.depthLevel
            && isCompleted == obj.isCompleted;
    }

    public override bool Equals(object obj) => obj is FlowStep other && Equals(other);
}
