/*
 * Defines two two-case values, ProcedureKind and CommitBehavior, each a readonly struct holding a
 * single int tag, and maps source annotations onto them. Equality, hashing, ordering and ToString
 * all read only that tag, so two instances of the same case are interchangeable. Each type's TryOf
 * checks an annotation's identifier name without regard to case and returns an F# option: Some
 * with the matching case, or None when the name is not recognised.
 */
using System;
using System.Collections;
using System.Runtime.InteropServices;
using App.Comparison;
using Microsoft.FSharp.Core;
using Vallavan.Graph;
using Vallavan.Syntax;

namespace Vallavan.Graph;

[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public readonly struct ProcedureKind : IEquatable<ProcedureKind>, IStructuralEquatable, IComparable<ProcedureKind>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Tag 0 is EventPublisher and 1 is EventSubscriber, so default(ProcedureKind) reads as
    /// EventPublisher.
    /// </summary>
    internal readonly int _tag;

    internal ProcedureKind(int tag)
    {
        _tag = tag;
    }

    public static ProcedureKind EventPublisher => new ProcedureKind(0);

    public static ProcedureKind EventSubscriber => new ProcedureKind(1);

    public bool IsEventPublisher => Tag == 0;

    public bool IsEventSubscriber => Tag == 1;

    public int Tag => _tag;

    /// <summary>
    /// Three event annotation names all map to EventPublisher, so the result does not record which
    /// one was used; an annotation named integrationevent yields Some(EventPublisher).
    /// </summary>
    public static FSharpOption<ProcedureKind> TryOf(Annotation annotation)
    {
        string name = annotation.Identifier.Name;

        if (string.Equals("BusinessEvent", name, StringComparison.OrdinalIgnoreCase)
            || string.Equals("IntegrationEvent", name, StringComparison.OrdinalIgnoreCase)
            || string.Equals("InternalEvent", name, StringComparison.OrdinalIgnoreCase))
        {
            return FSharpOption<ProcedureKind>.Some(EventPublisher);
        }

        if (string.Equals("EventSubscriber", name, StringComparison.OrdinalIgnoreCase))
        {
            return FSharpOption<ProcedureKind>.Some(EventSubscriber);
        }

        return FSharpOption<ProcedureKind>.None;
    }

    public override string ToString()
    {
        return _tag == 0 ? "EventPublisher" : "EventSubscriber";
    }

    /// <summary>
    /// Orders by tag difference, so EventPublisher compared to EventSubscriber gives 0 - 1 = -1 and
    /// publishers sort first.
    /// </summary>
    public int CompareTo(ProcedureKind obj)
    {
        if (_tag == obj._tag)
        {
            return 0;
        }

        return _tag - obj._tag;
    }

    /// <summary>
    /// Unboxing means a null argument throws NullReferenceException and a value of another type
    /// throws InvalidCastException; the comparer overload below also ignores its comparer.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((ProcedureKind)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((ProcedureKind)obj);
    }

    /// <summary>
    /// The hash is the tag itself and the comparer is unused, which matches Equals comparing tags
    /// only.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(ProcedureKind obj, IEqualityComparer comp)
    {
        return _tag == obj._tag;
    }

    /// <summary>
    /// Returns false for null or any other type rather than throwing.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is ProcedureKind other && Equals(other, comp);
    }

    public bool Equals(ProcedureKind obj)
    {
        return _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is ProcedureKind other && Equals(other);
    }
}

[Serializable]
[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
public readonly struct CommitBehavior : IEquatable<CommitBehavior>, IStructuralEquatable, IComparable<CommitBehavior>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Tag 0 is Ignore and 1 is Error, so default(CommitBehavior) is Ignore.
    /// </summary>
    internal readonly int _tag;

    internal CommitBehavior(int tag)
    {
        _tag = tag;
    }

    public static CommitBehavior Ignore => new CommitBehavior(0);

    public static CommitBehavior Error => new CommitBehavior(1);

    public bool IsIgnore => Tag == 0;

    public bool IsError => Tag == 1;

    public int Tag => _tag;

    /// <summary>
    /// Only the annotation name is checked here; when it matches CommitBehavior in any casing, the
    /// parser's result is returned unchanged, and any other name gives None.
    /// </summary>
    public static FSharpOption<CommitBehavior> TryOf(Annotation annotation)
    {
        if (string.Equals("CommitBehavior", annotation.Identifier.Name, StringComparison.OrdinalIgnoreCase))
        {
            return CommitBehaviorParser.ParseCommitBehavior(annotation, null);
        }

        return FSharpOption<CommitBehavior>.None;
    }

    public override string ToString()
    {
        return _tag == 0 ? "Ignore" : "Error";
    }

    /// <summary>
    /// Uses the same tag-difference ordering as ProcedureKind, so Ignore sorts before Error (0 - 1
    /// = -1).
    /// </summary>
    public int CompareTo(CommitBehavior obj)
    {
        if (_tag == obj._tag)
        {
            return 0;
        }

        return _tag - obj._tag;
    }

    public int CompareTo(object obj)
    {
        return CompareTo((CommitBehavior)obj);
    }

    public int CompareTo(object obj, IComparer comp)
    {
        return CompareTo((CommitBehavior)obj);
    }

    public int GetHashCode(IEqualityComparer comp)
    {
        return _tag;
    }

    public override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(CommitBehavior obj, IEqualityComparer comp)
    {
        return _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp)
    {
        return obj is CommitBehavior other && Equals(other, comp);
    }

    public bool Equals(CommitBehavior obj)
    {
        return _tag == obj._tag;
    }

    public override bool Equals(object obj)
    {
        return obj is CommitBehavior other && Equals(other);
    }
}
