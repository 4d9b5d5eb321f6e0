/*
 * Represents one completion entry (a group, a token and its description) as an immutable value
 * whose equality, hashing and ordering cover all three fields. Sorting goes by group first, then
 * token, then description, with the strings compared ordinally so the result does not depend on
 * culture. Equality compares the strings with ==, which is also ordinal and matches that ordering,
 * while the group is compared through its own structural methods. In the IStructural* overloads
 * the caller's comparer reaches only the group; the strings always use ordinal comparison and
 * string.GetHashCode.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

[Serializable]
public sealed class PaletteCompletion : IEquatable<PaletteCompletion>, IComparable<PaletteCompletion>, IComparable, IStructuralEquatable, IStructuralComparable
{
    /// <summary>
    /// Primary sort key, compared through its own CompareTo and Equals overloads that take a
    /// comparer.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly PaletteCompletionGroup completionGroup;

    /// <summary>
    /// Secondary sort key, compared ordinally; a null token sorts before any string and hashes to
    /// 0.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string tokenText;

    /// <summary>
    /// Last tie-breaker after group and token, handled the same way as tokenText.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly string descriptionText;

    public PaletteCompletionGroup Group
    {
        [DebuggerNonUserCode]
        get => this.completionGroup;
    }

    public string Token
    {
        [DebuggerNonUserCode]
        get => this.tokenText;
    }

    public string Description
    {
        [DebuggerNonUserCode]
        get => this.descriptionText;
    }

    /// <summary>
    /// Lists this object's members by name. The text is for reading, not for parsing.
    /// </summary>
    public override string ToString() =>
        $"PaletteCompletion {{ Group = {this.Group}, Token = {this.Token}, Description = {this.Description} }}";

    /// <summary>
    /// Lexicographic order over the three fields; a null argument makes this instance the greater,
    /// so the result is 1.
    /// </summary>
    public int CompareTo(PaletteCompletion? obj)
    {
        if (this is not null)
        {
            if (obj is not null)
            {
                var comp = LanguagePrimitives.GenericComparer;
                var num1 = this.completionGroup.CompareTo(
                    obj.completionGroup,
                    (IComparer)comp
                );
                // Any non-zero group result settles the order at once; both branches return that
                // same value.
                if (num1 < 0)
                    return num1;
                else if (num1 > 0)
                    return num1;
                // Ordinal comparison: "Zeta" sorts before "alpha" because 'Z' (90) is below 'a'
                // (97).
                var num2 = string.CompareOrdinal(
                    this.tokenText,
                    obj.tokenText
                );
                if (num2 < 0)
                    return num2;
                else if (num2 > 0)
                    return num2;
                // Reached only when group and token tie; a result of 0 here means the entries are
                // fully equal in order.
                return string.CompareOrdinal(this.descriptionText, obj.descriptionText);
            }
            else
                return 1;
        }
        else if (obj is not null)
            return -1;
        return 0;
    }

    /// <summary>
    /// Throws InvalidCastException for a non-PaletteCompletion; null flows on to the typed
    /// overload.
    /// </summary>
    public int CompareTo(object obj) => this.CompareTo((PaletteCompletion)obj);

    /// <summary>
    /// Same order as CompareTo(PaletteCompletion), but the group uses the supplied comparer while
    /// token and description stay ordinal.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var destinationValue = (PaletteCompletion)obj;
        if (this is not null)
        {
            if ((PaletteCompletion)obj is not null)
            {
                var num1 = this.completionGroup.CompareTo((object)destinationValue.completionGroup, comp);
                if (num1 < 0)
                    return num1;
                else if (num1 > 0)
                    return num1;
                var num2 = string.CompareOrdinal(this.tokenText, destinationValue.tokenText);
                if (num2 < 0)
                    return num2;
                else if (num2 > 0)
                    return num2;
                return string.CompareOrdinal(this.descriptionText, destinationValue.descriptionText);
            }
            else
                return 1;
        }
        else if ((PaletteCompletion)obj is not null)
            return -1;
        return 0;
    }

    /// <summary>
    /// Folds description, then token, then group into hash = constant + fieldHash + (hash &lt;&lt;
    /// 6) + (hash &gt;&gt; 2); only the group hash uses comp.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this is not null)
        {
            var hash = 0;
            // From hash 0 the shift terms are 0, so this step yields the constant plus the
            // description hash, or just the constant when description is null.
            hash = -1640531527
                + (((descriptionText is null) ? 0 : descriptionText.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            hash = -1640531527
                + (((tokenText is null) ? 0 : tokenText.GetHashCode()) + ((hash << 6) + (hash >> 2)));
            // The group hash goes through comp, so a custom comparer changes only this component.
            hash = -1640531527
                + (completionGroup.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
            return hash;
        }
        return 0;
    }

    /// <summary>
    /// Default hash uses the generic equality comparer, consistent with Equals.
    /// </summary>
    public override int GetHashCode() => this.GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// Checks the group under comp first and compares the strings only if the groups match; == on
    /// strings is ordinal and treats two nulls as equal.
    /// </summary>
    public bool Equals(PaletteCompletion? obj, IEqualityComparer comp)
    {
        if (this is not null)
            if (obj is not null)
                if (this.completionGroup.Equals((object)obj.completionGroup, comp))
                    return this.tokenText== obj.tokenText && this.descriptionText == obj.descriptionText;
                else
                    return false;
            else
                return false;
        else
            return obj is null;
    }

    /// <summary>
    /// Objects of another type, and null, are never equal.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        if (obj is PaletteCompletion paletteCompletion)
        {
            return this.Equals(paletteCompletion, comp);
        }
        return false;
    }

    /// <summary>
    /// Typed equality: group through its own Equals, then token and description by ordinal ==; null
    /// equals only null.
    /// </summary>
    public bool Equals(PaletteCompletion? obj)
    {
        if (this is not null)
        {
            if (obj is not null)
                if (completionGroup.Equals(obj.completionGroup))
                    return this.tokenText== obj.tokenText && this.descriptionText == obj.descriptionText;
                else
                    return false;
            else
                return false;
        }
        return obj is null;
    }

    public override bool Equals(object? obj)
    {
        if (obj is PaletteCompletion paletteCompletion)
        {
            return this.Equals(paletteCompletion);
        }
        return false;
    }

    /// <summary>
    /// Keeps all fields and properties under trimming so reflection can still reach them.
    /// </summary>
    [DynamicDependency(
        DynamicallyAccessedMemberTypes.PublicFields
            | DynamicallyAccessedMemberTypes.NonPublicFields
            | DynamicallyAccessedMemberTypes.PublicProperties
            | DynamicallyAccessedMemberTypes.NonPublicProperties,
        typeof(PaletteCompletion))]
    public PaletteCompletion(PaletteCompletionGroup group, string token, string description)
    {
        // No argument checks: a null token or description is stored and then handled by the
        // null-aware hash and the ordinal compare.
        completionGroup = group;
        tokenText = token;
        descriptionText = description;
    }
}
