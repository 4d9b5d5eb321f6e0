/*
 * Represents one of seven fixed groups of palette completions, each identified by an integer tag
 * from 0 to 6 and held as a single shared instance created when the type loads. Callers get a case
 * from the static properties, test it through the Is properties or Tag, and show it through Title.
 * Equality, hashing and ordering all come down to comparing tags, so two instances with the same
 * tag are interchangeable. Cases sort in declaration order, from ObjectKinds to Filters.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.FSharp.Core;

namespace Vallavan.Services.WorkspaceQuery;

/// <summary>
/// Marked as an F# sum type, so F# code can pattern match on the seven cases, and
/// RequireQualifiedAccess makes F# callers write the type name before a case.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[RequireQualifiedAccess]
[StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public sealed class PaletteCompletionGroup : IEquatable<PaletteCompletionGroup>, IStructuralEquatable, IComparable<PaletteCompletionGroup>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Case number from 0 to 6. Every comparison, hash and Title lookup reads only this value.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Each case without fields is built once here, so the static case properties return the same
    /// object on every call.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_ObjectKinds = new PaletteCompletionGroup(0);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_MemberKinds = new PaletteCompletionGroup(1);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_Roles = new PaletteCompletionGroup(2);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_Flags = new PaletteCompletionGroup(3);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_CodeunitSubtypes = new PaletteCompletionGroup(4);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_PageTypes = new PaletteCompletionGroup(5);

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal static readonly PaletteCompletionGroup _unique_Filters = new PaletteCompletionGroup(6);

    /// <summary>
    /// Backs the DebuggerDisplay attribute by formatting this value with F# structured printing.
    /// </summary>
    [SpecialName]
    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteCompletionGroup, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    /// <summary>
    /// Internal, so only code in this assembly can create cases. An instance built with an existing
    /// tag still equals the cached one, because Equals compares tags, not references.
    /// </summary>
    [DebuggerNonUserCode]
    internal PaletteCompletionGroup(int _tag)
    {
        this._tag = _tag;
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup ObjectKinds
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_ObjectKinds;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsObjectKinds
    {
        [DebuggerNonUserCode]
        get
        {
            // Tests the tag rather than the reference, so it stays correct for instances built
            // outside the cached fields.
            return Tag == 0;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup MemberKinds
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_MemberKinds;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsMemberKinds
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 1;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup Roles
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_Roles;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRoles
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 2;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup Flags
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_Flags;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFlags
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 3;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup CodeunitSubtypes
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_CodeunitSubtypes;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCodeunitSubtypes
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 4;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup PageTypes
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 5)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_PageTypes;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsPageTypes
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 5;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public static PaletteCompletionGroup Filters
    {
        [CompilationMapping(SourceConstructFlags.UnionCase, 6)]
        [DebuggerNonUserCode]
        get
        {
            return _unique_Filters;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFilters
    {
        [DebuggerNonUserCode]
        get
        {
            return Tag == 6;
        }
    }

    [DebuggerNonUserCode]
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int Tag
    {
        [DebuggerNonUserCode]
        get
        {
            return _tag;
        }
    }

    /// <summary>
    /// Uses F# structured printing, so the result is the case name, for example Roles, rather than
    /// Title.
    /// </summary>
    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteCompletionGroup, string>, Unit, string, string, PaletteCompletionGroup>("%+A")).Invoke(this);
    }

    /// <summary>
    /// Orders by tag, so cases sort in declaration order, and a null argument sorts before any case
    /// and returns 1. The subtraction cannot overflow because tags lie in 0 to 6. For example,
    /// Roles (2) against PageTypes (5) gives 2 - 5 = -3, so only the sign of the result carries
    /// meaning.
    /// </summary>
    public int CompareTo(PaletteCompletionGroup obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                if (num == num2)
                {
                    return 0;
                }
                return num - num2;
            }
            return 1;
        }
        if (obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The cast throws InvalidCastException for an argument of another type. Null passes the cast
    /// and yields 1.
    /// </summary>
    public int CompareTo(object obj)
    {
        return CompareTo((PaletteCompletionGroup)obj);
    }

    /// <summary>
    /// The comparer argument is never consulted. The result is the same tag difference as the typed
    /// overload.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        PaletteCompletionGroup paletteCompletionGroup = (PaletteCompletionGroup)obj;
        if (this != null)
        {
            if ((PaletteCompletionGroup)obj != null)
            {
                int num = _tag;
                int num2 = paletteCompletionGroup._tag;
                if (num == num2)
                {
                    return 0;
                }
                return num - num2;
            }
            return 1;
        }
        if ((PaletteCompletionGroup)obj != null)
        {
            return -1;
        }
        return 0;
    }

    /// <summary>
    /// The hash is the tag itself, which keeps it consistent with tag equality. The comparer is
    /// unused.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        if (this != null)
        {
            return _tag;
        }
        return 0;
    }

    /// <summary>
    /// Delegates to the comparer overload, so hashes are always 0 through 6.
    /// </summary>
    public sealed override int GetHashCode()
    {
        return GetHashCode(LanguagePrimitives.GenericEqualityComparer);
    }

    public bool Equals(PaletteCompletionGroup obj, IEqualityComparer comp)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }
        return obj == null;
    }

    /// <summary>
    /// An argument that is null or not a PaletteCompletionGroup returns false before any tags are
    /// compared.
    /// </summary>
    public bool Equals(object obj, IEqualityComparer comp)
    {
        PaletteCompletionGroup paletteCompletionGroup = this;
        PaletteCompletionGroup paletteCompletionGroup2 = obj as PaletteCompletionGroup;
        if (paletteCompletionGroup2 != null)
        {
            return paletteCompletionGroup.Equals(paletteCompletionGroup2, comp);
        }
        return false;
    }

    /// <summary>
    /// Gives the heading text for the group. Tags 0 to 5 map to explicit cases. The default branch
    /// covers tag 6 and also any other tag, so an unexpected tag shows as Filters instead of
    /// raising an error.
    /// </summary>
    public string Title
    {
        get
        {
            switch (Tag)
            {
                case 0:
                    return "Object kinds";
                case 1:
                    return "Member kinds";
                case 2:
                    return "Roles";
                case 3:
                    return "Flags";
                case 4:
                    return "Codeunit subtypes";
                case 5:
                    return "Page types";
                default:
                    return "Filters";
            }
        }
    }

    /// <summary>
    /// Equal exactly when the tags match. A null argument gives false.
    /// </summary>
    public bool Equals(PaletteCompletionGroup obj)
    {
        if (this != null)
        {
            if (obj != null)
            {
                int num = _tag;
                int num2 = obj._tag;
                return num == num2;
            }
            return false;
        }
        return obj == null;
    }

    /// <summary>
    /// Null and arguments of other types return false, which keeps this override in line with the
    /// typed Equals and with GetHashCode.
    /// </summary>
    public sealed override bool Equals(object obj)
    {
        PaletteCompletionGroup paletteCompletionGroup = obj as PaletteCompletionGroup;
        if (paletteCompletionGroup != null)
        {
            return Equals(paletteCompletionGroup);
        }
        return false;
    }
}
