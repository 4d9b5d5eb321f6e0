/*
 * Holds the criteria of a palette filter. Enumerated choices such as object types, member kinds,
 * origins, roles and flags are F# sets, while names for modules, namespaces, of entries and
 * invalid entries are F# lists that keep their order and duplicates. Values are supplied through
 * the primary constructor and read back through getter-only properties. IsEmpty reports whether
 * every criterion is at its neutral setting, which means true for Extensions and false for InView.
 */
using System;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;
using Vallavan.Syntax;

namespace Vallavan.Services.WorkspaceQuery;

[Serializable]
[NoEquality]
[NoComparison]
[CompilationMapping(SourceConstructFlags.RecordType)]
public sealed class PaletteFilter(FSharpSet<ObjectType> objectTypes, FSharpSet<PaletteMemberKind> memberKinds, FSharpList<string> modules, FSharpSet<PaletteOrigin> origins, FSharpList<string> @namespaces, bool extensions, FSharpSet<PaletteMemberKind> roles, FSharpSet<PaletteFlagId> flags, bool inView, FSharpList<string> of, FSharpList<string> invalid)
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpSet<ObjectType> objectTypeSet = objectTypes;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpSet<PaletteMemberKind> memberKindSet = memberKinds;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> moduleNames = modules;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpSet<PaletteOrigin> originSet = origins;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> namespaceNames = namespaces;

    /// <summary>
    /// IsEmpty treats true as the neutral value, so a filter with this set to false is never empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool includeExtensions = extensions;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpSet<PaletteMemberKind> roleSet = roles;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpSet<PaletteFlagId> flagSet = flags;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal bool inViewOnly = inView;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> ofNames = of;

    /// <summary>
    /// Kept apart from the other name lists. A non-empty list here also makes IsEmpty false, so a
    /// filter holding only these entries does not count as empty.
    /// </summary>
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal FSharpList<string> invalidNames = invalid;

    [CompilationMapping(SourceConstructFlags.Field, 0)]
    public FSharpSet<ObjectType> ObjectTypes
    {
        [DebuggerNonUserCode]
        get
        {
            return objectTypeSet;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 1)]
    public FSharpSet<PaletteMemberKind> MemberKinds
    {
        [DebuggerNonUserCode]
        get
        {
            return memberKindSet;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 2)]
    public FSharpList<string> Modules
    {
        [DebuggerNonUserCode]
        get
        {
            return moduleNames;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 3)]
    public FSharpSet<PaletteOrigin> Origins
    {
        [DebuggerNonUserCode]
        get
        {
            return originSet;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 4)]
    public FSharpList<string> Namespaces
    {
        [DebuggerNonUserCode]
        get
        {
            return namespaceNames;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 5)]
    public bool Extensions
    {
        [DebuggerNonUserCode]
        get
        {
            return includeExtensions;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 6)]
    public FSharpSet<PaletteMemberKind> Roles
    {
        [DebuggerNonUserCode]
        get
        {
            return roleSet;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 7)]
    public FSharpSet<PaletteFlagId> Flags
    {
        [DebuggerNonUserCode]
        get
        {
            return flagSet;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 8)]
    public bool InView
    {
        [DebuggerNonUserCode]
        get
        {
            return inViewOnly;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 9)]
    public FSharpList<string> Of
    {
        [DebuggerNonUserCode]
        get
        {
            return ofNames;
        }
    }

    [CompilationMapping(SourceConstructFlags.Field, 10)]
    public FSharpList<string> Invalid
    {
        [DebuggerNonUserCode]
        get
        {
            return invalidNames;
        }
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString(new PrintfFormat<FSharpFunc<PaletteFilter, string>, Unit, string, string, PaletteFilter>("%+A")).Invoke(this);
    }

    /// <summary>
    /// True only when all eleven fields are neutral: every set empty, every list empty, Extensions
    /// true and InView false. Each list is tested through TailOrNull, which is null only for the
    /// empty F# list, so a list with a single element already makes the result false.
    /// </summary>
    public bool IsEmpty
    {
        get
        {
            if (objectTypeSet.IsEmpty && memberKindSet.IsEmpty && moduleNames.TailOrNull == null && originSet.IsEmpty && namespaceNames.TailOrNull == null && includeExtensions && roleSet.IsEmpty && flagSet.IsEmpty && !inViewOnly && ofNames.TailOrNull == null)
            {
                return invalidNames.TailOrNull == null;
            }
            return false;
        }
    }
}
