/*
 * Represents the five kinds of page group control as a closed set of data-free cases. Each case
 * exists as one shared instance, built in the static fields and returned by the static properties.
 * The integer tag stored in every instance drives everything else: the Is* tests compare it,
 * equality compares tags only, and the hash is the tag itself, so two kinds are equal exactly when
 * their tags match. ToString and the debugger display both render the value through FSharp.Core's
 * structured %A formatting.
 */
using System;
using System.Collections;
using System.Collections.Immutable;
using System.Diagnostics;
using Microsoft.FSharp.Collections;
using Microsoft.FSharp.Core;

namespace Vallavan.Syntax;

/// <summary>
/// The kind of a page group control.
/// </summary>
[Serializable]
[CompilationMapping(SourceConstructFlags.SumType)]
[DebuggerDisplay("{__DebugDisplay(),nq}")]
public abstract class PageGroupKind : IEquatable<PageGroupKind>, IStructuralEquatable
{
    /// <summary>
    /// These constants must match three other places: the number each nested case class passes to
    /// the base constructor, the value Tag returns, and the literal each Is* property compares
    /// against. A new case has to be numbered the same way in all of them.
    /// </summary>
    public static class Tags
    {
        public const int CueGroup = 0;
        public const int Fixed = 1;
        public const int Grid = 2;
        public const int Group = 3;
        public const int Repeater = 4;
    }

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    internal readonly int _tag;

    /// <summary>
    /// Each of these instances is created once, when the type initializes. Because the public
    /// properties return them, values obtained there can also be compared by reference, although
    /// Equals never relies on that.
    /// </summary>
    internal static readonly PageGroupKind _unique_CueGroup = new _CueGroup();
    internal static readonly PageGroupKind _unique_Fixed = new _Fixed();
    internal static readonly PageGroupKind _unique_Grid = new _Grid();
    internal static readonly PageGroupKind _unique_Group = new _Group();
    internal static readonly PageGroupKind _unique_Repeater = new _Repeater();

    /// <summary>
    /// The constructor is internal, so only the nested case classes can create instances, and the
    /// tag stays fixed for the life of the object.
    /// </summary>
    internal PageGroupKind(int _tag)
    {
        this._tag = _tag;
    }

    public int Tag => _tag;

    [CompilationMapping(SourceConstructFlags.UnionCase, 0)]
    public static PageGroupKind CueGroup => _unique_CueGroup;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsCueGroup => _tag == 0;

    [CompilationMapping(SourceConstructFlags.UnionCase, 1)]
    public static PageGroupKind Fixed => _unique_Fixed;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsFixed => _tag == 1;

    [CompilationMapping(SourceConstructFlags.UnionCase, 2)]
    public static PageGroupKind Grid => _unique_Grid;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGrid => _tag == 2;

    [CompilationMapping(SourceConstructFlags.UnionCase, 3)]
    public static PageGroupKind Group => _unique_Group;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsGroup => _tag == 3;

    [CompilationMapping(SourceConstructFlags.UnionCase, 4)]
    public static PageGroupKind Repeater => _unique_Repeater;

    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public bool IsRepeater => _tag == 4;

    [Serializable]
    internal sealed class _CueGroup : PageGroupKind
    {
        internal _CueGroup() : base(0) { }
    }

    [Serializable]
    internal sealed class _Fixed : PageGroupKind
    {
        internal _Fixed() : base(1) { }
    }

    [Serializable]
    internal sealed class _Grid : PageGroupKind
    {
        internal _Grid() : base(2) { }
    }

    [Serializable]
    internal sealed class _Group : PageGroupKind
    {
        internal _Group() : base(3) { }
    }

    [Serializable]
    internal sealed class _Repeater : PageGroupKind
    {
        internal _Repeater() : base(4) { }
    }

    /// <summary>
    /// The cases carry no data, so equality reduces to comparing tags, and the comparer argument is
    /// never consulted. A null argument returns false instead of throwing.
    /// </summary>
    public bool Equals(PageGroupKind obj, IEqualityComparer comp)
    {
        if (obj is null) return false;
        if (_tag != obj._tag) return false;
        return true;
    }

    public bool Equals(PageGroupKind obj) => Equals(obj, LanguagePrimitives.GenericEqualityComparer);

    public bool Equals(object obj, IEqualityComparer comp) => obj is PageGroupKind o && Equals(o, comp);

    /// <summary>
    /// The override is sealed, so the nested case classes cannot change it. Anything that is not a
    /// PageGroupKind, including null, compares unequal.
    /// </summary>
    public sealed override bool Equals(object obj) => obj is PageGroupKind o && Equals(o, LanguagePrimitives.GenericEqualityComparer);

    /// <summary>
    /// The tag is returned unchanged, so CueGroup hashes to 0 and Repeater to 4. This stays
    /// consistent with Equals, which also looks only at the tag.
    /// </summary>
    public int GetHashCode(IEqualityComparer comp)
    {
        var num = 0;
        return _tag;
    }

    public sealed override int GetHashCode() => GetHashCode(LanguagePrimitives.GenericEqualityComparer);

    [DebuggerNonUserCode]
    internal object __DebugDisplay()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageGroupKind, string>>(new PrintfFormat<FSharpFunc<PageGroupKind, string>, Unit, string, string, string>("%+0.8A")).Invoke(this);
    }

    public override string ToString()
    {
        return ExtraTopLevelOperators.PrintFormatToString<FSharpFunc<PageGroupKind, string>>(new PrintfFormat<FSharpFunc<PageGroupKind, string>, Unit, string, string, PageGroupKind>("%+A")).Invoke(this);
    }
}
