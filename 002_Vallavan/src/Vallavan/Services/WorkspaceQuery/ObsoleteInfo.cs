/*
 * Holds an immutable pair of an ObsoleteState and an optional reason text, and gives it value
 * semantics, so equality, hashing and ordering look at both fields rather than at reference
 * identity. Ordering compares the state first and looks at the reason only on a tie. The typed
 * overloads use FSharp.Core's generic comparer and equality, while the IStructural* overloads use
 * the comparer the caller passes in. Both hashing paths mix in the same two fields that equality
 * checks, so equal instances hash alike.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

[Serializable]
public sealed class ObsoleteInfo : IEquatable<ObsoleteInfo>, IComparable<ObsoleteInfo>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Backing field for State, set only by the constructor and compared before reasonOption.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly Vallavan.Syntax.ObsoleteState obsoleteState;

    /// <summary>
    /// Backing field for Reason; under the generic comparer None sorts before any Some value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly FSharpOption<string> reasonOption;

    public Vallavan.Syntax.ObsoleteState State
    {
        [DebuggerNonUserCode]
        get => this.obsoleteState;
    }

    public FSharpOption<string> Reason
    {
        [DebuggerNonUserCode]
        get => this.reasonOption;
    }

    public override string ToString() =>
        $"ObsoleteInfo {{ State = {this.State}, Reason = {this.Reason} }}";

    /// <summary>
    /// Orders by State, then by Reason; a null argument sorts before this instance, so the result
    /// is 1.
    /// </summary>
    public int CompareTo(ObsoleteInfo? obj)
    {
        if (this is not null)
        {
            if (obj is not null)
            {
                // The generic comparer lets the option-wrapped reason compare structurally, with
                // None before Some.
                var comp = LanguagePrimitives.GenericComparer;
                var num1 = this.obsoleteState.CompareTo(
                    obj.obsoleteState,
                    (IComparer)comp
                );
                // The reason decides only on a state tie: for example, equal states with reasons
                // None and Some "x" give a negative result.
                return num1 == 0
                    ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        comp,
                        this.reasonOption,
                        obj.reasonOption
                    )
                    : num1;
            }
            else
                return 1;
        }
        else if (obj is not null)
            return -1;
        return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for anything that is not an ObsoleteInfo; null passes
    /// through to the typed overload.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((ObsoleteInfo)obj);

    /// <summary>
    /// Same ordering as CompareTo(ObsoleteInfo), but both fields use the caller's comparer instead
    /// of the generic one.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var destinationValue = (ObsoleteInfo)obj;
        if (this is not null)
        {
            if ((ObsoleteInfo)obj is not null)
            {
                var num1 = this.obsoleteState.CompareTo((object)destinationValue.obsoleteState, comp);
                return num1 == 0
                    ? LanguagePrimitives.HashCompare.GenericComparisonWithComparerIntrinsic(
                        comp,
                        this.reasonOption,
                        destinationValue.reasonOption
                    )
                    : num1;
            }
            else
                return 1;
        }
        else if ((ObsoleteInfo)obj is not null)
            return -1;
        return 0;
    }

    /// <summary>
    /// Mixes each field into an accumulator as hash = constant + fieldHash + (hash &lt;&lt; 6) +
    /// (hash &gt;&gt; 2), reason first and then state, with the caller's comparer for both.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this is not null)
        {
            var hash = 0;
            // With hash starting at 0 both shift terms are 0, so this step yields just the
            // constant plus the reason's hash.
            hash = -1640531527
                + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(
                        comp,
                        this.reasonOption
                    )
                    + ((hash << 6) + (hash >> 2)));
            // The state hash is added to shifted copies of the previous value, so the order in
            // which fields are mixed affects the result.
            hash = -1640531527
                + (this.obsoleteState.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        return 0;
    }

    /// <summary>
    /// Default hash goes through the generic equality comparer, in step with the Equals overloads.
    /// </summary>
    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Equal only when both state and reason match under comp; two nulls count as equal, one null
    /// as unequal.
    /// </summary>
    public bool Equals(ObsoleteInfo? obj, IEqualityComparer comp)
    {
        if (this is not null)
            if (obj is not null)
                return this.obsoleteState.Equals((object)obj.obsoleteState, comp)
                    && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(
                        comp,
                        this.reasonOption,
                        obj.reasonOption
                    );
            else
                return false;
        else
            return obj is null;
    }

    /// <summary>
    /// Anything that is not an ObsoleteInfo, including null, is unequal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is ObsoleteInfo obsoleteInfo)
        {
            return this.Equals(obsoleteInfo, comp);
        }
        return false;
    }

    /// <summary>
    /// The reason uses FSharp.Core's equivalence-relation equality, so two None values, or two Some
    /// values with equal strings, are equal.
    /// </summary>
    public bool Equals(ObsoleteInfo? obj)
    {
        if (this is not null)
            return obj is not null
                && this.obsoleteState.Equals(obj.obsoleteState)
                && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(
                    this.reasonOption,
                    obj.reasonOption
                );
        else
            return obj is null;
    }

    public override bool Equals(object? obj)
    {
        if (obj is ObsoleteInfo obsoleteInfo)
        {
            return this.Equals(obsoleteInfo);
        }
        return false;
    }

    /// <summary>
    /// DynamicDependency keeps every field and property of the type when trimming, so reflection
    /// can still reach them.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(ObsoleteInfo))]
    public ObsoleteInfo(Vallavan.Syntax.ObsoleteState state, FSharpOption<string> reason)
    {
        // Stores the arguments without checks; both fields are fixed from here on.
        this.obsoleteState = state;
        this.reasonOption = reason;
    }
}
