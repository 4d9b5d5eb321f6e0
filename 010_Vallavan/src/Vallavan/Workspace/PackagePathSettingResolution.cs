/*
 * Records which source supplied a module's package cache paths, along with the paths found there.
 * Cases are tagged by integer: PrismSpecial holds one path plus a search depth, the three
 * settings-file cases hold a list of paths, and Default holds one path. Result flattens any case
 * into a path list, and Kind maps the tag onto PackagePathSettingResolutionKind. Ordering sorts
 * first by tag, so a lower tag always sorts first. Equality, comparison and hashing for cases with
 * the same tag are left to PackagePathSettingOperations.
 */
using System;
using System.Collections;
using Microsoft.FSharp.Core;
using App.PackageCacheMessages;
using Microsoft.FSharp.Collections;
using PackageCacheAsync;
using Vallavan.FileSystem;

namespace Vallavan.Workspace;

/// <summary>
/// Where the package folders ("al.packageCachePath") of a module come from: a path the program sets itself (with how deep to search it), the module's .vscode/settings.json, the .code-workspace file, the user's VS Code settings, or the default ".alpackages".
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
public abstract partial class PackagePathSettingResolution : IEquatable<PackagePathSettingResolution>, IStructuralEquatable, IComparable<PackagePathSettingResolution>, IComparable, IStructuralComparable
{
    /// <summary>
    /// Beyond choosing the case, the tag is the primary sort key in CompareTo and the value Kind
    /// casts. Changing the numbering therefore changes the sort order and the kind that views show.
    /// </summary>
    internal readonly int _tag;

    internal PackagePathSettingResolution(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    public static class Tags
    {
        public const int PrismSpecial = 0;
        public const int ModuleVSCodeSettings = 1;
        public const int WorkspaceFile = 2;
        public const int VSCodeUserSettings = 3;
        public const int Default = 4;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]

    public static PackagePathSettingResolution NewPrismSpecial(string item1, PathRecursionDepth item2) => new PrismSpecial(item1, item2);
    public bool IsPrismSpecial => _tag == 0;

    [Serializable]
    public sealed class PrismSpecial : PackagePathSettingResolution
    {
        internal readonly string item1;
        internal readonly PathRecursionDepth item2;
        internal PrismSpecial(string item1, PathRecursionDepth item2) : base(0)
        {
            this.item1 = item1;
            this.item2 = item2;
        }
        public string Item1 => item1;
        public PathRecursionDepth Item2 => item2;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]

    public static PackagePathSettingResolution NewModuleVSCodeSettings(FSharpList<string> item) => new ModuleVSCodeSettings(item);
    public bool IsModuleVSCodeSettings => _tag == 1;

    [Serializable]
    public sealed class ModuleVSCodeSettings : PackagePathSettingResolution
    {
        internal readonly FSharpList<string> item;
        internal ModuleVSCodeSettings(FSharpList<string> item) : base(1)
        {
            this.item = item;
        }
        public FSharpList<string> Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]

    public static PackagePathSettingResolution NewWorkspaceFile(FSharpList<string> item) => new WorkspaceFile(item);
    public bool IsWorkspaceFile => _tag == 2;

    [Serializable]
    public sealed class WorkspaceFile : PackagePathSettingResolution
    {
        internal readonly FSharpList<string> item;
        internal WorkspaceFile(FSharpList<string> item) : base(2)
        {
            this.item = item;
        }
        public FSharpList<string> Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]

    public static PackagePathSettingResolution NewVSCodeUserSettings(FSharpList<string> item) => new VSCodeUserSettings(item);
    public bool IsVSCodeUserSettings => _tag == 3;

    [Serializable]
    public sealed class VSCodeUserSettings : PackagePathSettingResolution
    {
        internal readonly FSharpList<string> item;
        internal VSCodeUserSettings(FSharpList<string> item) : base(3)
        {
            this.item = item;
        }
        public FSharpList<string> Item => item;
    }

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]

    public static PackagePathSettingResolution NewDefault(string item) => new Default(item);
    public bool IsDefault => _tag == 4;

