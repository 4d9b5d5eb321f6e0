using System;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Workspace;

/// <summary>
/// An object reference together with the module that holds the object: the same reference in two
/// modules names two objects. Equality and order are over the module and the reference.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class QualifiedObjectReference : IEquatable<QualifiedObjectReference>, IComparable<QualifiedObjectReference>, IComparable
{
    internal readonly Guid moduleId;
    internal readonly ObjectReference objectReference;

    public QualifiedObjectReference(Guid module, ObjectReference @object)
    {
        moduleId = module;
        objectReference = @object;
    }

    public Guid Module => moduleId;

    public ObjectReference Object => objectReference;

    /// <summary>The module the referring object comes from: the qualifying module.</summary>
    public Guid SourceModuleId => moduleId;

    /// <summary>The reference as text with its module, e.g. <c>Table "Customer" @ 437dbf0e-…</c>.</summary>
    public string FormatQuoted => objectReference + " @ " + moduleId.ToString();

    public bool Equals(QualifiedObjectReference other) =>
        other is not null && moduleId == other.moduleId && ObjectReferenceEqualityComparer.Instance.Equals(objectReference, other.objectReference);

    public override bool Equals(object obj) => obj is QualifiedObjectReference other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(moduleId, ObjectReferenceEqualityComparer.Instance.GetHashCode(objectReference));

    public int CompareTo(QualifiedObjectReference other)
    {
        if (other is null) return 1;
        int byModule = moduleId.CompareTo(other.moduleId);
        return byModule != 0 ? byModule : ObjectReferenceComparer.instance.Value.Compare(objectReference, other.objectReference);
    }

    public int CompareTo(object obj) => CompareTo((QualifiedObjectReference)obj);

    public override string ToString() => FormatQuoted;
}

/// <summary>
/// An object reference with the module that holds it when that is known (ValueNone when it is not),
/// e.g. a reference read from source before it is resolved.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class QualifiableObjectReference : IEquatable<QualifiableObjectReference>
{
    public QualifiableObjectReference(FSharpValueOption<Guid> module, ObjectReference @object)
    {
        Module = module;
        Object = @object;
    }

    public FSharpValueOption<Guid> Module { get; }

    public ObjectReference Object { get; }

    public string FormatQuoted => Module.IsSome ? Object + " @ " + Module.Value.ToString() : Object.ToString();

    public bool Equals(QualifiableObjectReference other) =>
        other is not null && Module.Equals(other.Module) && ObjectReferenceEqualityComparer.Instance.Equals(Object, other.Object);

    public override bool Equals(object obj) => obj is QualifiableObjectReference other && Equals(other);

    public override int GetHashCode() => HashCode.Combine(Module, ObjectReferenceEqualityComparer.Instance.GetHashCode(Object));

    public override string ToString() => FormatQuoted;
}
