/*
 * Defines a two-valued source marker, AppJson or DirectoryAppProps, whose equality, ordering and
 * hashing all rest on one integer tag, plus a container pairing named AppExpression variables with
 * a JSON property map. The container's equality and hashing are structural: two instances match
 * when both maps match, and the hash folds both map hashes together.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Text.Json;
using Microsoft.FSharp.Core;

namespace Vallavan.Workspace;

[Serializable]
public readonly struct AppPropertySource : IEquatable<AppPropertySource>, IStructuralEquatable, IComparable<AppPropertySource>, IComparable, IStructuralComparable {
    /// <summary>
    /// 0 means AppJson and 1 means DirectoryAppProps; every comparison, equality and hash below
    /// reads only this value.
    /// </summary>
    internal readonly int _tag;

    /// <summary>
    /// Being internal, outside code gets values only from the two static properties or from
    /// default, which has tag 0 and so reads as AppJson.
    /// </summary>
    internal AppPropertySource(int tag) {
        _tag = tag;
    }

    /// <summary>
    /// Each access builds a new value, but because equality goes by tag, two reads compare equal.
    /// </summary>
    public static AppPropertySource AppJson => new AppPropertySource(0);

    public static AppPropertySource DirectoryAppProps => new AppPropertySource(1);

    public bool IsAppJson => Tag == 0;

    public bool IsDirectoryAppProps => Tag == 1;

    public int Tag => _tag;

    public override string ToString() {
        return $"AppPropertySource {{ Tag = {this.Tag} }}";
    }

    /// <summary>
    /// Returns the tag difference, so AppJson against DirectoryAppProps gives 0 - 1 = -1 and
    /// AppJson sorts first.
    /// </summary>
    public int CompareTo(AppPropertySource obj) {
        if (_tag == obj._tag) {
            return 0;
        }
        return _tag - obj._tag;
    }

    /// <summary>
    /// The cast throws, rather than returning a sign, when obj is not an AppPropertySource.
    /// </summary>
    public int CompareTo(object obj) {
        return CompareTo((AppPropertySource)obj);
    }

    /// <summary>
    /// The supplied comparer is ignored; ordering is the same tag difference.
    /// </summary>
    public int CompareTo(object obj, IComparer comp) {
        return CompareTo((AppPropertySource)obj);
    }

    /// <summary>
    /// The hash is the tag itself, so the two values hash to 0 and 1 whatever comparer is given.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp) {
        return _tag;
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(AppPropertySource obj, IEqualityComparer comp) {
        return _tag == obj._tag;
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        if (obj is AppPropertySource other) {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(AppPropertySource obj) {
        return _tag == obj._tag;
    }

    public override bool Equals(object obj) {
        if (obj is AppPropertySource other) {
            return Equals(other);
        }
        return false;
    }
}

/// <summary>
/// An <b>.appproperties</b> file, which is merged hierarchically
/// </summary>
[Serializable]
public sealed class DirectoryAppProps : IEquatable<DirectoryAppProps>, IStructuralEquatable {
    internal ImmutableDictionary<string, AppExpression> variableMap;
    internal AppPropertyMap<JsonElement> propertyMap;

    /// <summary>
    /// Both maps are stored as passed, with no null check.
    /// </summary>
    public DirectoryAppProps(ImmutableDictionary<string, AppExpression> variables, AppPropertyMap<JsonElement> properties) {
        variableMap = variables;
        propertyMap = properties;
    }

    /// <summary>
    /// Variables intended for resolving <see cref="AppExpression"/>s and for referencing from other directories
    /// </summary>
    /// <remarks>
    /// Variables for properties should use the dotted <see cref="AppProperty"/> solution-info naming convention
    /// </remarks>
    public ImmutableDictionary<string, AppExpression> Variables => variableMap;

    /// <summary>
    /// Properties intended only for the release version of the executable building directly in this directory. Intended to alter publication things like the resulting name or icon
    /// </summary>
    public AppPropertyMap<JsonElement> Properties => propertyMap;

    public override string ToString() {
        return $"DirectoryAppProps {{ Variables = {this.Variables}, Properties = {this.Properties} }}";
    }

    public int GetHashCode(IEqualityComparer comp) {
        // Seed added at each mixing step.
        const int golden = -1640531527;
        int hash = 0;
        // hash is still 0 here, so the shift terms vanish and the result is the seed plus the
        // property map's hash.
        hash = golden + (propertyMap.GetHashCode(comp) + ((hash << 6) + (hash >> 2)));
        // The previous hash is mixed in through (hash << 6) + (hash >> 2), so the two maps'
        // contributions depend on this order.
        hash = golden + (LanguagePrimitives.HashCompare.GenericHashWithComparerIntrinsic(comp, variableMap) + ((hash << 6) + (hash >> 2)));
        return hash;
    }

    public override int GetHashCode() {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    /// <summary>
    /// Null gives false; otherwise variables are compared first with the given comparer, and
    /// properties are checked only if they match.
    /// </summary>
    public bool Equals(DirectoryAppProps obj, IEqualityComparer comp) {
        if (obj is null) {
            return false;
        }
        return LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, variableMap, obj.variableMap)
            && LanguagePrimitives.HashCompare.GenericEqualityWithComparerIntrinsic(comp, propertyMap, obj.propertyMap);
    }

    public bool Equals(object obj, IEqualityComparer comp) {
        if (obj is DirectoryAppProps other) {
            return Equals(other, comp);
        }
        return false;
    }

    public bool Equals(DirectoryAppProps obj) {
        if (obj is null) {
            return false;
        }
        // Uses the default generic equality instead of a caller-supplied comparer.
        return LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(variableMap, obj.variableMap)
            && LanguagePrimitives.HashCompare.GenericEqualityERIntrinsic(propertyMap, obj.propertyMap);
    }

    public override bool Equals(object obj) {
        if (obj is DirectoryAppProps other) {
            return Equals(other);
        }
        return false;
    }
}