    [Serializable]
    public sealed class Default : PackagePathSettingResolution
    {
        internal readonly string item;
        internal Default(string item) : base(4)
        {
            this.item = item;
        }
        public string Item => item;
    }

    /// <summary>
    /// Builds a new array on every call, with the two fields of PrismSpecial in order. The casts
    /// rely on the tag matching the subclass.
    /// </summary>
    private object[] Payload => _tag switch
    {
        0 => new object[] { ((PrismSpecial)this).item1, ((PrismSpecial)this).item2 },
        1 => new object[] { ((ModuleVSCodeSettings)this).item },
        2 => new object[] { ((WorkspaceFile)this).item },
        3 => new object[] { ((VSCodeUserSettings)this).item },
        4 => new object[] { ((Default)this).item },
        _ => System.Array.Empty<object>(),
    };

    private static readonly string[] caseNames = { "PrismSpecial", "ModuleVSCodeSettings", "WorkspaceFile", "VSCodeUserSettings", "Default" };

    public override string ToString() => Payload.Length == 0 ? caseNames[_tag] : caseNames[_tag] + " " + string.Join(" ", System.Linq.Enumerable.Select(Payload, p => p?.ToString()));


    /// <summary>The package cache paths the setting names, in setting order.</summary>
    public FSharpList<string> Result => this switch
    {
        PrismSpecial p => FSharpList<string>.Cons(p.item1, FSharpList<string>.Empty),
        ModuleVSCodeSettings m => m.item,
        WorkspaceFile w => w.item,
        VSCodeUserSettings u => u.item,
        Default d => FSharpList<string>.Cons(d.item, FSharpList<string>.Empty),
        _ => FSharpList<string>.Empty,
    };

    /// <summary>The kind of setting, as the view models show it.</summary>
    public PackagePathSettingResolutionKind Kind => (PackagePathSettingResolutionKind)_tag;

    /// <summary>
    /// A null argument returns 1, placing any instance after null. When the tags differ, the tag
    /// comparison decides alone: WorkspaceFile (2) against Default (4) gives 2.CompareTo(4) = -1.
    /// Only same-case values reach CompareResolutions.
    /// </summary>
    public int CompareTo(PackagePathSettingResolution obj) =>
        obj is null ? 1 : _tag != obj._tag ? _tag.CompareTo(obj._tag) : PackagePathSettingOperations.CompareResolutions(this, obj, null);
    /// <summary>
    /// The cast throws InvalidCastException when the argument is of another type. A null argument
    /// casts to null and compares as 1.
    /// </summary>
    public int CompareTo(object obj) => CompareTo((PackagePathSettingResolution)obj);
    /// <summary>
    /// This follows the same rules as the typed CompareTo, except that same-case payloads are
    /// compared with the comparer the caller supplies.
    /// </summary>
    public int CompareTo(object obj, IComparer comp)
    {
        var other = (PackagePathSettingResolution)obj;
        return other is null ? 1 : _tag != other._tag ? _tag.CompareTo(other._tag) : PackagePathSettingOperations.CompareResolutionsWith(comp, this, other, null);
    }
    /// <summary>
    /// Both values must have the same tag before ResolutionsEqual is asked about their payloads,
    /// with the supplied comparer passed on.
    /// </summary>
    public bool Equals(PackagePathSettingResolution obj, IEqualityComparer comp) =>
        obj is not null && _tag == obj._tag && PackagePathSettingOperations.ResolutionsEqual(this, obj, comp, null);
    /// <summary>
    /// Plain equality uses the ER comparer, while the parameterless GetHashCode below uses
    /// GenericEqualityComparer. Both route through PackagePathSettingOperations.
    /// </summary>
    public bool Equals(PackagePathSettingResolution obj) => Equals(obj, LanguagePrimitives.GenericEqualityERComparer);
    public override bool Equals(object obj) => obj is PackagePathSettingResolution other && Equals(other);
    public bool Equals(object obj, IEqualityComparer comp) => obj is PackagePathSettingResolution other && Equals(other, comp);
    public int GetHashCode(IEqualityComparer comp) => PackagePathSettingOperations.GetResolutionHashCode(comp, this, null);
    public override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

}
